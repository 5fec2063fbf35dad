/*
 * Holds the player's settings and single-player statistics in one lazily created instance, with
 * each stored value mirrored in PlayerPrefs under a fixed key. The private constructor loads
 * everything once with defaults. After that the fields are the working copy, and each setter or
 * Add method updates a field and writes it straight back. OnGameFinished turns a finished game
 * into win and score deltas and adds them to the per-difficulty totals, the cumulative totals and
 * the pending counters. GameService drains the pending counters through the GetAndClear methods.
 */
using UnityEngine;

public class GamePreference
{
	public enum PlayingMode: int
	{
		SinglePlayer,
		TwoPlayer
	};

	public enum DifficultyLevel: int
	{
		Low,
		Medium,
		High
	};

	private const string	KeyPlayingMode					= "PlayingMode";
	private const string	KeyDifficultyLevel				= "DifficultyLevel";
	private const string	KeyPlayerTurn					= "PlayerTurn";
	private const string	KeyZeroCount						= "ZeroCount";

	private const string	KeyLowDifficultyWinsHuman			= "LowDifficultyWinsHuman";
	private const string	KeyMediumDifficultyWinsHuman		= "MediumDifficultyWinsHuman";
	private const string	KeyHighDifficultyWinsHuman		= "HighDifficultyWinsHuman";

	private const string	KeyLowDifficultyWinsComputer		= "LowDifficultyWinsComputer";
	private const string	KeyMediumDifficultyWinsComputer	= "MediumDifficultyWinsComputer";
	private const string	KeyHighDifficultyWinsComputer		= "HighDifficultyWinsComputer";

	private const string	KeyLowDifficultyScoreHuman		= "LowDifficultyScoreHuman";
	private const string	KeyMediumDifficultyScoreHuman	= "MediumDifficultyScoreHuman";
	private const string	KeyHighDifficultyScoreHuman		= "HighDifficultyScoreHuman";

	private const string	KeyLowDifficultyScoreComputer	= "LowDifficultyScoreComputer";
	private const string	KeyMediumDifficultyScoreComputer	= "MediumDifficultyScoreComputer";
	private const string	KeyHighDifficultyScoreComputer	= "HighDifficultyScoreComputer";

	private const string	KeyUnsavedWinsHumans				= "KeyUnsavedWinsHumans";
	private const string	KeyUnsavedScoresHumans			= "KeyUnsavedScoresHumans";
	private const string	KeyCumulativeWinsHumans			= "KeyCumulativeWinsHumans";
	private const string	KeyCumulativeScoresHumans		= "KeyCumulativeScoresHumans";

	public const bool		UseAlphaBetaPruning				= true;
	public const int		MaxZerosPerRow					= 16;
	/// <summary>
	/// 16 × 16 = 256 squares.
	/// </summary>
	public const int		MaxSquareCount					= MaxZerosPerRow * MaxZerosPerRow;

	private PlayingMode		mPlayingMode;
	private int				mZerosCount;
	/// <summary>
	/// This initializer is overwritten by the constructor, whose default for a missing key is also
	/// High.
	/// </summary>
	private DifficultyLevel	mDifficultyLevel				= DifficultyLevel.High;

	/// <summary>
	/// A value type, so the getters return copies and editing a returned Score leaves the stored
	/// totals unchanged; only the Add methods change them.
	/// </summary>
	public struct Score
	{
		public int	mHumanScore;
		public int	mComputerScore;
	};

	/// <summary>
	/// Win counts per difficulty for each side; a drawn game adds 0 to both.
	/// </summary>
	private Score			mLowDifficultyWins;
	private Score			mMediumDifficultyWins;
	private Score			mHighDifficultyWins;

	private Score			mLowDifficultyScore;
	private Score			mMediumDifficultyScore;
	private Score			mHighDifficultyScore;

	/// <summary>
	/// Pending counters hold human wins and points not yet reported online. The cumulative pair are
	/// running totals that are reported as absolute values.
	/// </summary>
	private int				mUnsavedWinsHuman;
	private int				mUnsavedScoresHuman;
	private int				mCumulativeWins;
	private int				mCumulativeScores;

