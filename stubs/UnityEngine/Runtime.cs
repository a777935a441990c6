// Stand-in for the rest of the Unity engine that the scripts call: maths, time, touch input,
// PlayerPrefs kept in a file, the console, sound and animation that print what they play, 2D
// trigger contacts, the camera, Social and Analytics. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class UnityException : Exception { public UnityException(string message) : base(message) { } }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
			=> new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		public override string ToString() => $"({x:0.0}, {y:0.0})";
	}

	/// <summary>
	/// Identity is the all-default quaternion here, unlike Unity, where it is (0, 0, 0, 1).
	/// </summary>
	public struct Quaternion { public static Quaternion identity => default; }

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color yellow => new Color(1, 0.92f, 0.016f);
		public static Color green => new Color(0, 1, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color magenta => new Color(1, 0, 1);
		public override string ToString() => ((Color32)this).ToString();
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		public static implicit operator Color32(Color c)
			=> new Color32((byte)Math.Round(c.r * 255), (byte)Math.Round(c.g * 255), (byte)Math.Round(c.b * 255), (byte)Math.Round(c.a * 255));
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public static int Min(int a, int b) => Math.Min(a, b);
	}

	public static class Random
	{
		private static System.Random random = new System.Random();
		public static void InitState(int seed) => random = new System.Random(seed);
		/// <summary>
		/// The float range never reaches max here, unlike Unity, where max is included.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1;

		internal static void Reset()
		{
			time = 0;
			timeScale = 1;
		}

		internal static void Advance(float seconds)
		{
			frameCount++;
			unscaledDeltaTime = seconds;
			deltaTime = seconds * timeScale;
			time += deltaTime;
			realtimeSinceStartup += seconds;
		}
	}

	public enum TouchPhase { Began }

	public struct Touch { public TouchPhase phase; }

	public static class Input
	{
		private static bool touchNextFrame;
		private static int touchFrame = -1;

		/// <summary>The host's finger: a single touch begins on the next frame.</summary>
		public static void BeginTouch() => touchNextFrame = true;

		internal static void NewFrame()
		{
			if (touchNextFrame) touchFrame = Time.frameCount;
			touchNextFrame = false;
		}

		public static int touchCount => touchFrame == Time.frameCount ? 1 : 0;
		/// <summary>
		/// The index is ignored and every touch reports Began, unlike Unity, which throws for an
		/// index out of range.
		/// </summary>
		public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Began };
	}

	public static class PlayerPrefs
	{
		private static string path = "PlayerPrefs.txt";
		private static Dictionary<string, int> values;

		/// <summary>The file the prefs live in; setting it reads them anew on first use, as a launch does.</summary>
		public static string Path
		{
			get => path;
			set { path = value; values = null; }
		}

		private static Dictionary<string, int> Values => values ??= File.Exists(path)
			? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void Save() => File.WriteAllLines(path, Values.Select(pair => pair.Key + "=" + pair.Value));
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class Application { public static bool isEditor => false; }

	/// <summary>Editor drawing: nothing is drawn here.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public int sortingLayerID;
	}

	public static class SortingLayer
	{
		private static readonly List<string> names = new List<string>();

		public static int NameToID(string name)
		{
			if (!names.Contains(name)) names.Add(name);
			return names.IndexOf(name);
		}
	}

	public class Animator : Component
	{
		public void SetTrigger(string name) => Debug.Log($"{gameObject.name} animation: {name}");
	}

	public class AudioSource : Component
	{
		public float pitch = 1;
		public void PlayOneShot(AudioClip clip) => Debug.Log("Sound: " + clip.name);
	}

	public class Camera : Component
	{
		public float orthographicSize = 5, aspect = 1;
		public static Camera main => Engine.Shown<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public abstract class CustomYieldInstruction { public abstract bool keepWaiting { get; } }

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		private readonly float until;
		public WaitForSecondsRealtime(float seconds) => until = Time.realtimeSinceStartup + seconds;
		public override bool keepWaiting => Time.realtimeSinceStartup < until;
	}

	public class WaitWhile : CustomYieldInstruction
	{
		private readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) => this.predicate = predicate;
		public override bool keepWaiting => predicate();
	}

	/// <summary>The stand-in filters nothing, so there is nothing for NoFilter to clear.</summary>
	public struct ContactFilter2D { public void NoFilter() { } }

	public struct LayerMask { }

	public abstract class Collider2D : Component
	{
		internal abstract bool Overlaps(Vector2 min, Vector2 max);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override bool Overlaps(Vector2 min, Vector2 max)
		{
			Vector2 centre = transform.position;
			return Math.Abs(centre.x - (min.x + max.x) / 2) * 2 < size.x + max.x - min.x
				&& Math.Abs(centre.y - (min.y + max.y) / 2) * 2 < size.y + max.y - min.y;
		}

		internal bool Overlaps(BoxCollider2D other)
		{
			Vector2 centre = other.transform.position;
			return Overlaps(new Vector2(centre.x - other.size.x / 2, centre.y - other.size.y / 2), new Vector2(centre.x + other.size.x / 2, centre.y + other.size.y / 2));
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// The contact filter is ignored here, unlike Unity, which applies it.
		/// </summary>
		public static int OverlapArea(Vector2 pointA, Vector2 pointB, ContactFilter2D contactFilter, Collider2D[] results)
		{
			Vector2 min = new Vector2(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y));
			Vector2 max = new Vector2(Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y));
			int count = 0;
			foreach (Collider2D collider in Engine.Shown<Collider2D>())
				if (count < results.Length && collider.Overlaps(min, max)) results[count++] = collider;
			return count;
		}

		/// <summary>Colliders that start to overlap get OnTriggerEnter2D, those that part OnTriggerExit2D.</summary>
		internal static void Simulate()
		{
			List<BoxCollider2D> colliders = Engine.Shown<BoxCollider2D>();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
			(Collider2D, Collider2D)[] entered = now.Except(Engine.contacts).ToArray(), exited = Engine.contacts.Except(now).ToArray();
			Engine.contacts.Clear();
			Engine.contacts.UnionWith(now);
			foreach ((Collider2D a, Collider2D b) in exited) if (a && b) Engine.Contact(a, b, "OnTriggerExit2D");
			foreach ((Collider2D a, Collider2D b) in entered) Engine.Contact(a, b, "OnTriggerEnter2D");
		}
	}

	/// <summary>Forwards to the active social platform, which a plug-in sets.</summary>
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser => Active.localUser;
		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ShowLeaderboardUI();
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string name, IDictionary<string, object> values)
			=> Debug.Log($"Analytics: {name} {string.Join(", ", values.Select(pair => pair.Key + "=" + pair.Value))}");
	}
}
