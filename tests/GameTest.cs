/*
 * Base for all game tests: the constructor resets the static state the game reads (prefs path,
 * language, platform, mission index, game count), and the helpers start scenes, run host commands
 * and reach objects by slash path. Parallel runs are disabled because this state and the engine
 * are shared statics.
 */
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

	/// <summary>
	/// The first segment is found among all objects; each later one is a direct child of the
	/// previous, and a missing segment throws a null reference.
	/// </summary>
	protected static GameObject Find(string path) =>
		path.Split('/').Skip(1).Aggregate(GameObject.Find(path.Split('/')[0]).transform, (t, n) => t.Find(n)).gameObject;

	protected static T Get<T>(string path) => Find(path).GetComponent<T>();

	protected static string Text(string path) => Get<UnityEngine.UI.Text>(path).text;

	protected static void TapLit(int times = 1)
	{
		// Lit is re-read before every tap because each tap moves the light.
		for (int i = 0; i < times; i++) Run("tap " + Lit()[0].name);
	}

	protected static void TapUnlit() => Run("tap " + Engine.Objects().First(g => g.name.StartsWith("button_") && g.tag != "brightlight").name);

	protected static GameObject[] Lit() => Engine.Objects().Where(g => g.tag == "brightlight").ToArray();

	public void Dispose() => File.Delete(prefs);
}
