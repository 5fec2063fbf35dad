/*
 * Handles the Escape key: with a confirmation dialog it shows the dialog and optional dim layer
 * and leaves OnYes or OnNo to the dialog; without one it acts at once.
 */
using UnityEngine;

public class BackPressHandler : MonoBehaviour {

	public GameObject confirmationDialog;
	public GameObject dimBackground;
	public int sceneToLoad = 1;

	// Use this for initialization
	void Start () {
		OnNo ();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)) {
			if(confirmationDialog == null) {
				OnYes();
			}
			else {
				confirmationDialog.SetActive (true);
				if(dimBackground != null) {
					dimBackground.SetActive(true);
				}
			}
		}
	}

	public void OnYes () {
		// A negative sceneToLoad quits; otherwise it is a scene index.
		if (sceneToLoad < 0) {
			Application.Quit ();
		} else {
			Application.LoadLevel(sceneToLoad);
		}
	}

	public void OnNo () {
		if (confirmationDialog != null) {
			confirmationDialog.SetActive (false);
		}
		if (dimBackground != null) {
			dimBackground.SetActive (false);
		}
	}
}
