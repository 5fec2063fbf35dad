/*
 * Game-over dialog that starts hidden. WonByPlayer opens it and shows the winner's sprite and
 * colour, or hides the winner badge and shows a draw message. PlayAgain reloads the current level
 * and GoBack loads build index 1; both show an interstitial first.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinnerDialog : MonoBehaviour {
  public GameObject winnerObject;
  public Text message;
  public GameResources gameResource;
  public Image winnerImage;
  public Ads adsScript;
  private bool mShowDialog;
  private float mStartTime;
  public float launchDelay = 0.2f;
  // Use this for initialization
  void Start () {
    // Replaces any inspector-assigned winnerImage with the first Image under winnerObject.
    winnerImage = winnerObject.GetComponentInChildren<Image>();
    gameObject.SetActive(false);
  }

  // Update is called once per frame
  void Update () {

  }

  public void PlayAgain()
  {
    adsScript.ShowInterstitial();
    // Reloading the current level restarts the match.
    Application.LoadLevel(Application.loadedLevel);
  }

  public void GoBack()
  {
    adsScript.ShowInterstitial();
    Application.LoadLevel(1);
  }

  public void WonByPlayer(Player.Turn p)
  {
    gameObject.SetActive(true);
    message.text = "Won By";
    if (p == Player.Turn.Player1)
    {
      winnerImage.sprite = gameResource.GetPlayer1Sprite();
      winnerImage.color = gameResource.GetPlayer1Color();
    }
    else if (p == Player.Turn.Player2)
    {
      winnerImage.sprite = gameResource.GetPlayer2Sprite();
      winnerImage.color = gameResource.GetPlayer2Color();
    }
    else
    {
      // Reached for Turn.None, which Player.GetWinner returns for a draw.
      winnerObject.SetActive(false);
      message.text = "Its a Draw!";
    }
  }
}
