using UnityEngine;

public class GameMoveCreator
{
	/// <summary>
	/// Player1 is always a human. Player2 is the computer only in single-player mode and a second
	/// human otherwise.
	/// </summary>
	public static GameMove Create(Board b, Player p, Player.Turn t)
	{
		GamePreference	preference	= GamePreference.GetInstance ();
		GameMove move;
		if (t == Player.Turn.Player1) {
			move = new RealPlayerMove (b, p);
			return move;
		}
		// must be computer

		// must be single player mode, as t != Player.Turn.Player1 - no computer player in two-player mode
		if (preference.GetPlayingMode () == GamePreference.PlayingMode.SinglePlayer) {
			// simple algorithm while running on editor
			if(Application.platform == RuntimePlatform.WindowsEditor)
			{
				return new ComputerPlayerMoveMedium(b, p);
			}
			// Low difficulty maps to the Medium class, while Medium and High both use the High
			// class with different depth and time limits.
			if (preference.GetDifficultyLevel () == GamePreference.DifficultyLevel.Low) {
				move = new ComputerPlayerMoveMedium (b, p);
			} else {
				if (preference.GetDifficultyLevel () == GamePreference.DifficultyLevel.Medium) {
					move = new ComputerPlayerMoveHigh (b, p, preference.GetMediumSearchDepth(), preference.GetMediumSearchTime());
				} else { // high
					move = new ComputerPlayerMoveHigh (b, p, preference.GetHighSearchDepth(), preference.GetHighSearchTime());
				}
			}
			return move;
		} else {
			// game mode is not single player
			move = new RealPlayerMove (b, p);

		}
		return move;
	}
}
