using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Singleton wrapper around the Play Games platform; building it activates the platform once for
/// the whole process.
/// </summary>
public class GameService
{
	public class Listener
	{
		public virtual void OnSingedIn(bool success)
		{
		}
	}
	private Listener		mListener;
	private bool			mIsSingedIn;

	private GameService()
	{
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
				.RequireGooglePlus()
				.Build();
		// The platform must be initialized and activated before any Social call is routed to Play
		// Games.
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = false;
		PlayGamesPlatform.Activate ();
	}
						
	private static GameService mInstance			=	null;
	public static GameService GetInstance()
	{
		if( mInstance == null )
		{
			mInstance	= new GameService();
		}
		return mInstance;
	}

	public void SetListener(Listener l)
	{
		mListener = l;
	}

	/// <summary>
	/// Unsaved counters are taken and cleared before reporting, and the report callbacks ignore the
	/// result, so a failed upload loses those pending counts.
	/// </summary>
	public void UploadStat()
	{
		GamePreference preference = GamePreference.GetInstance ();
		int wins	= preference.GetAndClearUnsavedWinsHuman ();
		int scores	= preference.GetAndClearUnsavedScoresHuman ();
		
		if (wins > 0) {
			// Each upload that has at least one win adds 1 step to every achievement, however many
			// wins are pending.
			PlayGamesPlatform.Instance.IncrementAchievement ("<achievement-amateur-id>", 1, (bool success) => { return; });
			PlayGamesPlatform.Instance.IncrementAchievement ("<achievement-experienced-id>", 1, (bool success) => { return; });
			PlayGamesPlatform.Instance.IncrementAchievement ("<achievement-veteran-id>", 1, (bool success) => { return; });
			PlayGamesPlatform.Instance.IncrementAchievement ("<achievement-expert-id>", 1, (bool success) => { return; });
			PlayGamesPlatform.Instance.IncrementAchievement ("<achievement-master-id>", 1, (bool success) => { return; });
			
			Social.ReportScore(preference.GetCumulativeWins(), "<leaderboard-wins-id>", (bool success) => { return; });
		}
		
		if (scores > 0) {
			Social.ReportScore(preference.GetCumulativeScores(), "<leaderboard-score-id>", (bool success) => { return; });
		}
	}

	public void SignIn()
	{
		if( PlayGamesPlatform.Instance.IsAuthenticated())
		{
			if(mListener != null)
			{
				mListener.OnSingedIn(true);	
			}
		}
		else{
			// When no listener is set, mIsSingedIn is not updated, so IsSignedIn can stay false
			// after a successful sign-in.
			Social.localUser.Authenticate((bool success) => { 
				if(mListener != null)
				{
					mIsSingedIn	= success;
					mListener.OnSingedIn(success);
				}
			});
		}
	}
	
	public void SignOut () {
		if(PlayGamesPlatform.Instance.IsAuthenticated())
		{
			PlayGamesPlatform.Instance.SignOut();
			mIsSingedIn	= false;
		}
	}
	
	public bool IsSignedIn () {
		return mIsSingedIn;
	}
		
	public void ShowAchievements()
	{
		Social.ShowAchievementsUI ();
	}
		
	public void ShowLeaderboard()
	{
		Social.ShowLeaderboardUI ();
	}
}
