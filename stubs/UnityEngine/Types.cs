// Stands in for the Unity engine: the value types and static services this game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero => new Vector3(0, 0, 0);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Quaternion
	{
		/// <summary>
		/// Here identity is the all-zero quaternion, unlike Unity, whose identity has w = 1.
		/// </summary>
		public static Quaternion identity => new Quaternion();
	}

	public struct Rect
	{
		public float x, y, width, height;
		public float xMin => x;
		public float xMax => x + width;
		public float yMin => y;
		public float yMax => y + height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString() => $"({x:0}, {y:0}, {width:0}, {height:0})";
	}

	public enum KeyCode { Return, Escape, A, D, RightArrow, LeftArrow }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static bool mouseDown;
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static Vector3 acceleration { get; internal set; }

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		/// <summary>
		/// Only button 0 can ever read as pressed in this stub, whereas Unity also reports buttons
		/// 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static Touch GetTouch(int index) => touches[index];

		// A finger that began this frame is held still from the next one; one that ended is gone.
		internal static void NextFrame()
		{
			down.Clear();
			up.Clear();
			mouseDown = false;
			touches = touches.Where(t => t.phase != TouchPhase.Ended).Select(t => new Touch { phase = TouchPhase.Stationary, position = t.position }).ToArray();
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Mathf
	{
		public static float Log(float f, float p) => (float)Math.Log(f, p);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
		public static void InitState(int seed) => random = new System.Random(seed);
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 640;
		public static int height { get; internal set; } = 960;
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;

		public static void LoadLevel(string name) => Engine.pendingLevel = name;
		/// <summary>
		/// This stub only logs the address, unlike Unity, which opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url + " (there is no browser here)");
	}

	public static class Social
	{
		/// <summary>
		/// Only logs here, whereas Unity asks the platform's social service to show its
		/// leaderboard.
		/// </summary>
		public static void ShowLeaderboardUI() => Debug.Log("Social.ShowLeaderboardUI (there is no game service here)");
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Keeps its values in memory and writes them to a text file in the working directory on Save().
	/// </summary>
	public static class PlayerPrefs
	{
		const string file = "playerprefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(file))
						foreach (var line in File.ReadAllLines(file))
							values[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
				}
				return values;
			}
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		/// <summary>
		/// Values reach the file only here in this stub, whereas Unity also writes them out when
		/// the application quits.
		/// </summary>
		public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));

		public static void DeleteAll()
		{
			Values.Clear();
			File.Delete(file);
		}

		// What a new start of the program sees: the saved file, not what was set since.
		internal static void Forget() => values = null;
	}
}
