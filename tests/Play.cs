using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one global world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program afresh from the start's levels and drives it with the start's commands.</summary>
public static class Play
{
	public static StringWriter Log;

	public static void Begin(string level = null, string server = null, bool keepPrefs = false)
	{
		Engine.Reset();
		if (!keepPrefs) PlayerPrefs.DeleteAll();
		Log = new StringWriter();
		Console.SetOut(Log);
		Host.Start(server);
		if (level != null) { Application.LoadLevel(level); Engine.Step(); Engine.Step(); }
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands) Host.Run(command);
	}

	public static GameState State { get { return GameState.GetInstance(); } }
	public static GameObject Obj(string name) { return GameObject.Find(name); }
	public static T Get<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<UILabel>(name).text; }

	/// <summary>The game scene with the plane launched and the tutorial off.</summary>
	public static PlaneMovement Fly()
	{
		Begin("scene");
		State.condTutorial = false;
		Do("wait 0.5", "key Space", "wait 2");
		return UnityEngine.Object.FindObjectOfType(typeof(PlaneMovement)) as PlaneMovement;
	}
}
