// Stand-in for the Unity engine's UI, which can't be had here and is not rebuilt: the host fires
// clicks and slider changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		private UnityAction mCalls;

		public void AddListener(UnityAction call)
		{
			mCalls += call;
		}

		public void Invoke()
		{
			if (mCalls != null)
			{
				mCalls();
			}
		}
	}

	public class UnityEvent<T0>
	{
		private UnityAction<T0> mCalls;

		public void AddListener(UnityAction<T0> call)
		{
			mCalls += call;
		}

		public void Invoke(T0 arg0)
		{
			if (mCalls != null)
			{
				mCalls(arg0);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}

	public class Slider : Behaviour
	{
		public float minValue;
		public float maxValue = 1;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		private float mValue;

		/// <summary>
		/// Clamped to minValue..maxValue.
		/// </summary>
		public float value
		{
			get { return mValue; }
			set { mValue = Math.Clamp(value, minValue, maxValue); }
		}
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
