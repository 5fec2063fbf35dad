/*
 * Keeps the game screen's player badges, turn indicator, scores and end-of-game effects in step
 * with a Player. Update does lazy wiring: it sets the player sprites once, then waits until
 * boardCreator reports it is initialized before caching the board and Player. At that point it
 * subscribes OnTurnUpdate and OnScoreUpdate. When OnScoreUpdate sees a completed game, it covers
 * the board, records the result and fires the fireworks. It also arms a timer, and Update then
 * opens the winner dialog launchDelay seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUpdater : MonoBehaviour {
  public BoardCreator boardCreator;
  public GameResources gameResource;
  public Image turnImage;
  public WinnerDialog winnerDialog;
  public GameObject scorePlayer1;
  public GameObject scorePlayer2;
  public GameObject fireWorksPlayer1;
  public GameObject fireWorksPlayer2;
  public GameObject transparentCover;
  public Image player1Image;
  public Image player2Image;

  private Player mPlayer;
  private Board mBoard;
  private bool mInitialized;
  /// <summary>
  /// Set by OnScoreUpdate on completion and consumed by Update, so the dialog opens once and not
  /// inside the score callback.
  /// </summary>
  private bool mShowFinishedDialog;
  private float mStartTime;

  /// <summary>
  /// Seconds between completion and the dialog: completion at time 10.0 with 0.2 opens it on the
  /// first frame after 10.2.
  /// </summary>
  public float launchDelay = 0.2f;

	// Use this for initialization
	void Start ()
  {
    mInitialized = false;
    mShowFinishedDialog = false;
  }
	
	// Update is called once per frame
	void Update ()
  {
	  if (!mInitialized)
    {
      mInitialized = true;
      player1Image.sprite = gameResource.GetPlayer1Sprite();
      player1Image.color = gameResource.GetPlayer1Color();
      player2Image.sprite = gameResource.GetPlayer2Sprite();
      player2Image.color = gameResource.GetPlayer2Color();
    }
    if (mBoard == null && boardCreator.IsInitialized())
    {
      mBoard = boardCreator.GetBoard();
    }
    // The null check makes the listeners register only once; without it a delegate would be added
    // every frame.
    if (mPlayer == null && boardCreator.IsInitialized())
    {
      mPlayer = boardCreator.GetPlayer();
      mPlayer.AddTurnUpdateListener(OnTurnUpdate);
      // Each handler is called right away because the listeners only fire on later changes, so the
      // display must be synced now.
      OnTurnUpdate();
      mPlayer.AddScoreUpdateListener(OnScoreUpdate);
      OnScoreUpdate();
    }
    if (mShowFinishedDialog)
    {
      if(Time.time - mStartTime > launchDelay)
      {
        winnerDialog.WonByPlayer(mPlayer.GetWinner());
        // Cleared so the dialog is opened only once.
        mShowFinishedDialog = false;
      }
    }
  }

  public void OnScoreUpdate()
  {
    scorePlayer1.GetComponentInChildren<Text>().text = "" + mPlayer.GetPlayer1Score();
    scorePlayer2.GetComponentInChildren<Text>().text = "" + mPlayer.GetPlayer2Score();
    if (mPlayer.HasCompleted())
    {
      transparentCover.SetActive(true);
      mShowFinishedDialog = true;
      mStartTime = Time.time;
      GamePreference.GetInstance().OnGameFinished(mPlayer);
      GameObject fireWorks = null;
      // A draw leaves fireWorks null, so both players' fireworks are shown below.
      if(mPlayer.GetWinner() == Player.Turn.Player1)
      {
        fireWorks = fireWorksPlayer1;
      }
      else if(mPlayer.GetWinner() == Player.Turn.Player2)
      {
        fireWorks = fireWorksPlayer2;
      }
      if (fireWorks != null)
      {
        fireWorks.SetActive(true);
      }
      else
      {
        fireWorksPlayer1.SetActive(true);
        fireWorksPlayer2.SetActive(true);
      }
    }
  }

  public void OnTurnUpdate()
  {
    // Any turn other than Player1, including None, shows the Player2 sprite.
    if (mPlayer.GetTurn() == Player.Turn.Player1)
    {
      turnImage.sprite = gameResource.GetPlayer1Sprite();
      turnImage.color = gameResource.GetPlayer1Color();
    }
    else
    {
      turnImage.sprite = gameResource.GetPlayer2Sprite();
      turnImage.color = gameResource.GetPlayer2Color();
    }
  }
}
