using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using Shape.Gameplay;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test launches the start's scene with prefs of its own and reads what it prints.</summary>
public abstract class SceneTest : IDisposable
{
	private readonly TextWriter console = Console.Out;
	private readonly StringWriter output = new StringWriter();
	private readonly string prefs = Path.GetTempFileName();

	protected SceneTest()
	{
		Console.SetOut(output);
		PlayGamesPlatform.RefuseSignIn = false;
		UnityEngine.Random.InitState(1);
	}

	/// <summary>Launches the game, by default as if the tutorial was seen on an earlier launch.</summary>
	protected void Launch(bool tutorialSeen = true, bool samples = false)
	{
		PlayerPrefs.Path = prefs;
		if (tutorialSeen)
		{
			PlayerPrefs.SetInt("FirstGame", 0);
		}
		Host.Launch(samples);
	}

	protected static void Run(params string[] lines) => Array.ForEach(lines, Host.Run);

	/// <summary>What was printed since the last call.</summary>
	protected string Printed()
	{
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	/// <summary>Puts a shape on the player's good collider, as a falling one would reach it.</summary>
	protected static ShapeMover Drop(Shape.API.Shape shape, float x = 0)
	{
		ShapeMover mover = ShapeSpawner.Instance.SpawnShape(shape);
		mover.transform.position = Player.Instance.transform.position + new Vector3(x, 0.9f);
		return mover;
	}

	protected static T Shown<T>(string name = null) => Engine.Shown<T>().First(c => name == null || ((Component)(object)c).name == name);

	protected static bool IsShown(string name) => Engine.Shown<Transform>().Any(t => t.name == name);

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}
}
