// Stand-in for the Unity engine's player loop, which can't be had here and is not rebuilt: the
// host that takes the engine's part builds each scene, feeds input and calls RunFrame.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// The build's scene list, by index.
		/// </summary>
		public static string[] Levels = new string[0];

		/// <summary>
		/// The host's builder, run with the scene's name whenever a level loads.
		/// </summary>
		public static Action<string> BuildLevel;

		/// <summary>
		/// Set by Application.Quit: the host stops.
		/// </summary>
		public static bool HasQuit;

		private static readonly List<GameObject> mObjects = new List<GameObject>();
		private static readonly Queue<Action> mMainThread = new Queue<Action>();
		private static readonly List<Action> mDue = new List<Action>();
		private static readonly Dictionary<string, MethodInfo> mMethods = new Dictionary<string, MethodInfo>();
		private static Stopwatch mClock = Stopwatch.StartNew();

		/// <summary>
		/// Every object of the scene loaded now, in the order they were made.
		/// </summary>
		public static IReadOnlyList<GameObject> SceneObjects
		{
			get { return mObjects.ToArray(); }
		}

		internal static void Register(GameObject o)
		{
			mObjects.Add(o);
		}

		internal static void Unregister(GameObject o)
		{
			mObjects.Remove(o);
		}

		/// <summary>
		/// Queues a callback, from any thread, for the start of the frame after the one running
		/// now; between frames, the next frame counts as the one running.
		/// </summary>
		public static void Post(Action callback)
		{
			lock (mMainThread)
			{
				mMainThread.Enqueue(callback);
			}
		}

		public static void MouseDown(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.mMouseDown = true;
		}

		public static void MouseMove(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
		}

		public static void MouseUp(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.mMouseUp = true;
		}

		public static void KeyUp(KeyCode key)
		{
			Input.mKeysUp.Add(key);
		}

		/// <summary>
		/// One frame: the main thread's callbacks, Start on every behaviour that has not started,
		/// then Update on each; the frame's input is cleared and a pending level loads.
		/// </summary>
		public static void RunFrame()
		{
			Time.time = (float)mClock.Elapsed.TotalSeconds;
			foreach (Action callback in mDue)
			{
				Run(callback);
			}
			mDue.Clear();
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject o in mObjects.ToArray())
			{
				foreach (Component c in o.Components)
				{
					if (c is MonoBehaviour)
					{
						behaviours.Add((MonoBehaviour)c);
					}
				}
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.mStarted && Runs(b))
				{
					b.mStarted = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (b.mStarted && Runs(b))
				{
					Call(b, "Update");
				}
			}
			Input.Clear();
			lock (mMainThread)
			{
				mDue.AddRange(mMainThread);
				mMainThread.Clear();
			}
			if (Application.mPendingLevel >= 0)
			{
				int level = Application.mPendingLevel;
				Application.mPendingLevel = -1;
				Unload();
				Application.loadedLevel = level;
				BuildLevel(Levels[level]);
			}
		}

		/// <summary>
		/// Destroys every object, with OnDestroy, as the engine does when it stops.
		/// </summary>
		public static void Unload()
		{
			foreach (GameObject o in SceneObjects)
			{
				Object.Destroy(o);
			}
		}

		/// <summary>
		/// A new engine for a new run: no scene, no saved settings, no input, and the clock at zero.
		/// </summary>
		public static void Reset()
		{
			Unload();
			lock (mMainThread)
			{
				mMainThread.Clear();
			}
			mDue.Clear();
			PlayerPrefs.Clear();
			Input.Clear();
			Application.mPendingLevel = -1;
			Application.loadedLevel = -1;
			Social.Active = null;
			HasQuit = false;
			mClock = Stopwatch.StartNew();
			Time.time = 0;
		}

		private static bool Runs(MonoBehaviour b)
		{
			return b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static void CallEnable(GameObject o)
		{
			foreach (MonoBehaviour b in o.GetComponentsInChildren<MonoBehaviour>())
			{
				if (b.enabled)
				{
					Call(b, "OnEnable");
				}
			}
		}

		/// <summary>
		/// Calls the behaviour's own method of that name, private or public, when it has one; an
		/// exception is printed and the frame goes on, as in the engine.
		/// </summary>
		internal static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m;
			string key = b.GetType().FullName + "." + method;
			if (!mMethods.TryGetValue(key, out m))
			{
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				mMethods[key] = m;
			}
			if (m != null)
			{
				Run(() => m.Invoke(b, null));
			}
		}

		private static void Run(Action action)
		{
			try
			{
				action();
			} catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			} catch (Exception e)
			{
				Console.Error.WriteLine(e);
			}
		}
	}
}
