/*
 * Picks the hard computer move: it takes the greedy pick from the base classes, then, once the
 * greedy best is at or below ScoreLine3, runs a depth-limited minimax or alpha-beta search on the
 * worker thread. Each search level draws a line on mBoard, adjusts the square counts through
 * IncScore, recurses, then undoes both, so the board and counts are restored when it returns.
 * Completing a square keeps the same side to move, as in the game. Searches stop early once
 * mIsElapsed is set, and the fraction of root moves covered decides whether a timed-out search
 * replaces the greedy move.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComputerPlayerMoveHigh : ComputerPlayerMoveMedium
{
	/// <summary>
	/// Replaced by the constructor's depth argument.
	/// </summary>
	private int mMaxDepth = 21;
	/// <summary>
	/// Never cleared in this class, so after the first switch to search every later move of this
	/// object also searches.
	/// </summary>
	private bool mMinMaxStarted = false;
	private bool mElapsedThisMove = false;

	public ComputerPlayerMoveHigh(Board b, Player p, int depth, int time) : base(b, p)
	{
		mMaxDepth = depth;
		// Compared in Update against differences of Time.time, so it is in seconds.
		mSearchTime = time;
	}

	public override void OnStart()
	{
		base.OnStart();
		
		mElapsedThisMove = false;
	}
	
	protected override void DoFindMove()
	{
		mComputerScore = mPlayer.GetPlayerScore(ComputerPlayer);
		mHumanScore = mPlayer.GetPlayerScore(HumanPlayer);
		mMaxScore = mPlayer.GetMaxScore();

		if (!mPlayer.HasCompleted())
		{
			MoveData data = GetBestMove(ComputerPlayer);

			if (!mElapsedThisMove)
			{
				// ScoreLine3 is the score a line gets for giving a square its third side, as
				// tested in MoveMadeCallback.
				if (mMinMaxStarted || data.score <= AIBoard.ScoreLine3)
				{
					mMinMaxStarted = true;
					
					MoveData testData = GamePreference.UseAlphaBetaPruning ? GetBestAlphaBetaMove(AIBoard.ScoreMin, AIBoard.ScoreMax, true, 0) : GetBestMinmaxMove(true, 0);
				
					// A search that timed out is still used if it covered more than 90% of root
					// moves: with 20 moves, 19 examined gives 0.95 and is taken, 10 gives 0.5 and
					// the greedy move stays.
					if (!mIsElapsed || testData.proportion > 0.9f)
					{
						data = testData;
						Common.Log("Move from minmax algoritham");
					}else
					{
						// Elapsed a best minmax, retain the old move
						mElapsedThisMove = true;
					}
					
					Common.Log("Score : " + testData.score);
				}
			}
		
			// Published under the lock because Update reads these fields on the main thread.
			lock (mMoveLock)
			{
				mMoveAvailable = true;
				mMoveData = data;
			}
		}
	}
	
	protected virtual MoveData GetBestMinmaxMove(bool computer, int depth)
	{
		MoveData result = new MoveData();
		
		result.move = new Board.Move();
		result.hasResult = false;
		result.proportion = 0;

		// Leaf: hasResult stays false and the score is the evaluation of the board as the path has
		// left it.
		if (depth >= mMaxDepth || mIsElapsed)
		{
			result.score = EvaluateScore(computer);

			return result;
		}

		List<Board.Move> list = new List<Board.Move>();
		
		mBoard.GetAllMoves(list);
		
		if (list.Count < 1)
		{
			result.score = EvaluateScore(computer);
			
			return result;
		}

		result.hasResult = true;
		
		Board.Move bestMove = new Board.Move();
		
		// The maximizing side starts from ScoreMin and the minimizing side from ScoreMax, so the
		// first child always replaces them unless it ties.
		int bestScore = AIBoard.ScoreMin;
		
		if (!computer)
			bestScore = AIBoard.ScoreMax;
		
		int index;
		
		for (index = 0; index < list.Count && !mIsElapsed; index++)
		{
			Board.Move m = list[index];
			
			int currentScore = 0;
			
			AIBoard.ScorePair score = mBoard.SetRightOrTopPath(m.mFrom, m.mTo);
			
			// Includes the immediate score of the line itself, for the side that draws it, so scores
			// add up along the path.
			currentScore += computer ? score.mScore1 + score.mScore2 : -(score.mScore1 + score.mScore2);
			
			int squareFormedCount = 0;
			
			// A side score at ScoreLine4 or above means that side's square was completed, so one
			// line can finish up to two squares.
			if (score.mScore1 >= AIBoard.ScoreLine4)
			{
				squareFormedCount++;
			}
			
			if (score.mScore2 >= AIBoard.ScoreLine4)
			{
				squareFormedCount++;
			}
			
			if (squareFormedCount > 0)
			{
				IncScore(computer ? ComputerPlayer : HumanPlayer, squareFormedCount);
			}
			
			// A square earns another turn, so the same side recurses; otherwise the turn passes to
			// the other side.
			if (squareFormedCount > 0)
			{
				// Moves again for elegible player			
				MoveData mdata = GetBestMinmaxMove(computer, depth + 1);
				currentScore += mdata.score;

				if (computer)
				{
					if (bestScore < currentScore)
					{
						bestScore = currentScore;
						bestMove = m;
					}
				}else
				{
					if (bestScore > currentScore)
					{
						bestScore = currentScore;
						bestMove = m;
					}
				}
			}else
			{
				// Mins / Maxes...
				MoveData cMoveData = GetBestMinmaxMove(!computer, depth + 1);
				currentScore += cMoveData.score;

				if (computer)
				{
					if (bestScore < currentScore)
					{
						bestScore = currentScore;
						bestMove = m;
					}
				}else
				{
					if (bestScore > currentScore)
					{
						bestScore = currentScore;
						bestMove = m;
					}
				}
			}
			
			// Undone in reverse order of the make steps: counts first, then the line.
			if (squareFormedCount > 0)
			{
				IncScore(computer ? ComputerPlayer : HumanPlayer, -squareFormedCount);
			}
			
			// Clear the move...
			mBoard.ClearRightOrTopPath(m.mFrom, m.mTo);
		}

		// Counts only children fully examined before the loop stopped: stopping after 5 of 8 gives
		// 0.625.
		result.proportion = (float)index / list.Count;
		
		result.move = bestMove;
		result.score = bestScore;
		
		return result;
	}

	/// <summary>
	/// Same search as GetBestMinmaxMove with alpha-beta cutoffs; alpha and beta are passed by
	/// value, less the score of the line that leads to the child, so a cutoff affects only this
	/// node and its descendants.
	/// </summary>
	protected virtual MoveData GetBestAlphaBetaMove(int alpha, int beta, bool computer, int depth)
	{
		MoveData result = new MoveData();
		
		result.move = new Board.Move();
		result.hasResult = false;
		result.proportion = 0;
		
		if (depth >= mMaxDepth || mIsElapsed)
		{
			result.score = EvaluateScore(computer);
			
			return result;
		}
		
		List<Board.Move> list = new List<Board.Move>();
		
		mBoard.GetAllMoves(list);
		
		if (list.Count < 1)
		{
			result.score = EvaluateScore(computer);
			
			return result;
		}
		
		result.hasResult = true;
		
		Board.Move bestMove = new Board.Move();
		
		int bestScore = AIBoard.ScoreMin;
		
		if (!computer)
			bestScore = AIBoard.ScoreMax;
		
		bool shouldStop = false;
		
		int index;
		
		for (index = 0; index < list.Count && !mIsElapsed && !shouldStop; index++)
		{
			Board.Move m = list[index];
			
			int currentScore = 0;
			
			AIBoard.ScorePair score = mBoard.SetRightOrTopPath(m.mFrom, m.mTo);
			
			currentScore += computer ? score.mScore1 + score.mScore2 : -(score.mScore1 + score.mScore2);
			
			int squareFormedCount = 0;
			
			if (score.mScore1 >= AIBoard.ScoreLine4)
			{
				squareFormedCount++;
			}
			
			if (score.mScore2 >= AIBoard.ScoreLine4)
			{
				squareFormedCount++;
			}
			
			if (squareFormedCount > 0)
			{
				IncScore(computer ? ComputerPlayer : HumanPlayer, squareFormedCount);
			}
			
			if (squareFormedCount > 0)
			{
				// Moves again for elegible player			
				MoveData mdata = GetBestAlphaBetaMove(alpha - currentScore, beta - currentScore, computer, depth + 1);
				currentScore += mdata.score;
				
				if (computer)
				{
					if (bestScore < currentScore)
					{
						bestScore = currentScore;
						bestMove = m;
						
						alpha = System.Math.Max(bestScore, alpha);
					}
				}else
				{
					if (bestScore > currentScore)
					{
						bestScore = currentScore;
						bestMove = m;

						beta = System.Math.Min(beta, bestScore);
					}
				}
				
				// Strict comparison: an equal alpha and beta still lets the loop continue.
				if (beta < alpha) 
				{
					shouldStop = true;
				}
			}else
			{
				// Mins / Maxes...
				MoveData cMoveData = GetBestAlphaBetaMove(alpha - currentScore, beta - currentScore, !computer, depth + 1);
				currentScore += cMoveData.score;
				
				if (computer)
				{
					if (bestScore < currentScore)
					{
						bestScore = currentScore;
						bestMove = m;
						
						alpha = System.Math.Max(bestScore, alpha);
					}
				}else
				{
					if (bestScore > currentScore)
					{
						bestScore = currentScore;
						bestMove = m;
						
						beta = System.Math.Min(beta, bestScore);
					}
				}
				
				if (beta < alpha) 
				{
					shouldStop = true;
				}
			}
			
			if (squareFormedCount > 0)
			{
				IncScore(computer ? ComputerPlayer : HumanPlayer, -squareFormedCount);
			}
			
			// Clear the move...
			mBoard.ClearRightOrTopPath(m.mFrom, m.mTo);
		}
		
		result.move = bestMove;
		result.score = bestScore;
		result.proportion = (float)index / list.Count;
		
		return result;
	}
	
	/// <summary>
	/// Score difference in squares times 100, plus or minus 100000 for a won or lost game, plus 100
	/// per square in the chain the side to move could take.
	/// </summary>
	protected int EvaluateScore(bool computer)
	{
		int result = 0;
		
		// Counts come from the path being searched, since IncScore has already applied its
		// squares. Example: 3 computer squares and 1 human gives 200.
		result += mComputerScore * 100;
		result -= mHumanScore * 100;

		if (IsFinished())
		{
			if (WinningPlayer() == ComputerPlayer)
				result += AIBoard.ScoreWon;
			else if (WinningPlayer() == HumanPlayer)
				result += AIBoard.ScoreLost;
		}

		ChainData data = new ChainData();
		// Measured on the board with all the path's lines still drawn. A chain of 2 with the
		// computer to move adds 200, giving 400 in the example above.
		GetSquareChainSize(data);

		if (computer)
			result += data.depth * 100;
		else
			result -= data.depth * 100;

		return result;
	}
}
