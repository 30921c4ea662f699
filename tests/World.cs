// Test helper: loads a scene of the example with its own PlayerPrefs file and a fixed random seed,
// runs it and finds its objects. The tests share the engine's static state, so they run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
	/// <summary>Loads a scene on a save holding only these keys.</summary>
	public static void Load(string scene, params (string key, int value)[] prefs)
	{
		Scenes.Register();
		Time.timeScale = 1;
		UnityEngine.Random.InitState(7);
		string path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllLines(path, prefs.Select(p => p.key + "=" + p.value));
		PlayerPrefs.FilePath = path;
		LANRIDORCloud.BooksFolder = Path.Combine(AppContext.BaseDirectory, "books");
		Host.LoadScene(scene);
	}

	/// <summary>Runs the game for that many seconds at 60 frames a second.</summary>
	public static void Run(float seconds) { Host.Step((int)Math.Round(seconds * 60)); }

	/// <summary>A UI event: the call, then the end of its frame.</summary>
	public static void Ui(Action a) { a(); Host.EndFrame(); }

	public static GameObject Find(string name) { return Host.FindAny(name); }

	public static T Get<T>(string name) where T : Component { return Host.FindAny(name).GetComponent<T>(); }

	public static GameManager GM { get { return Get<GameManager>("GameManager"); } }
	public static PlayerController PLC { get { return Get<PlayerController>("GameManager"); } }
	public static Transform Player { get { return Find("Player").transform; } }
}
