/*
 * Adds chain awareness to the easy move. MoveMadeCallback lowers a line's score when it gives a
 * square its third side, by 10 per square in the chain that GetSquareChainSize then finds.
 * GetSquareChainSize repeatedly draws every free line that completes a new square, keeps those
 * lines so later passes build on them, and stops when a pass completes none. It then undoes every
 * kept line, leaving the board as it found it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security;

using Random = UnityEngine.Random;

public class ComputerPlayerMoveMedium : ComputerPlayerMoveLow
{
	public const int DuplicateSQChainScore = 256;

	/// <summary>
	/// The line's two end dots plus the other corners reported by ScorePair; used only to avoid
	/// counting one square twice.
	/// </summary>
	protected struct ZeroSquare
	{
		public int x1;
		public int x2;
		public int x3;
		public int x4;
		public int y1;
		public int y2;
		public int y3;
		public int y4;

		public bool IsSame(ZeroSquare s)
		{
			return x1 == s.x1 && 
					x2 == s.x2 && 
					x3 == s.x3 && 
					x4 == s.x4 && 
					y1 == s.y1 && 
					y2 == s.y2 && 
					y3 == s.y3 && 
					y4 == s.y4;
		}
	}

	protected class ZeroSquareList
	{
		public List<ZeroSquare> squareList = new List<ZeroSquare>();
	}
	
	protected class ChainData
	{
		public int depth;
		public ZeroSquareList list;
	}
	
	protected ChainData mTmpData = new ChainData();

	public ComputerPlayerMoveMedium(Board b, Player p) : base(b, p)
	{
	}

	protected override void OnMoveStart()
	{
		base.OnMoveStart();
	}

	protected override void OnMoveEnd()
	{
		base.OnMoveEnd();
	}

	public override int MoveMadeCallback(AIBoard.ScorePair score, int currentBestScore)
	{
		int result = 0;

		// Applies only while the best so far is no better than a third-side line. Example: a
		// candidate opening a chain of 3 loses 30.
		if (currentBestScore <= AIBoard.ScoreLine3)
		{
			if (score.mScore1 == AIBoard.ScoreLine3 || score.mScore2 == AIBoard.ScoreLine3)
			{
				GetSquareChainSize(mTmpData);
				
				result += mTmpData.depth * -10;
			}
		}
		
		return result;
	}

	bool HasSquarePresent(ZeroSquareList list, ZeroSquare square)
	{
		foreach (ZeroSquare s in list.squareList)
		{
			if (square.IsSame(s))
				return true;
		}
		
		return false;
	}

	/// <summary>
	/// Counts squares, not lines: one line closing two squares adds 2 to depth.
	/// </summary>
	protected void GetSquareChainSize(ChainData data)
	{
		data.depth = 0;
		data.list = null;
		
		ZeroSquareList list = new ZeroSquareList();
		
		bool stopLoop = false;
		
		List<Board.Move> moveList = new List<Board.Move>();
		List<Board.Move> doneList = new List<Board.Move>();
		List<int> indexToBeRemoved = new List<int>();
		
		mBoard.GetAllMoves(moveList);
		
		while(!stopLoop)
		{
			int squareCaptured = 0;

			for (int index = 0; index < moveList.Count; index++)
			{
				int squareCounter = 0;
				Board.Move m = moveList[index];

				ZeroSquare square;
				
				square.x1 = m.mFrom.mX;
				square.x2 = m.mTo.mX;
				square.y1 = m.mFrom.mY;
				square.y2 = m.mTo.mY;
				
				AIBoard.ScorePair score = mBoard.SetRightOrTopPath(m.mFrom, m.mTo);

				if (score.mScore1 == AIBoard.ScoreLine4)
				{
					square.x3 = score.mScore1X1;
					square.x4 = score.mScore1X2;
					square.y3 = score.mScore1Y1;
					square.y4 = score.mScore1Y2;
					
					if (!HasSquarePresent(list, square))
					{
						list.squareList.Add(square);
						squareCounter++;
					}
				}
				
				if (score.mScore2 == AIBoard.ScoreLine4)
				{
					square.x3 = score.mScore2X1;
					square.x4 = score.mScore2X2;
					square.y3 = score.mScore2Y1;
					square.y4 = score.mScore2Y2;

					if (!HasSquarePresent(list, square))
					{
						list.squareList.Add(square);
						squareCounter++;
					}
				}
				
				if (squareCounter > 0)
				{
					indexToBeRemoved.Add(index);
					doneList.Add(m);
				}else
				{
					// Lines that complete nothing are undone at once; those that do stay drawn for
					// the next pass.
					mBoard.ClearRightOrTopPath(m.mFrom, m.mTo);
				}
				
				squareCaptured += squareCounter;
			}

			for (int index = 0; index < indexToBeRemoved.Count; index++)
			{
				// Indices were added in ascending order, so each earlier removal shifts later ones
				// down by one: [1, 4] removes 1 and then 3.
				moveList.RemoveAt(indexToBeRemoved[index] - index);
			}

			indexToBeRemoved.Clear();
			
			// Stops when a pass captures nothing or the search time runs out.
			stopLoop = stopLoop || mIsElapsed || squareCaptured == 0;
		}
		
		foreach (Board.Move m in doneList)
			mBoard.ClearRightOrTopPath(m.mFrom, m.mTo);
		
		doneList.Clear();
		
		data.depth = list.squareList.Count;
	}
}
