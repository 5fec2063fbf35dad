// Stand-in for the Unity engine, which can't be had here and is not rebuilt: scene objects and
// components with only the members that the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string mName;

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		/// <summary>
		/// Clones a GameObject with its components and children, named "name(Clone)" and active as
		/// the original was.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = (GameObject)(Object)original;
			GameObject copy = source.CloneTree(null);
			copy.name = source.name + "(Clone)";
			if (copy.activeInHierarchy)
			{
				Engine.CallEnable(copy);
			}
			return (T)(Object)copy;
		}

		/// <summary>
		/// OnDestroy runs on the object's behaviours, and it and its children leave the scene.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject o = obj as GameObject;
			if (o != null)
			{
				o.DestroyNow();
			}
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		private readonly Transform mTransform;
		private readonly List<Component> mComponents = new List<Component>();
		private bool mActiveSelf = true;
		private bool mDestroyed;

		public GameObject(string name)
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			Engine.Register(this);
		}

		public Transform transform
		{
			get { return mTransform; }
		}

		public bool activeSelf
		{
			get { return mActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = mTransform.parent;
				return mActiveSelf && !mDestroyed && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		internal List<Component> Components
		{
			get { return mComponents; }
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			mActiveSelf = value;
			if (!wasActive && activeInHierarchy)
			{
				Engine.CallEnable(this);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.mGameObject = this;
			mComponents.Add(c);
			if (c is MonoBehaviour && activeInHierarchy)
			{
				Engine.Call((MonoBehaviour)(Component)c, "OnEnable");
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in mComponents)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Looks at this object first, then depth first at its active children.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(found, true);
			return found.ToArray();
		}

		/// <summary>
		/// This object's components of that type, then its children's, depth first; inactive
		/// children are passed over when activeOnly is set.
		/// </summary>
		private void Collect<T>(List<T> found, bool activeOnly)
		{
			foreach (Component c in mComponents)
			{
				if (c is T)
				{
					found.Add((T)(object)c);
				}
			}
			foreach (Transform child in mTransform.Children)
			{
				if (child.gameObject.activeSelf || !activeOnly)
				{
					child.gameObject.Collect(found, activeOnly);
				}
			}
		}

		internal GameObject CloneTree(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.mActiveSelf = mActiveSelf;
			copy.mTransform.localPosition = mTransform.localPosition;
			copy.mTransform.localScale = mTransform.localScale;
			copy.mTransform.localRotation = mTransform.localRotation;
			foreach (Component c in mComponents)
			{
				if (c != mTransform)
				{
					copy.mComponents.Add(c.CloneFor(copy));
				}
			}
			if (parent != null)
			{
				copy.mTransform.SetParent(parent, false);
			}
			foreach (Transform child in mTransform.Children.ToArray())
			{
				child.gameObject.CloneTree(copy.mTransform);
			}
			return copy;
		}

		internal void DestroyNow()
		{
			if (mDestroyed)
			{
				return;
			}
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			Collect(behaviours, false);
			foreach (MonoBehaviour b in behaviours)
			{
				Engine.Call(b, "OnDestroy");
			}
			MarkDestroyed();
			mTransform.SetParent(null, false);
		}

		private void MarkDestroyed()
		{
			mDestroyed = true;
			Engine.Unregister(this);
			foreach (Transform child in mTransform.Children)
			{
				child.gameObject.MarkDestroyed();
			}
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject
		{
			get { return mGameObject; }
		}

		public Transform transform
		{
			get { return mGameObject.transform; }
		}

		public string tag
		{
			get { return mGameObject.tag; }
		}

		public override string name
		{
			get { return mGameObject.name; }
			set { mGameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return mGameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return mGameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return mGameObject.GetComponentsInChildren<T>();
		}

		/// <summary>
		/// The clone's fields are copied from this one, and its gameObject is its own.
		/// </summary>
		internal virtual Component CloneFor(GameObject o)
		{
			Component c = (Component)MemberwiseClone();
			c.mGameObject = o;
			return c;
		}
	}

	public class Behaviour : Component
	{
		private bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				bool wasEnabled = mEnabled;
				mEnabled = value;
				if (!wasEnabled && value && this is MonoBehaviour && gameObject.activeInHierarchy)
				{
					Engine.Call((MonoBehaviour)this, "OnEnable");
				}
			}
		}
	}

	/// <summary>
	/// Its Start, Update, OnEnable and OnDestroy, private ones too, are called by the player loop in
	/// Engine.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool mStarted;

		internal override Component CloneFor(GameObject o)
		{
			MonoBehaviour b = (MonoBehaviour)base.CloneFor(o);
			b.mStarted = false;
			return b;
		}
	}

	/// <summary>
	/// Positions and scales pass through the parent chain; rotation is kept but not applied to
	/// points.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation;

		private Transform mParent;
		private readonly List<Transform> mChildren = new List<Transform>();

		internal List<Transform> Children
		{
			get { return mChildren; }
		}

		public Transform parent
		{
			get { return mParent; }
			set { SetParent(value, true); }
		}

		public Vector3 lossyScale
		{
			get { return mParent == null ? localScale : Scale(mParent.lossyScale, localScale); }
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 position = TransformPoint(Vector3.zero);
			Vector3 scale = lossyScale;
			if (mParent != null)
			{
				mParent.mChildren.Remove(this);
			}
			mParent = p;
			if (p != null)
			{
				p.mChildren.Add(this);
			}
			if (worldPositionStays)
			{
				localPosition = p == null ? position : p.InverseTransformPoint(position);
				localScale = p == null ? scale : Divide(scale, p.lossyScale);
			}
		}

		public Vector3 TransformPoint(Vector3 v)
		{
			Vector3 p = localPosition + Scale(localScale, v);
			return mParent == null ? p : mParent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 v)
		{
			Vector3 p = mParent == null ? v : mParent.InverseTransformPoint(v);
			return Divide(p - localPosition, localScale);
		}

		public void Rotate(Vector3 eulers)
		{
			localRotation.eulerAngles = localRotation.eulerAngles + eulers;
		}

		private static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		private static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
		}
	}
}
