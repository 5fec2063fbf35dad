// Stand-in for the Unity engine, which can't be had here and is not rebuilt: the application,
// time, input and saved settings, each set or driven by the host through Engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static int mPendingLevel = -1;

		public static RuntimePlatform platform { get; set; }

		public static int loadedLevel { get; internal set; } = -1;

		/// <summary>
		/// The level loads at the end of this frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			int index = Array.IndexOf(Engine.Levels, name);
			if (index < 0)
			{
				Console.Error.WriteLine("Level '" + name + "' couldn't be loaded because it is not in the build's scene list");
				return;
			}
			mPendingLevel = index;
		}

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.Levels.Length)
			{
				Console.Error.WriteLine("Level " + index + " couldn't be loaded because it is not in the build's scene list");
				return;
			}
			mPendingLevel = index;
		}

		public static void Quit()
		{
			Engine.HasQuit = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Seconds since the engine started, the same all through one frame.
		/// </summary>
		public static float time { get; internal set; }
	}

	/// <summary>
	/// A press, release or key set by the host holds for one frame only.
	/// </summary>
	public static class Input
	{
		internal static bool mMouseDown;
		internal static bool mMouseUp;
		internal static readonly HashSet<KeyCode> mKeysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mMouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mMouseUp;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return mKeysUp.Contains(key);
		}

		internal static void Clear()
		{
			mMouseDown = false;
			mMouseUp = false;
			mKeysUp.Clear();
		}
	}

	/// <summary>
	/// Kept in memory, and written through to a key=value file when the host names one.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> mValues = new Dictionary<string, int>();
		private static string mFile;

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return mValues.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			mValues[key] = value;
			if (mFile != null)
			{
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, int> pair in mValues)
				{
					lines.Add(pair.Key + "=" + pair.Value);
				}
				File.WriteAllLines(mFile, lines);
			}
		}

		/// <summary>
		/// Reads the saved values from the file, when it exists, and writes every change to it.
		/// </summary>
		public static void UseFile(string path)
		{
			mFile = path;
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					string[] parts = line.Split('=');
					int value;
					if (parts.Length == 2 && int.TryParse(parts[1], out value))
					{
						mValues[parts[0].Trim()] = value;
					}
				}
			}
		}

		internal static void Clear()
		{
			mValues.Clear();
			mFile = null;
		}
	}
}