	private GamePreference()
	{
		// Missing keys fall back to SinglePlayer (0), High and 4 zeros. Stored ints are cast to
		// the enums without a range check.
		mPlayingMode			= (PlayingMode)PlayerPrefs.GetInt (KeyPlayingMode, 0);
		mDifficultyLevel		= (DifficultyLevel)PlayerPrefs.GetInt (KeyDifficultyLevel, (int)DifficultyLevel.High);
		mZerosCount			= PlayerPrefs.GetInt (KeyZeroCount, 4);
		
		// --- wins statistics
		
		// load the total from file
		mLowDifficultyWins.mHumanScore			= PlayerPrefs.GetInt (KeyLowDifficultyWinsHuman, 0);
		mMediumDifficultyWins.mHumanScore			= PlayerPrefs.GetInt (KeyMediumDifficultyWinsHuman, 0);
		mHighDifficultyWins.mHumanScore			= PlayerPrefs.GetInt (KeyHighDifficultyWinsHuman, 0);

		mLowDifficultyWins.mComputerScore		= PlayerPrefs.GetInt (KeyLowDifficultyWinsComputer, 0);
		mMediumDifficultyWins.mComputerScore		= PlayerPrefs.GetInt (KeyMediumDifficultyWinsComputer, 0);
		mHighDifficultyWins.mComputerScore		= PlayerPrefs.GetInt (KeyHighDifficultyWinsComputer, 0);
		
		// --- scores statistics
		
		// load the total from file
		mLowDifficultyScore.mHumanScore			= PlayerPrefs.GetInt (KeyLowDifficultyScoreHuman, 0);
		mMediumDifficultyScore.mHumanScore		= PlayerPrefs.GetInt (KeyMediumDifficultyScoreHuman, 0);
		mHighDifficultyScore.mHumanScore			= PlayerPrefs.GetInt (KeyHighDifficultyScoreHuman, 0);

		mLowDifficultyScore.mComputerScore		= PlayerPrefs.GetInt (KeyLowDifficultyScoreComputer, 0);
		mMediumDifficultyScore.mComputerScore		= PlayerPrefs.GetInt (KeyMediumDifficultyScoreComputer, 0);
		mHighDifficultyScore.mComputerScore		= PlayerPrefs.GetInt (KeyHighDifficultyScoreComputer, 0);

		// The default passed here is the field itself, which is still 0 at this point because the
		// constructor has not yet assigned it.
		mUnsavedWinsHuman					= PlayerPrefs.GetInt (KeyUnsavedWinsHumans, mUnsavedWinsHuman);
		mUnsavedScoresHuman					= PlayerPrefs.GetInt (KeyUnsavedScoresHumans, mUnsavedScoresHuman);
		mCumulativeWins					= PlayerPrefs.GetInt (KeyCumulativeWinsHumans, mCumulativeWins);
		mCumulativeScores					= PlayerPrefs.GetInt (KeyCumulativeScoresHumans, mCumulativeScores);
	}

	private static GamePreference mInstance				= null;

	/// <summary>
	/// Built on the first call and returned unchanged afterwards, so every caller shares one set of
	/// values.
	/// </summary>
	public static GamePreference GetInstance()
	{
		if (mInstance == null) {
			mInstance			= new GamePreference();
		}
		return mInstance;
	}

	public Score GetLowDifficultyWins()
	{
		return mLowDifficultyWins;
	}

	/// <summary>
	/// Adds s to the running totals, then saves both halves.
	/// </summary>
	public void AddLowDifficultyWins(Score s)
	{
		// From OnGameFinished, s is 0 or 1 per side, e.g. {1,0} raises only the human count.
		mLowDifficultyWins.mHumanScore		+= s.mHumanScore;
		mLowDifficultyWins.mComputerScore	+= s.mComputerScore;
		PlayerPrefs.SetInt (KeyLowDifficultyWinsHuman, mLowDifficultyWins.mHumanScore);
		PlayerPrefs.SetInt (KeyLowDifficultyWinsComputer, mLowDifficultyWins.mComputerScore);
	}

	public Score GetMediumDifficultyWins()
	{
		return mMediumDifficultyWins;
	}

