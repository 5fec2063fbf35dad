/*
 * Deactivates or destroys its GameObject once it has been enabled for more than duration seconds,
 * depending on onlyDisable.
 */
using UnityEngine;

public class SelfDestructor : MonoBehaviour {
  public float duration = 1.0f;
  public bool onlyDisable = true;
	private float mStartTime;
	// Use this for initialization
	private void OnStart () {
		mStartTime = Time.time;
	}

  private void OnEnable()
  {
    // Resets the timer on each enable, so a disabled-then-reactivated object gets the full
    // duration again.
    mStartTime = Time.time;
  }

  // Update is called once per frame
  private void Update () {
		if((Time.time - mStartTime) > duration)
    {
      if(onlyDisable)
      {
        gameObject.SetActive(false);
      }
      else
      {
        Destroy(gameObject);
      }
    }
	}
}
