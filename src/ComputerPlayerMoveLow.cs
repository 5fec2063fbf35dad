/*
 * Runs the easy computer move and gives the harder levels their threading and scoring base.
 * OnStart sets mMakeAMove; the next Update on the main thread starts a worker thread on FindAMove,
 * which writes mMoveData and mMoveAvailable under mMoveLock. A later Update applies the move with
 * mBoard.SetPath, and a true result from SetPath makes the next Update start another search.
 * Update also sets mIsElapsed once a running search passes mSearchTime, which the search loops
 * poll. GetBestMove tries each free line in random order, drawing it, scoring it with the subclass
 * hook MoveMadeCallback, then undoing it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Security;

using Random = UnityEngine.Random;

public class ComputerPlayerMoveLow : GameMove
{
	protected bool mMakeAMove = false;
	protected MoveData mMoveData;
	protected bool mMoveAvailable = false;
	/// <summary>
	/// True until a search starts, so Update's timeout check does nothing while no search runs.
	/// </summary>
	protected bool mIsElapsed = true;
	protected readonly object mMoveLock = new object();

	protected readonly Player.Turn ComputerPlayer = Player.Turn.Player2;
	protected readonly Player.Turn HumanPlayer;

	protected int mComputerScore;
	protected int mHumanScore;
	protected int mMaxScore;

	/// <summary>
	/// hasResult is false when no free line exists; proportion is the fraction of root moves a
	/// search examined.
	/// </summary>
	public struct MoveData
	{
		public bool hasResult;
		public Board.Move move;
		public int score;
		public float proportion;
	}
	
	private System.Random alternateRandom;

	protected float mStartTime;

	protected Thread mMoveProducer;
	
	public ComputerPlayerMoveLow(Board b, Player p) : base(b, p)
	{
		alternateRandom = new System.Random((int)(DateTime.Now.Ticks % 10000));
	}

	/// <summary>
	/// Fisher-Yates shuffle: fills 0..n-1, then swaps each position with a random one at or after
	/// it. Next's upper bound is exclusive, so for n = 3 the first swap picks from 0 to 2 and the
	/// second from 1 to 2.
	/// </summary>
	private void GetRandomSequence(int[] data)
	{
		int number = data.Length;
		
		for(int idx = 0; idx < number; idx++)
		{
			data[idx] = idx;
		}
		int idx1 = 0;
		for(; number > 0; number--)
		{
			int randomIndex = alternateRandom.Next(idx1, number + idx1);
			int temp = data[idx1];
			data[idx1] = data[randomIndex];
			data[randomIndex] = temp;
			idx1++;
		}
	}

	public override void Update()
	{
		lock (mMoveLock)
		{
			if (mMakeAMove)
			{
				mStartTime = Time.time;
				mIsElapsed = false;

				mMoveProducer = new Thread(FindAMove);
				mMoveProducer.Start();
				mMakeAMove = false;
			}
			
			if (mMoveAvailable)
			{
				mMoveAvailable = false;
				
				if (mMoveData.hasResult)
				{
					// Applied on the main thread; a false result, or no move, ends this turn's
					// searching.
					mMakeAMove = mBoard.SetPath(mMoveData.move.mFrom, mMoveData.move.mTo);
				}else
				{
					mMakeAMove = false;
				}
			}
		}

		if (!mIsElapsed)
		{
			if (mMoveProducer != null)
			{
				if(mMoveProducer.IsAlive)
				{
					// Time.time is read here on the main thread; the worker sees the timeout only
					// through mIsElapsed.
					if (Time.time - mStartTime > mSearchTime)
					{
						lock (mMoveLock)
						{
							mIsElapsed = true;
							
							Common.Log("Elapsed ... ");
						}
					}
				}
			}
		}
	}

	public override void OnStart()
	{
		lock (mMoveLock)
		{
			mMakeAMove = true;
		}
	}
	
	public override void OnTerminate()
	{
		if (mMoveProducer != null)
		{
			if (mMoveProducer.IsAlive)
			{
				try
				{
					Common.Log("Started interrupting AI Thread ... ");

					// The search polls mIsElapsed, and Interrupt alone does not stop a thread that
					// never waits.
					lock (mMoveLock)
					{
						mIsElapsed = true;
					}

					mMoveProducer.Interrupt();

					Common.Log("Completed interrupting AI Thread!");

					mMoveProducer = null;
				} catch(SecurityException s)
				{
					Common.Log("AI Thread Interruption error : " + s);
				}
			}
		}
	}

	/// <summary>
	/// A negative score undoes an earlier increment during search.
	/// </summary>
	protected void IncScore(Player.Turn turn, int score)
	{
		if (turn == ComputerPlayer)
		{
			mComputerScore += score;
		}else
		{
			mHumanScore += score;
		}
	}

	protected bool IsFinished()
	{
		return (mHumanScore + mComputerScore) == mMaxScore;
	}

	/// <summary>
	/// None while squares remain or when the counts are tied.
	/// </summary>
	protected Player.Turn WinningPlayer()
	{
		if ((mHumanScore + mComputerScore) < mMaxScore)
			return Player.Turn.None;
		
		if (mHumanScore > mComputerScore)
			return HumanPlayer;
		else if (mHumanScore < mComputerScore)
			return ComputerPlayer;
		else
			return Player.Turn.None;
	}
	
	/// <summary>
	/// Frees the right line when d2 is one column right of d1, the top line when d2 is one row
	/// above; any other pair changes nothing.
	/// </summary>
	public void ClearRightOrTopPath(Board.Data d1, Board.Data d2)
	{
		if (d1.mX + 1 == d2.mX && d1.mY == d2.mY)
			d1.mRightLineFree = true;
		else if (d1.mX == d2.mX && d1.mY + 1 == d2.mY)
			d1.mTopLineFree = true;
	}
	
	public void FindAMove()
	{
		OnMoveStart();
		
		DoFindMove();
		
		OnMoveEnd();
	}
	
	protected virtual void DoFindMove()
	{
		mComputerScore = mPlayer.GetPlayerScore(ComputerPlayer);
		mHumanScore = mPlayer.GetPlayerScore(HumanPlayer);
		mMaxScore = mPlayer.GetMaxScore();
		
		if (!mPlayer.HasCompleted())
		{
			MoveData data = GetBestMove(ComputerPlayer);
			
			lock (mMoveLock)
			{
				mMoveAvailable = true;
				mMoveData = data;
			}
		}
	}
	
	protected virtual void OnMoveEnd()
	{
	}
	
	protected virtual void OnMoveStart()
	{
	}

	protected virtual MoveData GetBestMove(Player.Turn turn)
	{
		MoveData moveData = new MoveData();
		moveData.hasResult = false;

		List<Board.Move> list = new List<Board.Move>();

		mBoard.GetAllMoves(list);

		if (list.Count < 1)
			return moveData;
		
		int[] numbers = new int[list.Count];
		GetRandomSequence(numbers);

		moveData.hasResult = true;
		
		Board.Move lastMove = list[0];
		
		// Starting at int.MinValue lets the first move tried always replace list[0]; with strict
		// greater-than, ties keep the earlier move in the shuffled order.
		int bestScore = int.MinValue;
		
		for (int index = 0; index < numbers.Length; index++)
		{
			Board.Move m = list[numbers[index]];

			AIBoard.ScorePair score = mBoard.SetRightOrTopPath(m.mFrom, m.mTo);

			int currentScore = score.mScore1 + score.mScore2;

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
				IncScore(turn, squareFormedCount);

				if (IsFinished())
				{
					Player.Turn winningPlayer = WinningPlayer();
					
					// Finishing the game overrides the line score; a tie keeps it.
					if (winningPlayer == turn)
						currentScore = AIBoard.ScoreWon;
					else if (winningPlayer != Player.Turn.None)
						currentScore = AIBoard.ScoreLost;
				}
			}

			// Called while the line is still drawn, so the hook sees the board as this move leaves
			// it.
			currentScore += MoveMadeCallback(score, bestScore);
			
			if (currentScore > bestScore)
			{
				lastMove = m;
				bestScore = currentScore;
			}
			
			if (squareFormedCount > 0)
			{
				IncScore(turn, -squareFormedCount);
			}

			// Clear the move...
			mBoard.ClearRightOrTopPath(m.mFrom, m.mTo);
		}

		moveData.move = lastMove;
		moveData.score = bestScore;

		return moveData;
	}

	// Extended by the sub classes
	public virtual int MoveMadeCallback(AIBoard.ScorePair score, int currentBestScore)
	{
		return 0;
	}
}