	public void AddMediumDifficultyWins(Score s)
	{
		mMediumDifficultyWins.mHumanScore		+= s.mHumanScore;
		mMediumDifficultyWins.mComputerScore	+= s.mComputerScore;
		PlayerPrefs.SetInt (KeyMediumDifficultyWinsHuman, mMediumDifficultyWins.mHumanScore);
		PlayerPrefs.SetInt (KeyMediumDifficultyWinsComputer, mMediumDifficultyWins.mComputerScore);
	}

	public Score GetHighDifficultyWins()
	{
		return mHighDifficultyWins;
	}

	public void AddHighDifficultyWins(Score s)
	{
		mHighDifficultyWins.mHumanScore		+= s.mHumanScore;
		mHighDifficultyWins.mComputerScore	+= s.mComputerScore;
		PlayerPrefs.SetInt (KeyHighDifficultyWinsHuman, mHighDifficultyWins.mHumanScore);
		PlayerPrefs.SetInt (KeyHighDifficultyWinsComputer, mHighDifficultyWins.mComputerScore);
	}

	public Score GetLowDifficultyScores()
	{
		return mLowDifficultyScore;
	}

	public void AddLowDifficultyScores(Score s)
	{
		// Totals grow by the full game score, e.g. a 12 to 7 game adds 12 and 7.
		mLowDifficultyScore.mHumanScore		+= s.mHumanScore;
		mLowDifficultyScore.mComputerScore	+= s.mComputerScore;
		PlayerPrefs.SetInt (KeyLowDifficultyScoreHuman, mLowDifficultyScore.mHumanScore);
		PlayerPrefs.SetInt (KeyLowDifficultyScoreComputer, mLowDifficultyScore.mComputerScore);
	}

	public Score GetMediumDifficultyScores()
	{
		return mMediumDifficultyScore;
	}

	public void AddMediumDifficultyScores(Score s)
	{
		mMediumDifficultyScore.mHumanScore		+= s.mHumanScore;
		mMediumDifficultyScore.mComputerScore	+= s.mComputerScore;
		PlayerPrefs.SetInt (KeyMediumDifficultyScoreHuman, mMediumDifficultyScore.mHumanScore);
		PlayerPrefs.SetInt (KeyMediumDifficultyScoreComputer, mMediumDifficultyScore.mComputerScore);
	}

	public Score GetHighDifficultyScores()
	{
		return mHighDifficultyScore;
	}

	public void AddHighDifficultyScores(Score s)
	{
		mHighDifficultyScore.mHumanScore		+= s.mHumanScore;
		mHighDifficultyScore.mComputerScore	+= s.mComputerScore;
		PlayerPrefs.SetInt (KeyHighDifficultyScoreHuman, mHighDifficultyScore.mHumanScore);
		PlayerPrefs.SetInt (KeyHighDifficultyScoreComputer, mHighDifficultyScore.mComputerScore);
	}

	public PlayingMode GetPlayingMode()
	{
		return mPlayingMode;
	}

	public int GetMediumSearchDepth()
	{
		// In the Windows editor searches are shallow (3 here, 5 for High); elsewhere they go to 15
		// or 30. GameMoveCreator passes depth and time to ComputerPlayerMoveHigh.
		return Application.platform == RuntimePlatform.WindowsEditor ? 3 : 15;
	}

	/// <summary>
	/// Search time does not depend on the platform: 3 for Medium, 10 for High.
	/// </summary>
	public int GetMediumSearchTime()
	{
		return 3;
	}

	public int GetHighSearchDepth()
	{
		return Application.platform == RuntimePlatform.WindowsEditor ? 5 : 30;
	}

	public int GetHighSearchTime()
	{
		return 10;
	}

	public int GetCumulativeWins()
	{
		return mCumulativeWins;
	}

	public int GetCumulativeScores()
	{
		return mCumulativeScores;
	}

