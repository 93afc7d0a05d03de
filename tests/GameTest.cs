using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays on a fresh prefs file and starts its scene through the start's scene table.
public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

	protected GameTest()
	{
		PlayerPrefs.path = prefs;
		Application.systemLanguage = SystemLanguage.English;
		Application.platform = RuntimePlatform.Android;
		Param.missionNo = 0;
		Param.gameCount = 0;
	}

	protected static void Start(string scene) => Host.Start(scene, PlayerPrefs.path);

	protected static void Run(params string[] commands) => Array.ForEach(commands, c => Host.Run(c));

	protected static GameObject[] Lit() => Engine.Objects().Where(g => g.tag == "brightlight").ToArray();

	public void Dispose() => File.Delete(prefs);
}
