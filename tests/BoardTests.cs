/*
 * Builds a 3 by 3 grid of dot objects under a "Board" parent, each with a Board.Data that holds
 * its grid place and a right and a top line object carrying a LineRenderer, and wraps them in an
 * AIBoard. xUnit makes a new instance for every test, so each test starts from this constructor on
 * an empty scene. The class is its own Board.Listener, and only OnMoveCompleted acts: it counts
 * moves and switches the turn. Engine is reached through static members, so the assembly attribute
 * turns off parallel tests to keep one test's Reset from clearing another's scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The board rules through Board and AIBoard, built as BoardCreator builds them: a grid of named
/// zero objects, each with its right and top line objects.
/// </summary>
public class BoardTests : Board.Listener
{
	private readonly Player mPlayer = new Player(Player.Turn.Player1);
	private readonly AIBoard mBoard;
	/// <summary>
	/// Indexed [x, y], while the dot names put y first.
	/// </summary>
	private readonly Board.Data[,] mData = new Board.Data[3, 3];
	private int mMovesCompleted;

	public BoardTests()
	{
		// Clears objects left by an earlier test, which would otherwise show up in
		// Engine.SceneObjects and in the marker lookup below.
		Engine.Reset();
		GameObject board = new GameObject("Board");
		for (int y = 0; y < 3; y++)
		{
			for (int x = 0; x < 3; x++)
			{
				// For x 2 and y 0 this gives "Zero(0x2)", the same pattern Game.Dot builds.
				GameObject zero = new GameObject("Zero(" + y + "x" + x + ")");
				// The parent stays at the origin with scale one, so each dot's local place is also
				// its world place.
				zero.transform.parent = board.transform;
				zero.transform.localPosition = new Vector3(x, y, 0);
				mData[x, y] = new Board.Data();
				mData[x, y].mX = x;
				mData[x, y].mY = y;
				mData[x, y].mZeroObject = zero;
				mData[x, y].mRightLineObject = new GameObject("Line");
				mData[x, y].mRightLineObject.AddComponent<LineRenderer>();
				mData[x, y].mTopLineObject = new GameObject("Line");
				mData[x, y].mTopLineObject.AddComponent<LineRenderer>();
			}
		}
		mBoard = new AIBoard(3, 3, mData, mPlayer, new GameObject("Computer"), new GameObject("Human"));
		mBoard.SetCellSize(1, 1, 0.5f);
		mBoard.SetListener(this);
		// Four is the number of unit squares that a 3 by 3 grid of dots encloses.
		mPlayer.SetMaxScore(4);
		// Both turns use a RealPlayerMove, so Drag works for whichever player is on turn.
		mPlayer.SetGameMove(new RealPlayerMove(mBoard, mPlayer), new RealPlayerMove(mBoard, mPlayer));
	}

	void Board.Listener.OnStateChangedZero(GameObject o, Board.State s)
	{
	}

	void Board.Listener.OnSquareFormed(Board.Data d1, Board.Data d2, Board.Data d3, Board.Data d4)
	{
	}

	void Board.Listener.OnLineAdded(LineRenderer line)
	{
	}

	/// <summary>
	/// This runs only for moves that complete, so in the tests a move that closes a square leaves
	/// the turn unchanged.
	/// </summary>
	void Board.Listener.OnMoveCompleted()
	{
		mMovesCompleted++;
		mPlayer.SwitchTurn();
	}

	private Board.Data At(int x, int y)
	{
		return mData[x, y];
	}

	/// <summary>
	/// The first press selects a dot and the second, on a neighbour, draws the line between them.
	/// </summary>
	private void Drag(int x1, int y1, int x2, int y2)
	{
		mPlayer.GetMove().OnZeroPressed(At(x1, y1).mZeroObject);
		mPlayer.GetMove().OnZeroPressed(At(x2, y2).mZeroObject);
	}

	[Fact]
	public void ALineToEachSideOfADotIsStoredOnceAndDrawnBetweenTheDots()
	{
		Board.Data centre = At(1, 1);
		Board.Data[] sides = { At(2, 1), At(0, 1), At(1, 2), At(1, 0) };
		// The line is kept on the left or lower dot, so the left and lower sides use the
		// neighbour's line object.
		GameObject[] lines = { centre.mRightLineObject, At(0, 1).mRightLineObject, centre.mTopLineObject, At(1, 0).mTopLineObject };
		for (int i = 0; i < sides.Length; i++)
		{
			Assert.True(mBoard.HasPathTo(centre, sides[i]));
			Assert.False(mBoard.SetPath(centre, sides[i]));
			Assert.False(mBoard.HasPathTo(centre, sides[i]));
			Assert.False(mBoard.HasPathTo(sides[i], centre));
			LineRenderer line = lines[i].GetComponent<LineRenderer>();
			Assert.Equal(2, line.positionCount);
			// Position 0 is the centre even when the line object belongs to the other dot.
			Assert.Equal(centre.mZeroObject.transform.localPosition, line.GetPosition(0));
			Assert.Equal(sides[i].mZeroObject.transform.localPosition, line.GetPosition(1));
		}
		Assert.False(mBoard.HasFreeNeighbour(centre));
		Assert.False(mBoard.HasPathTo(At(0, 0), At(1, 1)));
	}

	[Fact]
	public void ClosingASquareScoresForThePlayerOnTurnPlacesTheMarkerAndKeepsTheTurn()
	{
		Drag(0, 0, 1, 0);
		Drag(0, 0, 0, 1);
		Drag(1, 0, 1, 1);
		// The turns go Player1, Player2, Player1, so Player2 is on turn and three moves are
		// counted.
		Assert.Equal(Player.Turn.Player2, mPlayer.GetTurn());
		Assert.Equal(3, mMovesCompleted);

		Drag(1, 1, 0, 1);
		Assert.Equal(0, mPlayer.GetPlayer1Score());
		Assert.Equal(1, mPlayer.GetPlayer2Score());
		Assert.Equal(Player.Turn.Player2, mPlayer.GetTurn());
		Assert.Equal(3, mMovesCompleted);
		// Player2's marker is cloned from the "Computer" object given to AIBoard.
		GameObject marker = Engine.SceneObjects.First(o => o.name == "Computer(Clone)");
		Assert.True(marker.activeSelf);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0), marker.transform.localPosition);
		Assert.Equal(new Vector3(0.5f, 0.5f, 1), marker.transform.localScale);

		// One line between two squares with three sides each closes both.
		Drag(0, 1, 0, 2);
		Drag(0, 2, 1, 2);
		Drag(1, 1, 2, 1);
		Drag(2, 1, 2, 2);
		Drag(1, 2, 2, 2);
		// Five more moves go Player2, Player1, Player2, Player1, Player2, so Player1 is on turn
		// with eight moves counted.
		Assert.Equal(Player.Turn.Player1, mPlayer.GetTurn());
		Drag(1, 1, 1, 2);
		Assert.Equal(2, mPlayer.GetPlayer1Score());
		Assert.Equal(Player.Turn.Player1, mPlayer.GetTurn());
		Assert.Equal(8, mMovesCompleted);
	}

	[Fact]
	public void ALineAlreadyDrawnIsRefusedAndClearsTheSelection()
	{
		Drag(0, 0, 1, 0);
		Assert.Equal(Player.Turn.Player2, mPlayer.GetTurn());

		// This is the line from the first drag drawn in the other direction.
		Drag(1, 0, 0, 0);
		Assert.False(mBoard.HasCurrentSelection());
		Assert.Equal(Player.Turn.Player2, mPlayer.GetTurn());
		Assert.Equal(1, mMovesCompleted);
	}

	[Fact]
	public void SetRightOrTopPathScoresTheSquaresBesideALineAndClearUndoesIt()
	{
		// Lower square of the line (0,1)-(1,1) with 0 to 3 of its other sides drawn.
		int[] expected = { AIBoard.ScoreLine1, AIBoard.ScoreLine2, AIBoard.ScoreLine3, AIBoard.ScoreLine4 };
		for (int sides = 0; sides < 4; sides++)
		{
			if (sides == 1)
			{
				At(0, 0).mRightLineFree = false;
			} else if (sides == 2)
			{
				At(0, 0).mTopLineFree = false;
			} else if (sides == 3)
			{
				At(1, 0).mTopLineFree = false;
			}
			// The drawn sides build up across passes, so pass n sees n other sides of the lower
			// square. The upper square has none, so it always scores ScoreLine1.
			AIBoard.ScorePair score = mBoard.SetRightOrTopPath(At(0, 1), At(1, 1));
			Assert.Equal(expected[sides], score.mScore1);
			Assert.Equal(AIBoard.ScoreLine1, score.mScore2);
			Assert.False(At(0, 1).mRightLineFree);
			mBoard.ClearRightOrTopPath(At(0, 1), At(1, 1));
			Assert.True(At(0, 1).mRightLineFree);
		}

		// A vertical line between a square with three sides (right) and one with two (left).
		At(1, 1).mRightLineFree = false;
		At(2, 1).mTopLineFree = false;
		At(1, 2).mRightLineFree = false;
		At(0, 2).mRightLineFree = false;
		At(0, 1).mTopLineFree = false;
		// mScore1 belongs to the right square and mScore2 to the left one. Clearing in the loop
		// set At(0,1) right free again, so the left square has two sides, its top and its left.
		AIBoard.ScorePair pair = mBoard.SetRightOrTopPath(At(1, 1), At(1, 2));
		Assert.Equal(AIBoard.ScoreLine4, pair.mScore1);
		Assert.Equal(AIBoard.ScoreLine3, pair.mScore2);
		Assert.False(At(1, 1).mTopLineFree);
		mBoard.ClearRightOrTopPath(At(1, 1), At(1, 2));
		Assert.True(At(1, 1).mTopLineFree);
	}
}
