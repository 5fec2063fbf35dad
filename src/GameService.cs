/*
 * Wraps the Play Games platform in a lazily created singleton; building it configures and
 * activates the platform so later Social calls go through it. Sign-in results reach one optional
 * Listener and a cached flag. UploadStat pushes the pending win and score counts from
 * GamePreference to achievements and leaderboards.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GameService
{
	public class Listener
	{
		public virtual void OnSignedIn(bool success)
		{
		}
	}
	private Listener		mListener;
	private bool			mIsSignedIn;

	private GameService()
	{
		// Activate makes Play Games the active Social implementation, which the Social calls below
		// rely on.
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
				.RequireGooglePlus()
				.Build();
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

	public void UploadStat()
	{
		GamePreference preference = GamePreference.GetInstance ();
		// Both counters are read and cleared before anything is sent. Leaderboards get the
		// cumulative totals rather than the pending deltas, so 2 pending wins with 40 cumulative
		// reports 40.
		int wins	= preference.GetAndClearUnsavedWinsHuman ();
		int scores	= preference.GetAndClearUnsavedScoresHuman ();
		
		if (wins > 0) {
			// Each pending win adds 1 step to every achievement.
			PlayGamesPlatform.Instance.IncrementAchievement ("<achievement-amateur-id>", wins, (bool success) => { return; });
			PlayGamesPlatform.Instance.IncrementAchievement ("<achievement-experienced-id>", wins, (bool success) => { return; });
			PlayGamesPlatform.Instance.IncrementAchievement ("<achievement-veteran-id>", wins, (bool success) => { return; });
			PlayGamesPlatform.Instance.IncrementAchievement ("<achievement-expert-id>", wins, (bool success) => { return; });
			PlayGamesPlatform.Instance.IncrementAchievement ("<achievement-master-id>", wins, (bool success) => { return; });
			
			Social.ReportScore(preference.GetCumulativeWins(), "<leaderboard-wins-id>", (bool success) => { return; });
		}
		
		if (scores > 0) {
			Social.ReportScore(preference.GetCumulativeScores(), "<leaderboard-score-id>", (bool success) => { return; });
		}
	}

	public void SignIn()
	{
		// If already authenticated, the listener is told during this same call; otherwise the
		// result arrives later through the Authenticate callback.
		if( PlayGamesPlatform.Instance.IsAuthenticated())
		{
			mIsSignedIn	= true;
			if(mListener != null)
			{
				mListener.OnSignedIn(true);	
			}
		}
		else{
			Social.localUser.Authenticate((bool success) => { 
				mIsSignedIn	= success;
				if(mListener != null)
				{
					mListener.OnSignedIn(success);
				}
			});
		}
	}
	
	public void SignOut () {
		if(PlayGamesPlatform.Instance.IsAuthenticated())
		{
			PlayGamesPlatform.Instance.SignOut();
			mIsSignedIn	= false;
		}
	}
	
	public bool IsSignedIn () {
		return mIsSignedIn;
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
