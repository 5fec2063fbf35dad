/*
 * Clones targetObject maxObjects times as children at Start, then reuses them as a ring. Every
 * delay seconds, the next clone is activated and rotated about z by a growing angle.
 */
using UnityEngine;

public class Spinner : MonoBehaviour {
  public int maxObjects = 30;
  public GameObject targetObject;
  public float delay = 0.01f;
  public float angleDelta = 1;
  private GameObject[] mObjects;
  private int mObjectIndex = 0;
  private float mStartTime;
  private float mAngle;

	// Use this for initialization
	void Start () {
    mObjects = new GameObject[maxObjects];
    for (int i = 0; i < maxObjects; ++i)
    {
      mObjects[i] = GameObject.Instantiate(targetObject);
      mObjects[i].transform.SetParent(transform);
    }
    mStartTime = Time.time;
  }
	
	// Update is called once per frame
	void Update () {
		// At most one clone is updated per frame, however much time has passed.
		if(Time.time - mStartTime > delay)
    {
      mObjects[mObjectIndex].SetActive(true);
      mObjects[mObjectIndex].transform.localRotation = new Quaternion();
      mObjects[mObjectIndex].transform.Rotate(new Vector3(0.0f, 0.0f, mAngle));
      mAngle += angleDelta;
      // Wraps the ring: with 30 objects, index 29 goes back to 0 and reuses the oldest clone.
      mObjectIndex = (mObjectIndex + 1) % maxObjects;
      mStartTime = Time.time;
      // After angle 360 is used, it becomes 361 and resets to 0.
      if(mAngle > 360)
      {
        mAngle = 0;
      }
    }
	}
}
