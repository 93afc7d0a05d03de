// Stand-in for Unity's built-in components and helpers (Camera, Physics2D, Renderer, ParticleSystem,
// Animator, AudioSource, Mathf, Random, Debug, PlayerPrefs, JsonUtility, Resources): state only, nothing
// drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one => new Vector3(1, 1, 1);

		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color yellow => new Color(1, 0.92f, 0.016f);
		public static Color cyan => new Color(0, 1, 1);
		public static Color magenta => new Color(1, 0, 1);
		public static Color black => new Color(0, 0, 0);
		public static Color white => new Color(1, 1, 1);

		public override string ToString() => $"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})";
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

		public static float Floor(float f) => MathF.Floor(f);

		public static int FloorToInt(float f) => (int)MathF.Floor(f);

		public static float Pow(float f, float p) => MathF.Pow(f, p);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;

		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = orthographicSize / (Screen.height / 2f);
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}

	public class Collider2D : Component { }

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector3 point) => Object.FindObjectsOfType<CircleCollider2D>().FirstOrDefault(c =>
		{
			float dx = point.x - c.transform.position.x, dy = point.y - c.transform.position.y, r = c.radius * c.transform.localScale.x;
			return dx * dx + dy * dy <= r * r;
		});
	}

	public class Material
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value) => floats[name] = value;

		public float GetFloat(string name) => floats.GetValueOrDefault(name);

		public override string ToString() => string.Join(", ", floats.Select(f => $"{f.Key}={f.Value:0.000}"));
	}

	public class Renderer : Component
	{
		Material mat;
		public Material material => mat ??= new Material();
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		float startSize, rateOverTime;
		int maxParticles = 1000;
		Burst[] bursts = new Burst[0];

		public MainModule main => new MainModule(this);
		public EmissionModule emission => new EmissionModule(this);

		public void Play(bool withChildren = true) => isPlaying = true;

		public void Stop() => isPlaying = false;

		public struct Burst
		{
			public float time;
			public short count;

			public Burst(float time, short count)
			{
				this.time = time;
				this.count = count;
			}
		}

		public struct MainModule
		{
			readonly ParticleSystem ps;

			internal MainModule(ParticleSystem ps) => this.ps = ps;

			public float startSize { get => ps.startSize; set => ps.startSize = value; }
			public int maxParticles { get => ps.maxParticles; set => ps.maxParticles = value; }
		}

		public struct EmissionModule
		{
			readonly ParticleSystem ps;

			internal EmissionModule(ParticleSystem ps) => this.ps = ps;

			public float rateOverTime { get => ps.rateOverTime; set => ps.rateOverTime = value; }

			public void SetBursts(Burst[] bursts) => ps.bursts = bursts;

			public Burst GetBurst(int index) => ps.bursts[index];
		}
	}

	public class Animator : Component
	{
		public string lastTrigger;

		public void SetTrigger(string name) => lastTrigger = name;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot;

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;

		public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
	}

	public static class PlayerPrefs
	{
		public static string path = "playerprefs.json";

		static Dictionary<string, object> Read() =>
			File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path)) : new Dictionary<string, object>();

		public static string GetString(string key, string defaultValue = "") => Read().GetValueOrDefault(key) as string ?? defaultValue;

		public static void SetString(string key, string value)
		{
			Dictionary<string, object> prefs = Read();
			prefs[key] = value;
			File.WriteAllText(path, JsonConvert.SerializeObject(prefs, Formatting.Indented));
		}

		public static float GetFloat(string key, float defaultValue = 0) =>
			Read().TryGetValue(key, out object v) && !(v is string) ? Convert.ToSingle(v) : defaultValue;
	}

	public static class JsonUtility
	{
		public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);

		public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object => LoadAll<T>(Path.GetDirectoryName(path)).FirstOrDefault(o => o.name == Path.GetFileName(path));

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string ext = typeof(T) == typeof(GameObject) ? "*.prefab" : "*.png";
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir, ext).OrderBy(f => f).Select(f => Asset<T>(Path.GetFileNameWithoutExtension(f))).ToArray();
		}

		static T Asset<T>(string name) where T : Object
		{
			T asset = typeof(T) == typeof(GameObject) ? (T)(Object)new GameObject() : (T)Activator.CreateInstance(typeof(T));
			asset.name = name;
			if (asset is GameObject g) Engine.ToAsset(g);
			return asset;
		}
	}
}
