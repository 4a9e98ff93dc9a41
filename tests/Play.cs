// Test helper: runs the player's host on the shipped StreamingAssets, with a fresh persistent folder, and
// keeps what the engine printed.
using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
	public readonly Host Host = new Host();
	readonly StringWriter output = new StringWriter();

	public Play(string scene = null)
	{
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "StreamingAssets"))) dir = Path.GetDirectoryName(dir);
		Application.streamingAssetsPath = Path.Combine(dir, "StreamingAssets");
		Application.persistentDataPath = Directory.CreateTempSubdirectory("garbenor").FullName;
		Application.OpenedUrls.Clear();
		Application.QuitRequested = false;
		PlayerPrefs.Reload();
		Engine.Errors.Clear();
		Engine.Out = output;
		if (scene != null) Host.Start(scene);
	}

	/// <summary>Carries out typed commands, one a line.</summary>
	public Play Do(params string[] commands)
	{
		foreach (string c in commands) Host.Execute(c);
		return this;
	}

	public string Output => output.ToString();
	public static GameObject Find(string name) => GameObject.Find(name);
	public static T Get<T>(string name) => Host.Find(name).GetComponent<T>();

	public void Dispose()
	{
		Engine.Out = Console.Out;
		// The next test starts as a new run of the app, with a new GameState.
		typeof(GameState).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		Assert.Empty(Engine.Errors);
	}
}
