// Stand-in for the Unity engine's plain types (namespace UnityEngine): vectors, colours, maths,
// time, screen, prefs, logging and the application calls that the game's scripts use.
// It is not the engine: it draws nothing and keeps prefs in playerprefs.txt.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public enum KeyCode { Escape = 27 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return a + (b - a) * t;
		}
	}

	public static class Random
	{
		static System.Random s_random = new System.Random();

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }
	}

	public static class Screen
	{
		/// <summary>
		/// Settable fields with fixed defaults of 640 by 960, unlike Unity, where these are
		/// read-only and come from the display.
		/// </summary>
		public static int width = 640;
		public static int height = 960;
		public static int sleepTimeout;
	}

	public static class Time
	{
		/// <summary>
		/// A plain field that stays 0 until something assigns it, whereas Unity sets it each frame.
		/// </summary>
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("[vibrate]"); }
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			// Only three layer names are known; any other, including Unity's built-in
			// TransparentFX and Water, gives -1 here, whereas Unity returns their layer numbers.
			switch (layerName)
			{
				case "Default": return 0;
				case "Ignore Raycast": return 2;
				case "UI": return 5;
				default: return -1;
			}
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Integer prefs kept in a plain key=value file: read on first use, written on every SetInt.
	/// </summary>
	public static class PlayerPrefs
	{
		static string s_path = "playerprefs.txt";
		static Dictionary<string, int> s_values;

		/// <summary>Set by the host; the file is read again on the next use.</summary>
		public static string FilePath
		{
			get { return s_path; }
			set { s_path = value; s_values = null; }
		}

		static Dictionary<string, int> Values
		{
			get
			{
				if (s_values == null)
				{
					s_values = new Dictionary<string, int>();
					if (File.Exists(s_path))
					{
						foreach (string line in File.ReadAllLines(s_path))
						{
							int eq = line.LastIndexOf('=');
							int value;
							if (eq > 0 && int.TryParse(line.Substring(eq + 1), out value))
								s_values[line.Substring(0, eq)] = value;
						}
					}
				}
				return s_values;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			var lines = new List<string>();
			foreach (var pair in s_values)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(s_path, lines);
		}
	}

	public static class Application
	{
		public static void LoadLevel(int index) { Host.RequestLoad(index); }
		public static void LoadLevel(string name) { Host.RequestLoad(Host.SceneIndex(name)); }
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
	}
}
