/*
 * Holds the match state: whose turn it is, each side's score, the total that ends the game and a
 * GameMove per side. Score increments and turn switches notify multicast listeners. SwitchTurn
 * then starts the new side's move, so SetGameMove must be called before the first switch. The game
 * is complete when the two scores add up exactly to the maximum, and a winner is only decided
 * then.
 */
using UnityEngine;

public class Player
{
  public enum Turn
  {
    Player1, Player2, None
  };

  public delegate void TurnUpdated();

  public delegate void ScoreUpdated();

  private Turn mTurn;
  private int mScorePlayer1;
  private int mScorePlayer2;
  private TurnUpdated mTurnUpdateListener;
  private ScoreUpdated mScoreUpdateListener;
  /// <summary>
  /// Defaults to 0, so HasCompleted is true at 0–0 until SetMaxScore is called.
  /// </summary>
  private int mMaxScore;

  private GameMove mMovePlayer1;
  private GameMove mMovePlayer2;

  public Player(Turn t)
  {
    mTurn = t;
  }

  public void SetGameMove(GameMove p1, GameMove p2)
  {
    mMovePlayer1 = p1;
    mMovePlayer2 = p2;
  }

  public void OnTerminate()
  {
    if(mMovePlayer1!=null)
    {
      mMovePlayer1.OnTerminate();
    }
    if (mMovePlayer2 != null)
    {
      mMovePlayer2.OnTerminate();
    }
  }

  public void SetMaxScore(int s)
  {
    mMaxScore = s;
  }

  public int GetMaxScore()
  {
    return mMaxScore;
  }

  public bool HasCompleted()
  {
    // Exact equality: with a maximum of 10, scores of 6 and 4 complete the game.
    return (mScorePlayer1 + mScorePlayer2) == mMaxScore;
  }

  public Turn GetWinner()
  {
    if(!HasCompleted())
    {
      return Turn.None;
    }
    if(mScorePlayer1 > mScorePlayer2)
    {
      return Turn.Player1;
    }
    else if (mScorePlayer1 < mScorePlayer2)
    {
      return Turn.Player2;
    }
    // Equal scores at completion, such as 5–5 with a maximum of 10, return None for a draw.
    return Turn.None;
  }

  public void AddTurnUpdateListener(TurnUpdated t)
  {
    // Delegates combine with +=, so registering the same handler twice calls it twice.
    mTurnUpdateListener += t;
  }

  public void AddScoreUpdateListener(ScoreUpdated t)
  {
    mScoreUpdateListener += t;
  }
  //Player 1
  public void IncPlayer1Score()
  {
    mScorePlayer1 += 1;
    if(mScoreUpdateListener!=null)
    {
      mScoreUpdateListener();
    }
  }

  public int GetPlayer1Score()
  {
    return mScorePlayer1;
  }

  //Player 2
  public void IncPlayer2Score()
  {
    mScorePlayer2 += 1;
    if (mScoreUpdateListener != null)
    {
      mScoreUpdateListener();
    }
  }

  public int GetPlayer2Score()
  {
    return mScorePlayer2;
  }

  public int GetPlayerScore(Turn player)
  {
    if(player == Turn.Player1)
    {
      return GetPlayer1Score();
    }
    // Any value other than Player1, including None, reads the Player2 score.
    return GetPlayer2Score();
  }

  public void SetTurn(Turn t)
  {
    mTurn = t;
  }

  public Turn GetTurn()
  {
    return mTurn;
  }

  public GameMove GetMove()
  {
    if(mTurn == Turn.Player1)
    {
      return mMovePlayer1;
    }
    return mMovePlayer2;
  }

  public void SwitchTurn()
  {
    // Switching from None also lands on Player1.
    if(mTurn == Turn.Player1)
    {
      mTurn = Turn.Player2;
    }
    else
    {
      mTurn = Turn.Player1;
    }
    if(mTurnUpdateListener!=null)
    {
      mTurnUpdateListener();
    }
    // The move is looked up after the switch, so the new side's move starts; a null move here
    // throws.
    GetMove().OnStart();
  }
}
