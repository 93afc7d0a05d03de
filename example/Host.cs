// The start: plays the Unity player's part for the game's scripts. It loads a scene from Scenes, runs
// frames of 1/60 s and turns typed commands into taps, clicks and keys.
// Options: --lang Japanese, --platform WindowsEditor, --prefs FILE, --scene NAME.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	public const float FrameTime = 1f / 60;

	static void Main(string[] args)
	{
		string Option(string name, string fallback) => Array.IndexOf(args, name) is int i && i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
		Application.systemLanguage = Enum.Parse<SystemLanguage>(Option("--lang", "English"));
		Application.platform = Enum.Parse<RuntimePlatform>(Option("--platform", "Android"));
		Start(Option("--scene", "select"), Option("--prefs", "playerprefs.json"));
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.Write(Run(line));
		}
		if (Engine.quitRequested) Console.WriteLine("application quit");
	}

	public static void Start(string scene, string prefs)
	{
		Scenes.Register();
		PlayerPrefs.path = prefs;
		Engine.Boot(scene);
		Engine.Frame(FrameTime);
	}

	public static string Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = string.Join(" ", w.Skip(1));
		switch (w.FirstOrDefault())
		{
			case "show":
				return Show();
			case "tap" when w.Length == 3:
				Engine.Press(new Vector3(Number(w[1]), Number(w[2]), 0));
				break;
			case "tap" when GameObject.Find(arg) is GameObject g:
				Camera cam = Camera.main;
				float unit = cam.orthographicSize / (Screen.height / 2f);
				Vector3 p = g.transform.position, c = cam.transform.position;
				Engine.Press(new Vector3(Screen.width / 2f + (p.x - c.x) / unit, Screen.height / 2f + (p.y - c.y) / unit, 0));
				break;
			case "click":
				if (!Click(arg)) return "no button " + arg + "\n";
				break;
			case "wait":
				for (int i = 0; i < Math.Round(Number(arg) / FrameTime) && !Engine.quitRequested; i++) Engine.Frame(FrameTime);
				return "";
			case "key" when w.ElementAtOrDefault(1) == "escape":
				Engine.PressKey(KeyCode.Escape);
				Engine.Frame(FrameTime);
				if (w.Length == 3) Run("wait " + w[2]);
				Engine.ReleaseKey();
				return "";
			case "pause":
			case "resume":
				Engine.Pause(w[0] == "pause");
				return "";
			default:
				return "unknown command: " + line + "\n";
		}
		Engine.Frame(FrameTime);
		return "";
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static bool Click(string label)
	{
		GameObject g = Engine.Objects().FirstOrDefault(o => (o.GetComponent<MenuButtonController>() != null || o.GetComponent<ButtonBehaviour>() != null)
			&& (o.name == label || o.GetComponentInChildren<Text>()?.text == label));
		if (g == null) return false;
		g.GetComponent<MenuButtonController>()?.PlaySe();
		MissionSelectButton mission = g.GetComponent<MissionSelectButton>();
		if (mission != null)
		{
			mission.FadeBgm();
			mission.loadStage();
		}
		g.GetComponent<MissionInitialPanelButton>()?.StartGame();
		g.GetComponent<NextMission>()?.Next();
		g.GetComponent<ButtonBehaviour>()?.OnUserAction();
		return true;
	}

	static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;

	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		List<GameObject> objects = Engine.Objects();
		sb.AppendLine("scene: " + SceneManager.GetActiveScene().name);
		sb.AppendLine("objects: " + string.Join(", ", objects.Where(g => g.transform.parent == null).Select(g => g.name)));
		foreach (GameObject g in objects)
		{
			Text text = g.GetComponent<Text>();
			if (text != null) sb.AppendLine($"  {Path(g)}: \"{text.text}\"" + (text.color.a > 0 ? " " + text.color : ""));
			TextMeshProUGUI tmp = g.GetComponent<TextMeshProUGUI>();
			if (tmp != null) sb.AppendLine($"  {Path(g)}: \"{tmp.text}\"");
			Image image = g.GetComponent<Image>();
			if (image != null) sb.AppendLine($"  {Path(g)}: [{image.sprite}]");
			Renderer renderer = g.GetComponent<Renderer>();
			if (renderer != null && !(renderer is SpriteRenderer)) sb.AppendLine($"  {Path(g)}: material {renderer.material}");
			string trigger = g.GetComponent<Animator>()?.lastTrigger;
			if (trigger != null) sb.AppendLine($"  {Path(g)}: animation {trigger}");
		}
		sb.AppendLine("particles: " + string.Join(", ", objects.Where(g => g.GetComponent<ParticleSystem>()?.isPlaying == true).Select(Path)));
		sb.AppendLine("lit: " + string.Join(", ", objects.Where(g => g.tag == "brightlight").Select(g => g.name)));
		foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource>())
		{
			if (a.isPlaying) sb.AppendLine($"  playing {a.gameObject.name}: {a.clip} (volume {a.volume:0.00})");
			if (a.lastOneShot != null) sb.AppendLine($"  played {a.gameObject.name}: {a.lastOneShot}");
			a.lastOneShot = null;
		}
		return sb.ToString();
	}
}
