// Stand-in for the rest of the Unity engine that the scripts call: maths and colour types, Time,
// Random, Screen, Input, Debug, PlayerPrefs (saved to a file), Application, WWW (file:// and
// http(s):// through HttpClient), Resources, audio, animation, particles, renderers and the
// inspector attributes. Not the engine: plain and deterministic, driven by `Engine`.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Enum)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type;
		public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color32(Color c)
		{
			return new Color32((byte)Mathf.Round(Mathf.Clamp01(c.r) * 255), (byte)Mathf.Round(Mathf.Clamp01(c.g) * 255),
				(byte)Mathf.Round(Mathf.Clamp01(c.b) * 255), (byte)Mathf.Round(Mathf.Clamp01(c.a) * 255));
		}
		public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
	}

	public static class Mathf
	{
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0 here, so every run draws the same numbers until InitState is called; Unity
		/// seeds its generator differently at each start.
		/// </summary>
		static System.Random s_Rng = new System.Random(0);
		public static void InitState(int seed) { s_Rng = new System.Random(seed); }
		/// <summary>The upper bound is excluded; with max not above min, min comes back.</summary>
		public static int Range(int min, int max) { return max <= min ? min : s_Rng.Next(min, max); }
		/// <summary>
		/// NextDouble never returns 1, so max itself is never drawn; Unity's float Range can return
		/// max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)s_Rng.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = Engine.FrameTime;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; internal set; }
		public static float maximumDeltaTime { get; set; } = 1f / 3f;
	}

	public static class Screen
	{
		/// <summary>
		/// Settable here; in Unity Screen.width and height are read-only and come from the device.
		/// </summary>
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
		public static float dpi { get; set; } = 320f;
	}

	public enum KeyCode { None = 0, Escape = 27, Home = 278, Menu = 319 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.s_Keys.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message + ""); }
		public static void LogError(object message) { Engine.Print("ERROR: " + message); }
	}

	/// <summary>Values kept by key; Save writes them under persistentDataPath, read back on the next start.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values = new Dictionary<string, string>();
		internal static bool s_Loaded;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (!s_Loaded)
				{
					s_Loaded = true;
					s_Values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return s_Values;
			}
		}

		static string Get(string key, string type) { string v; return Values.TryGetValue(key, out v) && v.StartsWith(type) ? v.Substring(2) : null; }
		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, "i:"); return v == null ? defaultValue : int.Parse(v); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, "s:") ?? defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = "i:" + value; }
		public static void SetString(string key, string value) { Values[key] = "s:" + value; }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	public static class Application
	{
		static string s_Persistent = Path.Combine(Path.GetTempPath(), "game-standin", "save");
		static string s_Cache = Path.Combine(Path.GetTempPath(), "game-standin", "cache");

		public static string persistentDataPath { get { Directory.CreateDirectory(s_Persistent); return s_Persistent; } set { s_Persistent = value; } }
		public static string temporaryCachePath { get { Directory.CreateDirectory(s_Cache); return s_Cache; } set { s_Cache = value; } }
		public static string loadedLevelName { get { return Engine.SceneName; } }
		public static void LoadLevel(string name) { Engine.LoadScene(name); }
		/// <summary>No browser here: the address is printed.</summary>
		public static void OpenURL(string url) { Engine.Print("OpenURL " + url); }
	}

	/// <summary>A download: file:// read from disk, http(s):// through HttpClient.</summary>
	public class WWW
	{
		static readonly HttpClient s_Client = new HttpClient();
		readonly System.Threading.Tasks.Task<byte[]> m_Task;

		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("file://"))
				m_Task = System.Threading.Tasks.Task.FromResult(File.Exists(url.Substring(7)) ? File.ReadAllBytes(url.Substring(7)) : null);
			else if (url.StartsWith("http://") || url.StartsWith("https://"))
				m_Task = s_Client.GetByteArrayAsync(url);
			else
				m_Task = System.Threading.Tasks.Task.FromResult<byte[]>(null);
		}

		/// <summary>While the answer is on its way, each look waits up to one frame of real time.</summary>
		public bool isDone { get { ((IAsyncResult)m_Task).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(Engine.FrameTime)); return m_Task.IsCompleted; } }
		/// <summary>As in the engine, error, bytes and text wait until the download has finished.</summary>
		public string error
		{
			get
			{
				((IAsyncResult)m_Task).AsyncWaitHandle.WaitOne();
				if (m_Task.IsFaulted) return m_Task.Exception.GetBaseException().Message;
				if (m_Task.IsCanceled) return "Request canceled: " + url;
				return m_Task.Result == null ? "Couldn't open " + url : null;
			}
		}
		public byte[] bytes { get { return error == null ? m_Task.Result : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }

		public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return System.Web.HttpUtility.UrlDecode(s); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>A prefab the host registered; else a file under Resources/ (.csv, .txt); else a blank placeholder.</summary>
		public static Object Load(string path)
		{
			Object found;
			if (Engine.s_Prefabs.TryGetValue(path, out found)) return found;
			foreach (string ext in new[] { ".csv", ".txt" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			// A path with no prefab and no file still yields an object: an AudioClip under Audio/,
			// otherwise a new GameObject registered as a prefab. Unity's Resources.Load returns
			// null for a missing asset.
			string name = path.Split('/').Last();
			if (path.StartsWith("Audio/")) return new AudioClip { name = name };
			return Engine.RegisterPrefab(path, () => new GameObject(name));
		}
		/// <summary>
		/// Does nothing and returns nothing; in Unity it unloads assets no longer referenced and
		/// returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Nothing fills this here, so it stays 0 unless assigned, and a non-looping clip then
		/// reports isPlaying false right after Play; Unity takes length from the clip's audio data.
		/// </summary>
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float m_Start = -1f;

		public bool isPlaying { get { return m_Start >= 0 && clip != null && (loop || Time.time - m_Start < clip.length); } }
		public void Play()
		{
			m_Start = Time.time;
			Engine.Print("Play " + (clip == null ? "(none)" : clip.name) + (loop ? " (loop)" : ""));
		}
		public void Stop()
		{
			if (m_Start >= 0 && clip != null) Engine.Print("Stop " + clip.name);
			m_Start = -1f;
		}
		public void PlayOneShot(AudioClip clip) { Engine.Print("PlayOneShot " + (clip == null ? "(none)" : clip.name)); }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Always returns true and marks the animation as playing; Unity's Animation.Play returns
		/// false when there is no default clip to play.
		/// </summary>
		public bool Play() { isPlaying = true; Engine.Print("Animation Play " + name); return true; }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object
	{
		/// <summary>
		/// Every material starts at 2000 here; in Unity the queue comes from the material's shader.
		/// </summary>
		public int renderQueue = 2000;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial = new Material();
		public int sortingOrder;
		bool m_Instanced;
		/// <summary>The first use gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (!m_Instanced) { m_Instanced = true; sharedMaterial = new Material { name = sharedMaterial.name, renderQueue = sharedMaterial.renderQueue }; }
				return sharedMaterial;
			}
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class BoxCollider : Behaviour { }
}
