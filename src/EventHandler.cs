/*
 * Drives the main menu: Start copies the stored preferences into the slider and the highlight
 * images. Each choice handler writes the new value back to the GamePreference singleton and moves
 * the highlight so it follows the stored choice. The remaining handlers switch to the play or
 * statistics scene, or start a share action that depends on the platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventHandler : MonoBehaviour
{
	public Slider zerosCountSlider;

	public Image singlePlayerSelection;
	public Image twoPlayerSelection;

	public Image lowDifficultySelection;
	public Image mediumDifficultySelection;
	public Image highDifficultySelection;

	/// <summary>
	/// Shared singleton, so a choice made here is seen at once by GameMoveCreator when it builds
	/// the next game's moves.
	/// </summary>
	private GamePreference	mPreference;

	// Use this for initialization
	void Start ()
	{
		mPreference = GamePreference.GetInstance ();
		zerosCountSlider.value = mPreference.GetZerosCount ();
		
		// Only the image for the unselected mode is turned off; the selected one keeps whatever
		// enabled state the scene gave it.
		if (mPreference.GetPlayingMode () == GamePreference.PlayingMode.SinglePlayer) {
			twoPlayerSelection.enabled = false;	
		} else {
			singlePlayerSelection.enabled = false;
		}

		// All three are cleared first so the switch turns on exactly one; a stored value outside
		// the three levels leaves none shown.
		lowDifficultySelection.enabled = false;
		mediumDifficultySelection.enabled = false;
		highDifficultySelection.enabled = false;
		switch (mPreference.GetDifficultyLevel ()) {
		case GamePreference.DifficultyLevel.Low:
			lowDifficultySelection.enabled = true;
			break;
		case GamePreference.DifficultyLevel.Medium:
			mediumDifficultySelection.enabled = true;
			break;
		case GamePreference.DifficultyLevel.High:
			highDifficultySelection.enabled = true;
			break;
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void OnPlay()
	{
		// Loads the scene by name, so a scene called "play" must be included in the build.
		Application.LoadLevel ("play");
	}

	public void OnPlayingModeSingle()
	{
		mPreference.SetPlayingMode (GamePreference.PlayingMode.SinglePlayer);
		singlePlayerSelection.enabled = true;
		twoPlayerSelection.enabled = false;
	}

	public void OnPlayingModeTwo()
	{
		mPreference.SetPlayingMode (GamePreference.PlayingMode.TwoPlayer);
		singlePlayerSelection.enabled = false;
		twoPlayerSelection.enabled = true;
	}

	public void OnDifficultyLow()
	{
		lowDifficultySelection.enabled = true;
		mediumDifficultySelection.enabled = false;
		highDifficultySelection.enabled = false;
		mPreference.SetDifficultyLevel (GamePreference.DifficultyLevel.Low);
	}

	public void OnDifficultyMedium()
	{
		lowDifficultySelection.enabled = false;
		mediumDifficultySelection.enabled = true;
		highDifficultySelection.enabled = false;
		mPreference.SetDifficultyLevel (GamePreference.DifficultyLevel.Medium);
	}

	public void OnDifficultyHigh()
	{
		lowDifficultySelection.enabled = false;
		mediumDifficultySelection.enabled = false;
		highDifficultySelection.enabled = true;
		mPreference.SetDifficultyLevel (GamePreference.DifficultyLevel.High);
	}

	public void OnZerosCountChanged()
	{
		// The slider value is a float and the cast truncates, so 4.9 is stored as 4.
		mPreference.SetZerosCount ((int)zerosCountSlider.value);
	}

	public void OnStatisticsPressed()
	{
		Application.LoadLevel ("statistics");
	}

	public void OnSharePressed()
	{
		Common.Log ("Trying to share...");
		// On Android, a plain-text ACTION_SEND intent carrying subject, text, HTML text and CC
		// extras is wrapped in a chooser and started from Unity's current activity. Any other
		// platform opens a web page instead.
		if (Application.platform == RuntimePlatform.Android) {
			Common.Log ("Sharing started...");
			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent", intentClass.GetStatic<string> ("ACTION_SEND"));
			
			// setType and putExtra return the Intent itself, so each call is typed as returning an
			// AndroidJavaObject; the returned value is not used.
			intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), "The Zero Game");
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), "Please try the zero game, its good! https://play.google.com/store/apps/details?id=com.chikkusoftwares.thezerogame");
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_HTML_TEXT"), "<B>Please try the all men morris board game, its good!</B> <P>https://play.google.com/store/apps/details?id=com.chikkusoftwares.thezerogame</P>");
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_CC"), "chikkusoftwares@gmail.com");
			
			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
			
			// Invoke startActivity to prompt the native Android chooser UI:
			currentActivity.Call ("startActivity", intentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, "Sharing The Zero Game"));
			Common.Log ("Sharing ended...");
		} else {
			Application.OpenURL ("https://www.facebook.com/valbetor");
		}
	}
}
