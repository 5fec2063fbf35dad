/*
 * Drives the menu scene's Play Games panel with Game's commands and checks which buttons are
 * interactable, whether the spinner is showing, and what is printed to Game.Output.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The menu's Play Games panel through the example's menu scene.
/// </summary>
public class PlayGamesTests
{
	/// <summary>
	/// Reads the last scene object with that name.
	/// </summary>
	private static bool Enabled(string button)
	{
		return Game.Find<Button>(button).interactable;
	}

	[Fact]
	public void SigningInAfterASinglePlayerWinUploadsItOnceAndSigningOutComesBack()
	{
		Game.Start("menu");
		// Builds a finished 3 to 1 single player result by hand and reports it before anyone signs
		// in.
		Player won = new Player(Player.Turn.Player1);
		won.SetMaxScore(4);
		won.IncPlayer1Score();
		won.IncPlayer1Score();
		won.IncPlayer1Score();
		won.IncPlayer2Score();
		GamePreference.GetInstance().OnGameFinished(won);
		// While signed out, clicking Leaderboard is expected to print nothing.
		Game.Run("wait 0.02", "click Leaderboard");
		Assert.True(Enabled("SignIn"));
		Assert.False(Enabled("SignOut") || Enabled("Leaderboard") || Enabled("Achievements"));
		Assert.False(Game.Object("Spinner").activeSelf);
		Assert.DoesNotContain("Leaderboards", Game.Output.ToString());

		// The spinner shows right after the click and is gone one frame later.
		Game.Run("click SignIn");
		Assert.True(Game.Object("Spinner").activeSelf);
		Assert.True(Enabled("SignIn"));
		Game.Run("wait 0.02");
		Assert.False(Game.Object("Spinner").activeSelf);
		Assert.False(Enabled("SignIn"));
		Assert.True(Enabled("SignOut") && Enabled("Leaderboard") && Enabled("Achievements"));
		Game.Run("click Leaderboard", "click Achievements");
		Assert.Contains("<leaderboard-wins-id>: 1\n", Game.Output.ToString());
		Assert.Contains("<leaderboard-score-id>: 3\n", Game.Output.ToString());
		Assert.Contains("<achievement-master-id>: 1 steps", Game.Output.ToString());
		// The -1 default tells a missing key apart from a count reset to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("KeyUnsavedWinsHumans", -1));

		Application.LoadLevel("menu");
		Game.Run("wait 0.05", "click Achievements");
		Assert.False(Enabled("SignIn"));
		// After the menu reloads, the earlier win must not be reported a second time.
		Assert.DoesNotContain("2 steps", Game.Output.ToString());

		Game.Run("click SignOut");
		Assert.True(Enabled("SignIn"));
		Assert.False(Enabled("SignOut") || Enabled("Leaderboard") || Enabled("Achievements"));

		// This authenticates straight through Social before SignIn is clicked.
		Social.localUser.Authenticate(success => { });
		Game.Run("wait 0.05", "click SignIn");
		Assert.False(Game.Object("Spinner").activeSelf);
		Assert.False(Enabled("SignIn"));
	}

	[Fact]
	public void OffAndroidThePanelHidesAndTheServiceNeverStarts()
	{
		Game.Start("splash");
		// The platform is changed after Start, and the panel is expected to hide within the wait.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Game.Run("wait 0.05");
		Assert.False(Game.Object("PlayGames").activeSelf);
		Assert.Null(Social.Active);
	}
}
