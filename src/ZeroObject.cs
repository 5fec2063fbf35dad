/*
 * StartAnimation spawns one copy of the particle prefab as a child, sizes its particles from the
 * object's scale, and Update destroys it after duration seconds.
 */
using UnityEngine;

public class ZeroObject : MonoBehaviour
{
  public GameObject particleSystem;
  private GameObject mInstance;
  private float mStartTime;
  public float duration = 1;

  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {
    if(mInstance!= null)
    {
      if ((Time.time - mStartTime) > duration)
      {
        Destroy(mInstance);
        mInstance = null;
      }
    }
  }

  public void StartAnimation()
  {
    // Calls are ignored while an instance is still alive.
    if (mInstance == null)
    {
      mInstance = Instantiate(particleSystem);
      // Passing false keeps the prefab's local position, rotation and scale relative to this
      // object.
      mInstance.transform.SetParent(transform, false);
      mInstance.SetActive(true);
      ParticleSystem[] ps = mInstance.GetComponentsInChildren<ParticleSystem>();
      foreach (ParticleSystem p in ps)
      {
        // Uses the scale vector's length: a scale of (1,1,1) gives a start size of about 1.732.
        p.startSize = transform.localScale.magnitude;
      }
      mStartTime = Time.time;
    }
  }
}
