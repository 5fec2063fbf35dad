using UnityEngine;
		
public class SplashScreenHandler : MonoBehaviour {
  public string sceneToLoad = "menu";
	// Use this for initialization
	void Start ()
  {
	  
	}
	
	// Update is called once per frame
	void Update ()
  {
    //Can add a timer or a listener depending on what needs to be done in the spash screen
    Application.LoadLevel(sceneToLoad);
	}
}
