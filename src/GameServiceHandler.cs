/*
 * Runs the online-services panel on Android and hides itself elsewhere. On its first Update it
 * hooks a listener into the GameService singleton, then keeps the four buttons in step with the
 * sign-in state. Each time that state is shown as signed in, pending statistics are uploaded.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameServiceHandler : MonoBehaviour
{
	public Button			signInButton;
	public Button			signOutButton;
	public Button			leaderboardButton;
	public Button			achievementsButton;

	public GameObject	spinner;

	private GameService		mGameService;
	private GamePreference	mGamePreference;

	class GameServiceListener : GameService.Listener
	{
		private GameServiceHandler mOwner;

		public GameServiceListener(GameServiceHandler h)
		{
			mOwner	= h;
		}

		public override void OnSignedIn(bool success) {
			mOwner.SetUI(success);
			mOwner.spinner.SetActive (false);
		}
	}

	// Use this for initialization
	void Start ()
	{
		spinner.SetActive (false);
		// Off Android the whole panel is deactivated, which also stops its Update, so this handler
		// never creates GameService there.
		if (Application.platform == RuntimePlatform.Android) {
			signInButton.interactable = true;
			leaderboardButton.interactable = false;
			mGamePreference			= GamePreference.GetInstance ();
		}
		else
		{
			gameObject.SetActive(false);		
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs once per handler because the field stays set afterwards; the first GetInstance call
		// activates the platform.
		if (mGameService == null) {
			mGameService = GameService.GetInstance ();
			mGameService.SetListener (new GameServiceListener (this));
			SetUI (mGameService.IsSignedIn ());
		}
	}
	
	/// <summary>
	/// Detaches the listener so a later sign-in callback does not reach this destroyed handler.
	/// </summary>
	void OnDestroy()
	{
		if (mGameService != null) {
			mGameService.SetListener (null);
		}
	}

	private void UploadStat()
	{
		mGameService.UploadStat();
	}

	public void SetUI(bool signedIn)
	{
		if (signedIn == true) {
			signInButton.interactable			= false;
			signOutButton.interactable		= true;
			leaderboardButton.interactable		= true;
			achievementsButton.interactable		= true;
			UploadStat();
		} else {
			signInButton.interactable			= true;
			signOutButton.interactable		= false;
			achievementsButton.interactable	= false;
			leaderboardButton.interactable		= false;
		}
	}
	
	public void OnSignInClicked() {
		// The spinner is hidden again by the listener when the sign-in callback arrives, which is
		// at once when the platform is already signed in.
		spinner.SetActive (true);
		mGameService.SignIn();
	}
	
	public void OnSignOutClicked() {
		mGameService.SignOut ();
		SetUI (mGameService.IsSignedIn());
	}
		
	public void OnAchievementsClicked() {
		mGameService.ShowAchievements();
	}
	
	public void OnLeaderboardClicked() {
		mGameService.ShowLeaderboard();
	}
}
