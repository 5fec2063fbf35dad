/*
 * Toggles zoom on this object when two releases over a zoomTarget- or "Zero"-tagged collider come
 * within doubleClickDelay, zooming in around the pointer and then back out to the original scale,
 * each change animated linearly over animDuration.
 */
using UnityEngine;

public class DoubleTapZoomer : MonoBehaviour
{
	public float doubleClickDelay = 0.3f;
	public float animDuration = 0.3f;
	public string zoomTarget = "Board";
	
	private bool mOneClick = false;
	private float mOneClickTime = -1.0f;

	private bool mZoomIn = true;

	private Vector3 mOriginalScale = new Vector3(1, 1, 1);
	private Vector3 mTargetScale;
	private float mScale;
	
	private float mAnimationTime = -1.0f;
	private Vector3 mAnimScaleStart;
	private Vector3 mAnimTranslationStart;

	private Vector3 mAnimScaleEnd;
	private Vector3 mAnimTranslationEnd;

	void Start()
	{
		// Cast to float before dividing; the target scale is 1 + mScale on each axis.
		mScale = (float)GamePreference.GetInstance().GetZerosCount() / GamePreference.MaxZerosPerRow;

		mTargetScale = new Vector3(1 + mScale, 1 + mScale, 1 + mScale);
	}
	
	void Update()
	{
		bool valid = false;
		
		if (Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            
			RaycastHit hit;
            
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.collider.tag == zoomTarget || hit.collider.tag == "Zero")
				{
					valid = true;
				}
			}
		}
		
		if (valid)
		{
			if (!mOneClick)
			{
				mOneClick = true;
				mOneClickTime = Time.time;
			}else
			{
				mOneClick = false;
				
				OnDoubleClick();
			}
		}
		
		if (mOneClick)
		{
			// A single click expires after the delay, so a later click starts a new pair.
			if (Time.time - mOneClickTime > doubleClickDelay)
			{
				mOneClick = false;
			}
		}
		
		// -1 marks no animation running; the -0.1 threshold tests for it.
		if (mAnimationTime > -0.1f)
		{
			float t = (Time.time - mAnimationTime) / animDuration;
			
			if (t < 1)
			{
				Vector3 sc = Vector3.Lerp(mAnimScaleStart, mAnimScaleEnd, t);
				Vector3 tr = Vector3.Lerp(mAnimTranslationStart, mAnimTranslationEnd, t);
				
				transform.localScale = sc;
				transform.localPosition = tr;
			}else
			{
				mAnimationTime = -1.0f;
				transform.localScale = mAnimScaleEnd;
				transform.localPosition = mAnimTranslationEnd;
			}
		}
	}
	
	void OnDoubleClick()
	{
		if (mZoomIn)
		{
			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			pos.z = 0;

			mAnimScaleStart = transform.localScale;
			mAnimScaleEnd = mTargetScale;
			
			mAnimTranslationStart = transform.localPosition;
			// Keeps the tapped point near the pointer when parent space matches world space: at x
			// = 2 with mScale 0.5, scale 1.5 moves it to 3 and the offset of -1 brings it back to
			// 2.
			mAnimTranslationEnd = -pos * (mScale);
		}else
		{
			mAnimScaleStart = transform.localScale;
			mAnimScaleEnd = mOriginalScale;

			mAnimTranslationStart = transform.localPosition;
			mAnimTranslationEnd = Vector3.zero;			
		}
		
		mAnimationTime = Time.time;
		
		mZoomIn = !mZoomIn;
	}
}
