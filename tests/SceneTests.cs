/*
 * These tests drive the game through the Game harness. Start loads a named scene, and Run replays
 * scripted commands: clicks, slider moves, keys, touch down and up at pixel positions, and waits
 * in seconds. Assertions then read scene objects, PlayerPrefs, the loaded level index,
 * Engine.HasQuit and the captured Output. PlayerPrefs values written before Game.Restart are
 * expected to be read back after it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The scenes through the example and the player loop: splash, menu, statistics, the back key,
/// the double tap and the share button.
/// </summary>
public class SceneTests
{
	[Fact]
	public void TheSplashScreenGoesOnToTheMenu()
	{
		Game.Start("splash");
		// Index 1 is the menu level, which the back-key test also expects after leaving play at
		// index 2.
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Game.Find<EventHandler>("Menu"));
	}

	[Fact]
	public void TheMenusChoicesAreStoredAndShownAgainWhenTheMenuOpensAnew()
	{
		Game.Start("menu");
		// The slider moves to 5.7 but ZeroCount is expected as 5, so the value is truncated, not
		// rounded.
		Game.Run("click TwoPlayer", "click Low", "slide BoardSize 5.7");
		Assert.Equal(1, PlayerPrefs.GetInt("PlayingMode", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("DifficultyLevel", -1));
		Assert.Equal(5, PlayerPrefs.GetInt("ZeroCount", -1));

		Game.Restart();
		Application.LoadLevel("menu");
		// The short wait lets the menu's start-up code apply the stored choices before the
		// selection images are checked.
		Game.Run("wait 0.05");
		Assert.False(Game.Find<Image>("SinglePlayerSelection").enabled);
		Assert.True(Game.Find<Image>("TwoPlayerSelection").enabled);
		Assert.True(Game.Find<Image>("LowSelection").enabled);
		Assert.False(Game.Find<Image>("MediumSelection").enabled);
		Assert.False(Game.Find<Image>("HighSelection").enabled);
		Assert.Equal(5, Game.Find<Slider>("BoardSize").value);
	}

	[Fact]
	public void TheStatisticsScreenShowsTheStoredWinsAndScoresOfEachLevel()
	{
		Game.Start("menu");
		string[] keys = { "LowDifficultyWinsHuman", "LowDifficultyWinsComputer", "MediumDifficultyWinsHuman", "MediumDifficultyWinsComputer",
			"HighDifficultyWinsHuman", "HighDifficultyWinsComputer", "LowDifficultyScoreHuman", "LowDifficultyScoreComputer",
			"MediumDifficultyScoreHuman", "MediumDifficultyScoreComputer", "HighDifficultyScoreHuman", "HighDifficultyScoreComputer" };
		// Each key gets a distinct value i + 1, for example HighDifficultyScoreComputer gets 12,
		// so a text filled from the wrong key fails.
		for (int i = 0; i < keys.Length; i++)
		{
			PlayerPrefs.SetInt(keys[i], i + 1);
		}
		Game.Restart();
		Game.Run("click Statistics", "wait 0.02");
		string[] texts = { "LowHumanWins", "LowComputerWins", "MediumHumanWins", "MediumComputerWins", "HighHumanWins", "HighComputerWins",
			"LowHumanScores", "LowComputerScores", "MediumHumanScores", "MediumComputerScores", "HighHumanScores", "HighComputerScores" };
		for (int i = 0; i < texts.Length; i++)
		{
			// The texts are listed in the same order as the keys, so texts[i] must show i + 1.
			Assert.Equal("" + (i + 1), Game.Find<Text>(texts[i]).text);
		}
	}

	[Fact]
	public void TheBackKeyAsksBeforeLeavingThePlayScreenAndQuittingTheMenu()
	{
		Game.Start("play");
		Game.Run("wait 0.02");
		Assert.False(Game.Object("Confirm").activeSelf);
		Game.Run("key Escape");
		Assert.True(Game.Object("Confirm").activeSelf);
		Assert.True(Game.Object("Dim").activeSelf);
		Game.Run("click No");
		Assert.False(Game.Object("Confirm").activeSelf);
		Assert.Equal(2, Application.loadedLevel);
		Game.Run("key Escape", "click Yes");
		Assert.Equal(1, Application.loadedLevel);

		// Escape on the statistics screen asks nothing and leaves level 1 loaded.
		Game.Run("click Statistics", "wait 0.02", "key Escape");
		Assert.Equal(1, Application.loadedLevel);

		// Escape on the menu itself only opens the confirmation, and the game quits only after
		// Yes.
		Game.Run("wait 0.02", "key Escape");
		Assert.False(Engine.HasQuit);
		Game.Run("click Yes");
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void ADoubleTapOnTheBoardZoomsInAndAnotherZoomsBackOut()
	{
		Game.Start("play");
		Transform board = Game.Board().transform;
		// Two down and up pairs at one point make a double tap, and the 0.35 second wait gives the
		// zoom time to finish.
		Game.Run("down 540 1400", "up 540 1400", "down 540 1400", "up 540 1400", "wait 0.35");
		Assert.Equal(new Vector3(1.25f, 1.25f, 1.25f), board.localScale);
		Game.Run("down 540 1400", "up 540 1400", "down 540 1400", "up 540 1400", "wait 0.35");
		Assert.Equal(new Vector3(1, 1, 1), board.localScale);
		// Zooming back out also returns the board to its centre.
		Assert.Equal(Vector3.zero, board.localPosition);
	}

	[Fact]
	public void ShareStartsTheChooserOnAndroidAndOpensTheWebPageElsewhere()
	{
		Game.Start("menu");
		Game.Run("click Share");
		// With the default platform, Share takes the Android path, and its Java calls are written
		// to Output as text.
		Assert.Contains("startActivity(android.content.Intent.createChooser(new android.content.Intent(ACTION_SEND) { setType(text/plain); putExtra(EXTRA_SUBJECT, The Zero Game); putExtra(EXTRA_TEXT, Please try the zero game", Game.Output.ToString());

		Application.platform = RuntimePlatform.LinuxPlayer;
		Game.Run("click Share");
		Assert.Contains("OpenURL https://www.facebook.com/valbetor", Game.Output.ToString());
	}
}