	/// <summary>
	/// Returns the pending count and zeros it both in memory and in PlayerPrefs, so each win is
	/// handed out once. A count of 0 or below returns 0 and leaves the stored value untouched, e.g.
	/// 3 pending returns 3 and leaves 0.
	/// </summary>
	public int GetAndClearUnsavedWinsHuman()
	{
		int data = 0;
		if (mUnsavedWinsHuman > 0) {
			lock (this) {
				data = mUnsavedWinsHuman;
				mUnsavedWinsHuman = 0;
				PlayerPrefs.SetInt (KeyUnsavedWinsHumans, 0);
			}
		}
		return data;
	}

	/// <summary>
	/// Adds to the pending count and saves it at once, so wins not yet uploaded are kept in
	/// PlayerPrefs.
	/// </summary>
	public void AddUnsavedWinsHuman(int w)
	{
		lock (this) {
			mUnsavedWinsHuman += w;
			PlayerPrefs.SetInt (KeyUnsavedWinsHumans, mUnsavedWinsHuman);
		}
	}

	public int GetAndClearUnsavedScoresHuman()
	{
		int data = 0;
		if (mUnsavedScoresHuman > 0) {
			lock (this) {
				data = mUnsavedScoresHuman;
				mUnsavedScoresHuman = 0;
				PlayerPrefs.SetInt (KeyUnsavedScoresHumans, 0);
			}
		}
		return data;
	}

	public void AddUnsavedScoresHuman(int s)
	{
		lock (this) {
			mUnsavedScoresHuman += s;
			PlayerPrefs.SetInt (KeyUnsavedScoresHumans, mUnsavedScoresHuman);
		}
	}

	/// <summary>
	/// Only SinglePlayer games are counted, with Player1 as the human and Player2 as the computer.
	/// For example, if the human wins 12 to 7, winner is {1,0} and score is {12,7}. Pending and
	/// cumulative scores then gain 12, pending and cumulative wins gain 1, and the current
	/// difficulty's totals gain both Scores. A game with neither turn as winner gives {0,0}.
	/// </summary>
	public void OnGameFinished(Player p)
	{
		// in single player mode, keep track of statistics
		if (mPlayingMode == PlayingMode.SinglePlayer) {
			Score winner;
			winner.mHumanScore		= p.GetWinner () == Player.Turn.Player1 ? 1 : 0;
			winner.mComputerScore		= p.GetWinner () == Player.Turn.Player2 ? 1 : 0;
			Score score;
			score.mHumanScore			= p.GetPlayer1Score ();
			score.mComputerScore		= p.GetPlayer2Score ();
			AddUnsavedScoresHuman (score.mHumanScore);
			AddUnsavedWinsHuman (winner.mHumanScore);
			// Cumulative totals keep only the human side; GameService reports them as absolute
			// values.
			mCumulativeWins		+= winner.mHumanScore;
			PlayerPrefs.SetInt (KeyCumulativeWinsHumans, mCumulativeWins);
			mCumulativeScores		+= score.mHumanScore;
			PlayerPrefs.SetInt (KeyCumulativeScoresHumans, mCumulativeScores);
			// The bucket is picked by the level in effect when this runs.
			switch (mDifficultyLevel) {
			case DifficultyLevel.Low:
				AddLowDifficultyWins (winner);
				AddLowDifficultyScores (score);
				break;
			case DifficultyLevel.Medium:
				AddMediumDifficultyWins (winner);
				AddMediumDifficultyScores (score);
				break;
			case DifficultyLevel.High:
				AddHighDifficultyWins (winner);
				AddHighDifficultyScores (score);
				break;
			}
		}
	}

	public void SetPlayingMode(PlayingMode mode)
	{
		mPlayingMode			= mode;
		PlayerPrefs.SetInt (KeyPlayingMode, (int)mode);
	}	

	public DifficultyLevel GetDifficultyLevel()
	{
		return mDifficultyLevel;
	}
	
	public void SetDifficultyLevel(DifficultyLevel l)
	{
		mDifficultyLevel		= l;
		PlayerPrefs.SetInt (KeyDifficultyLevel, (int)l);
	}	

	public int GetZerosCount()
	{
		return mZerosCount;
	}

	/// <summary>
	/// No range check: any int passed in is kept and saved.
	/// </summary>
	public void SetZerosCount(int c)
	{
		mZerosCount			= c;
		PlayerPrefs.SetInt (KeyZeroCount, c);
	}
}
