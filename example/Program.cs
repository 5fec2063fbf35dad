/*
 * Runs the game without a window or touch screen, taking the engine's part from the console.
 * Scenes.Install must come first, because it fills the scene list and the builder that LoadLevel
 * and RunFrame use. Each command line is split into words and turned into input, a button click, a
 * slider change, waiting frames or a printed screen. Each input command ends with one frame, so
 * Update sees that input exactly once. Show, Find and the pixel helpers all read
 * Engine.SceneObjects, the objects of the scene loaded now.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: takes the engine's part. It loads the splash scene, then reads commands from standard
/// input, one a line, until the input ends or the game quits. The optional argument names the file
/// that keeps the saved settings.
/// </summary>
public static class Program
{
	public const int FramesPerSecond = 60;

	public static void Main(string[] args)
	{
		Scenes.Install();
		if (args.Length > 0)
		{
			// Read before any scene is built, so the first Start calls already see the saved
			// values.
			PlayerPrefs.UseFile(args[0]);
		}
		Application.LoadLevel(0);
		// LoadLevel only marks the level as pending; this frame builds it at its end, and the next
		// frame starts its behaviours.
		Engine.RunFrame();
		string line;
		// HasQuit is tested before ReadLine, so a quit ends the loop without waiting for another
		// line.
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
		{
			if (!Run(line))
			{
				Console.Error.WriteLine("can't read: " + line);
			}
		}
		Engine.Unload();
	}

	/// <summary>
	/// Carries out one command; false for a line that it can't read.
	/// </summary>
	public static bool Run(string line)
	{
		// A blank or whitespace-only line has no words and counts as read.
		string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		float x = 0;
		float y = 0;
		// x and y are set only for exactly three words that both parse: "down 540 960" gives a
		// point, while "down 540" leaves point false.
		bool point = words.Length == 3 && Number(words[1], out x) && Number(words[2], out y);
		switch (words[0])
		{
		case "down":
		case "move":
		case "up":
			if (!point)
			{
				return false;
			}
			if (words[0] == "down")
			{
				Engine.MouseDown(x, y);
			} else if (words[0] == "up")
			{
				Engine.MouseUp(x, y);
			} else
			{
				Engine.MouseMove(x, y);
			}
			break;
		case "key":
			KeyCode key;
			// Only a key release is fed. Enum.TryParse is case-sensitive and also accepts a plain
			// number.
			if (words.Length != 2 || !Enum.TryParse(words[1], out key))
			{
				return false;
			}
			Engine.KeyUp(key);
			break;
		case "click":
			Button button = words.Length == 2 ? Find<Button>(words[1]) : null;
			if (button == null)
			{
				return false;
			}
			// An inactive or non-interactable button is passed over silently, yet the line still
			// counts as read and a frame runs.
			if (button.gameObject.activeInHierarchy && button.interactable)
			{
				button.onClick.Invoke();
			}
			break;
		case "slide":
			Slider slider = words.Length == 3 ? Find<Slider>(words[1]) : null;
			float value;
			// A non-null slider means there were three words, so words[2] is always there.
			if (slider == null || !Number(words[2], out value))
			{
				return false;
			}
			slider.value = value;
			// The listener gets the value read back from the slider, not the parsed number.
			slider.onValueChanged.Invoke(slider.value);
			break;
		case "wait":
			float seconds;
			if (words.Length != 2 || !Number(words[1], out seconds))
			{
				return false;
			}
			// Frames are max(1, seconds × 60) truncated: "wait 0.5" runs 30 frames, while "wait 0"
			// or a negative time runs 1. Each sleep is 1000 / 60 = 16 ms in integer division.
			for (int frame = 0; frame < Math.Max(1, (int)(seconds * FramesPerSecond)) && !Engine.HasQuit; frame++)
			{
				Engine.RunFrame();
				Thread.Sleep(1000 / FramesPerSecond);
			}
			// Returns before the extra frame below, since the loop has already run its frames.
			return true;
		case "show":
			if (words.Length != 1)
			{
				return false;
			}
			Show();
			return true;
		default:
			return false;
		}
		Engine.RunFrame();
		return true;
	}

	private static bool Number(string word, out float value)
	{
		// The invariant culture keeps "0.5" readable whatever the machine's locale.
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>
	/// The active one of that name first, else any.
	/// </summary>
	private static T Find<T>(string name) where T : Component
	{
		T found = null;
		foreach (GameObject o in Engine.SceneObjects)
		{
			T c = o.GetComponent<T>();
			// An active match replaces any earlier one; an inactive one is kept only while nothing
			// has been found. With A inactive, B active and C inactive, all of that name, B is
			// returned.
			if (c != null && o.name == name && (found == null || o.activeInHierarchy))
			{
				found = c;
			}
		}
		return found;
	}

	/// <summary>
	/// Prints the screen: the scene's name, then each active object that shows something, with
	/// what stands in the world placed in screen pixels.
	/// </summary>
	public static void Show()
	{
		Console.WriteLine("scene " + Engine.Levels[Application.loadedLevel]);
		foreach (GameObject o in Engine.SceneObjects)
		{
			if (!o.activeInHierarchy)
			{
				continue;
			}
			List<string> parts = new List<string>();
			Text text = o.GetComponent<Text>();
			if (text != null)
			{
				parts.Add("\"" + text.text + "\"");
			}
			Image image = o.GetComponent<Image>();
			if (image != null)
			{
				parts.Add("image " + (image.sprite == null ? "none" : image.sprite.name) + " " + image.color + (image.enabled ? "" : " (off)"));
			}
			Button button = o.GetComponent<Button>();
			if (button != null)
			{
				parts.Add("button" + (button.interactable ? "" : " (disabled)"));
			}
			Slider slider = o.GetComponent<Slider>();
			if (slider != null)
			{
				parts.Add("slider " + slider.value + " of " + slider.minValue + ".." + slider.maxValue);
			}
			LineRenderer line = o.GetComponent<LineRenderer>();
			Renderer renderer = o.GetComponent<Renderer>();
			if (line != null)
			{
				// The whole object is left out, text and all, when its line has fewer than two
				// points or either end lies behind the camera.
				if (line.positionCount < 2 || Behind(line.GetPosition(0)) || Behind(line.GetPosition(1)))
				{
					continue;
				}
				// Only the first two points are printed.
				parts.Add("line " + line.material + " from " + OnScreen(line, 0) + " to " + OnScreen(line, 1));
			} else if (renderer != null)
			{
				parts.Add(renderer.material + " at " + Pixels(o.transform.TransformPoint(Vector3.zero)));
			} else if (o.GetComponent<ParticleSystem>() != null)
			{
				parts.Add("particles at " + Pixels(o.transform.TransformPoint(Vector3.zero)));
			}
			// Only the z rotation is reported, as eulerAngles gives it in the range 0 to 360.
			if (o.transform.localRotation.eulerAngles.z != 0)
			{
				parts.Add("turned " + o.transform.localRotation.eulerAngles.z + " degrees");
			}
			if (parts.Count > 0)
			{
				Console.WriteLine("  " + o.name + ": " + string.Join(", ", parts));
			}
		}
	}

	private static bool Behind(Vector3 v)
	{
		// The camera that Scenes builds sits at z -10.
		return v.z < Camera.main.transform.localPosition.z;
	}

	private static string OnScreen(LineRenderer line, int index)
	{
		Vector3 v = line.GetPosition(index);
		// A line that is not in world space keeps its points relative to its own transform.
		return Pixels(line.useWorldSpace ? v : line.transform.TransformPoint(v));
	}

	private static string Pixels(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		// Math.Round rounds halves to even, so 540.5 prints as 540.
		return Math.Round(p.x) + "," + Math.Round(p.y);
	}
}
