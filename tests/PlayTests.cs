/*
 * Plays games through the scenes with Game's commands, or sets line flags straight on Board.Data
 * to build a position and then lets the computer move. WatchedHigh wraps the High level's move to
 * record whether its alpha-beta search was entered and to run a single search while the test waits
 * for it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Games played through the example's scenes by dragging between dots, and the rules they rest on.
/// </summary>
public class PlayTests
{
	/// <summary>
	/// Game.Board waits up to a second for the board to initialize before its Player is returned.
	/// </summary>
	private static Player Play(string mode, string level, int dots)
	{
		Game.Start("menu");
		Game.Run("click " + mode, "click " + level, "slide BoardSize " + dots, "click Play", "wait 0.02");
		return Game.Board().GetPlayer();
	}

	private static Board.Data At(int x, int y)
	{
		// Game.Object takes the last object with the name, so after a fresh Play this reaches the
		// newest board.
		return Game.Board().GetBoard().GetData(Game.Object("Zero(" + y + "x" + x + ")"));
	}

	/// <summary>
	/// Marks drawn the lines right of and above the dots given as "xy" pairs.
	/// </summary>
	private static void Draw(string right, string top)
	{
		// Each pair is x then y as single digits, so "12" marks the dot at x 1, y 2.
		foreach (string xy in right.Split(' '))
		{
			At(xy[0] - '0', xy[1] - '0').mRightLineFree = false;
		}
		foreach (string xy in top.Split(' '))
		{
			At(xy[0] - '0', xy[1] - '0').mTopLineFree = false;
		}
	}

	[Fact]
	public void ATwoPlayerGameIsDraggedToItsEndAndAddsNothingToTheStatistics()
	{
		Player player = Play("TwoPlayer", "Low", 3);
		Game.Drag(0, 0, 1, 0);
		// Player1's turn colour is shown after the first move passes the turn.
		Assert.Equal(new Color(0.2f, 0.4f, 0.9f, 1), Game.Find<Image>("Turn").color);
		Game.Drag(0, 0, 0, 1);
		Game.Drag(1, 0, 1, 1);
		Game.Drag(0, 1, 1, 1);
		Assert.Equal("1", Game.Find<Text>("Score2Text").text);
		Assert.Equal(Player.Turn.Player2, player.GetTurn());
		Assert.Equal("380 800", Game.Place(Game.Object("Human2Marker(Clone)")));
		string[] corners = { Game.Dot(0, 0), Game.Dot(0, 1), Game.Dot(1, 0), Game.Dot(1, 1) };
		// One burst plays at each corner of the closed square; places are compared as sorted
		// strings.
		Assert.Equal(corners, Engine.SceneObjects.Where(o => o.name == "BurstParticles" && o.activeInHierarchy).Select(Game.Place).OrderBy(p => p));
		Game.Drag(1, 0, 2, 0);
		Game.Drag(2, 0, 2, 1);
		Game.Drag(1, 1, 2, 1);
		Game.Drag(0, 1, 0, 2);
		Game.Drag(0, 2, 1, 2);
		Game.Drag(1, 1, 1, 2);
		Game.Drag(2, 1, 2, 2);
		// The cover appears only after the last line, which fills the board.
		Assert.False(Game.Object("Cover").activeSelf);
		Game.Drag(1, 2, 2, 2);

		Assert.Equal(12, Game.LinesDrawn());
		Assert.Equal("1", Game.Find<Text>("Score1Text").text);
		Assert.Equal("3", Game.Find<Text>("Score2Text").text);
		Assert.True(Game.Object("Cover").activeSelf);
		Assert.True(Game.Object("Fireworks2").activeSelf);
		Assert.False(Game.Object("Fireworks1").activeSelf);
		Assert.Equal("Won By", Game.Find<Text>("Message").text);
		Assert.Equal("human", Game.Find<Image>("WinnerImage").sprite.name);
		Assert.Equal(new Color(0.2f, 0.4f, 0.9f, 1), Game.Find<Image>("WinnerImage").color);
		Assert.Equal(0, GamePreference.GetInstance().GetCumulativeScores());
		Assert.Equal(0, GamePreference.GetInstance().GetLowDifficultyScores().mHumanScore);
		Assert.Contains("Banner ad", Game.Output.ToString());

		// Play again reloads level 2 with no lines drawn.
		Game.Run("click PlayAgain");
		Assert.Contains("Interstitial ad", Game.Output.ToString());
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(0, Game.LinesDrawn());
	}

	[Fact]
	public void ASinglePlayerGameAtLowIsPlayedToItsEndAndCreditedToLow()
	{
		Player player = Play("SinglePlayer", "Low", 3);
		AIBoard board = (AIBoard)Game.Board().GetBoard();
		// Waits for the human's turn, then drags the first of all remaining moves; the computer
		// plays in between.
		while (!player.HasCompleted())
		{
			Game.WaitFor(() => player.GetTurn() == Player.Turn.Player1 || player.HasCompleted(), 5);
			List<Board.Move> moves = new List<Board.Move>();
			board.GetAllMoves(moves);
			if (!player.HasCompleted())
			{
				Game.Drag(moves[0].mFrom.mX, moves[0].mFrom.mY, moves[0].mTo.mX, moves[0].mTo.mY);
			}
		}
		Game.Run("wait 0.3");
		Assert.True(Game.Object("WinnerDialog").activeSelf);

		GamePreference.Score wins = GamePreference.GetInstance().GetLowDifficultyWins();
		GamePreference.Score scores = GamePreference.GetInstance().GetLowDifficultyScores();
		Assert.Equal(player.GetPlayer1Score(), scores.mHumanScore);
		Assert.Equal(player.GetPlayer2Score(), scores.mComputerScore);
		Assert.Equal(player.GetWinner() == Player.Turn.Player2 ? 1 : 0, wins.mComputerScore);
		Assert.Equal(player.GetPlayer1Score(), GamePreference.GetInstance().GetCumulativeScores());
		Assert.Equal(0, GamePreference.GetInstance().GetHighDifficultyScores().mComputerScore);

		Game.Run("click GoBack", "click Statistics", "wait 0.05");
		Assert.Contains("Interstitial ad", Game.Output.ToString());
		Assert.Equal("" + player.GetPlayer2Score(), Game.Find<Text>("LowComputerScores").text);
	}

	[Fact]
	public void NothingIsDrawnForAReleaseOffADotOnTheSameDotOnAFarDotOrAcrossALine()
	{
		Player player = Play("TwoPlayer", "Low", 3);
		Game.Drag(0, 0, 1, 0);
		// The releases go off any dot, back on the same dot, on a dot that is not a neighbour, and
		// over a line already drawn. None of them draws a line or passes the turn.
		Game.Run("down " + Game.Dot(0, 1), "up 1000 100", "wait 0.35");
		Game.Drag(0, 1, 0, 1);
		Game.Drag(0, 1, 2, 2);
		Game.Drag(1, 0, 0, 0);
		Assert.Equal(1, Game.LinesDrawn());
		Assert.Equal(Player.Turn.Player2, player.GetTurn());
		Assert.False(Game.Board().GetBoard().HasCurrentSelection());
	}

	[Fact]
	public void TheComputerTakesASquareThatIsFreeToTakeAtEachLevel()
	{
		foreach (string level in new string[] { "Low", "Medium", "High" })
		{
			Player player = Play("SinglePlayer", level, 3);
			// Three sides of the lower left square are drawn. SwitchTurn hands the move to the
			// computer, which is expected to draw the fourth side and score.
			At(0, 0).mRightLineFree = false;
			At(0, 0).mTopLineFree = false;
			At(1, 0).mTopLineFree = false;
			player.SwitchTurn();
			Game.WaitFor(() => player.GetPlayer2Score() == 1, 3);
			Assert.False(At(0, 1).mRightLineFree);
		}
	}

	private class WatchedHigh : ComputerPlayerMoveHigh
	{
		public bool Searched;

		public WatchedHigh(Board b, Player p, int depth) : base(b, p, depth, 10)
		{
		}

		protected override MoveData GetBestAlphaBetaMove(int alpha, int beta, bool computer, int depth)
		{
			// Records whether any call is made with depth 0.
			Searched = Searched || depth == 0;
			return base.GetBestAlphaBetaMove(alpha, beta, computer, depth);
		}

		/// <summary>
		/// Blocks until the producer thread ends, so Searched is final when this returns.
		/// </summary>
		public void Search()
		{
			OnStart();
			Update();
			mMoveProducer.Join();
		}
	}

	private static bool Searches()
	{
		WatchedHigh high = new WatchedHigh(Game.Board().GetBoard(), Game.Board().GetPlayer(), 30);
		high.Search();
		return high.Searched;
	}

	[Fact]
	public void HighSearchesOnlyOnceItsGreedyPickHandsOverASquare()
	{
		Play("SinglePlayer", "High", 3);
		Assert.False(Searches());

		// Draws every horizontal line, so any remaining vertical line gives some square its third
		// side.
		for (int x = 0; x < 2; x++)
		{
			for (int y = 0; y < 3; y++)
			{
				At(x, y).mRightLineFree = false;
			}
		}
		Assert.True(Searches());
	}

	[Fact]
	public void HighPlaysTheLineThatWinsAnEndgame()
	{
		Player player = Play("SinglePlayer", "High", 4);
		Draw("00 10 20 12 22 03 23", "00 30 01 11 31 12");
		player.SwitchTurn();
		Game.WaitFor(() => player.GetTurn() == Player.Turn.Player1, 5);
		// The computer is expected to draw the line above dot (2,2).
		Assert.False(At(2, 2).mTopLineFree);

		// Five lines deep, the High level's depth in the editor, the human's squares count against
		// the computer.
		Play("SinglePlayer", "High", 4);
		Draw("00 10 02 22", "00 20 30 11 31 12 22");
		WatchedHigh high = new WatchedHigh(Game.Board().GetBoard(), Game.Board().GetPlayer(), 5);
		high.Search();
		// Update applies the move the search found.
		high.Update();
		Assert.False(At(0, 2).mTopLineFree);
	}

	[Fact]
	public void LeavingThePlayScreenDuringASearchEndsTheSearchThread()
	{
		Player player = Play("SinglePlayer", "High", 5);
		// With every horizontal line on five by five dots drawn, the search keeps running long
		// enough to be caught alive.
		for (int x = 0; x < 4; x++)
		{
			for (int y = 0; y < 5; y++)
			{
				At(x, y).mRightLineFree = false;
			}
		}
		player.SwitchTurn();
		// The field is declared on ComputerPlayerMoveLow, so reflection looks there.
		FieldInfo producer = typeof(ComputerPlayerMoveLow).GetField("mMoveProducer", BindingFlags.Instance | BindingFlags.NonPublic);
		Game.WaitFor(() => producer.GetValue(player.GetMove()) != null, 1);
		Thread search = (Thread)producer.GetValue(player.GetMove());
		Game.Run("wait 0.5");
		Assert.True(search.IsAlive);

		Game.Run("key Escape", "click Yes");
		Assert.Equal(1, Application.loadedLevel);
		// The search thread must stop within a second of leaving for level 1.
		Assert.True(search.Join(1000));
	}
}
