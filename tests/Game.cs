using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the game through the example's scenes and commands, on a new engine with the game's
/// singletons made anew.
/// </summary>
public static class Game
{
	public static StringWriter Output = new StringWriter();

	public static void Start(string level)
	{
		Engine.Reset();
		Restart();
		Scenes.Install();
		Application.LoadLevel(level);
		Engine.RunFrame();
		Engine.RunFrame();
	}

	/// <summary>
	/// As a new run of the program: the saved settings stay, the singletons are made anew.
	/// </summary>
	public static void Restart()
	{
		foreach (Type t in new Type[] { typeof(GamePreference), typeof(GameService), typeof(GooglePlayGames.PlayGamesPlatform) })
		{
			t.GetField("mInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}
		Output = new StringWriter();
		Console.SetOut(Output);
	}

	public static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Assert.True(Program.Run(command), command);
		}
	}

	/// <summary>
	/// Runs frames until the condition holds, for at most the given seconds.
	/// </summary>
	public static void WaitFor(Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds * Program.FramesPerSecond && !condition(); i++)
		{
			Run("wait 0.016");
		}
		Assert.True(condition());
	}

	public static GameObject Object(string name)
	{
		return Engine.SceneObjects.Last(o => o.name == name);
	}

	public static T Find<T>(string name)
	{
		return Object(name).GetComponent<T>();
	}

	public static BoardCreator Board()
	{
		BoardCreator creator = Find<BoardCreator>("Board");
		WaitFor(creator.IsInitialized, 1);
		return creator;
	}

	/// <summary>
	/// Drags from one dot to another, by their grid places, and waits past the double tap.
	/// </summary>
	public static void Drag(int x1, int y1, int x2, int y2)
	{
		Run("down " + Dot(x1, y1), "up " + Dot(x2, y2), "wait 0.35");
	}

	public static string Dot(int x, int y)
	{
		return Place(Object("Zero(" + y + "x" + x + ")"));
	}

	/// <summary>
	/// Where the object stands on the screen, in pixels.
	/// </summary>
	public static string Place(GameObject o)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(o.transform.TransformPoint(Vector3.zero));
		return Math.Round(p.x) + " " + Math.Round(p.y);
	}

	public static int LinesDrawn()
	{
		return Engine.SceneObjects.Count(o => o.name == "Line(Clone)" && o.GetComponent<LineRenderer>().positionCount == 2);
	}
}
