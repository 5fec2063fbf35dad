/*
 * Runs scale animations, one per object. AddScaleAnimation registers a start and target scale.
 * Update then interpolates localScale over duration seconds, snaps to the target when time runs
 * out and drops finished entries.
 */
using System.Collections.Generic;
using UnityEngine;
public class SimpleAnimator : MonoBehaviour
{
  public enum Type
  {
    Scale
  };

  private class Data
  {
    public Type mType;
    public GameObject mObject;
    public Vector3 mFrom;
    public Vector3 mTo;
    public float mStartTime;
  };
  public float duration = 0.3f;
  private List<Data> mList = new List<Data>();
  /// <summary>
  /// Finished entries are collected here because removing them from mList inside its foreach would
  /// throw an InvalidOperationException.
  /// </summary>
  private List<Data> mRemoveList = new List<Data>();
	// Use this for initialization
	void Start ()
  {
		
	}
	
	// Update is called once per frame
	void Update ()
  {
	  if(mList.Count>0)
    {
      foreach(Data d in mList)
      {
        // Fraction of the elapsed time: with duration 0.3 and 0.15 s elapsed, percent is 0.5,
        // halfway between the two scales.
        float percent = (Time.time - d.mStartTime)/duration;
        if (percent > 1.0f)
        {
          mRemoveList.Add(d);
          // Snaps to the exact target, since the last frame usually overshoots 1.0.
          d.mObject.transform.localScale = d.mTo;
        }
        else
        {
          d.mObject.transform.localScale = Vector3.Lerp(d.mFrom,d.mTo,percent);
        }
      }
      foreach(Data d in mRemoveList)
      {
        mList.Remove(d);
      }
      mRemoveList.Clear();
    }
	}

  public void AddScaleAnimation(GameObject o, Vector3 f, Vector3 t)
  {
    // Replaces any running animation on the same object; the new one starts from the given scale,
    // not the current one.
    if(mList.Exists(x => x.mObject == o))
    {
      Data d = mList.Find(x => x.mObject == o);
      mList.Remove(d);
    }
    Data d1 = new Data();
    d1.mObject = o;
    d1.mStartTime = Time.time;
    d1.mType = Type.Scale;
    d1.mFrom = f;
    d1.mTo = t;
    mList.Add(d1);
  }
}
