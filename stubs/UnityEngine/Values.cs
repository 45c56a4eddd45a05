// Stand-in for the Unity engine's value types and static services (Vector3, Color, Mathf, Random,
// Time, Screen, Debug, Application, Handheld): only the members the scripts and the host call.
using System;
using System.IO;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0f) { }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		/// <summary>
		/// Always 1/30 second in this stub, where Unity gives each frame's measured time.
		/// </summary>
		public static float deltaTime { get { return 1f / 30f; } }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Plain settable fields here, where Unity's Screen.width, height and dpi are read-only
		/// properties.
		/// </summary>
		public static int width = 720;
		public static int height = 1280;
		public static float dpi = 320f;
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message, false); }
		public static void Log(object message, Object context) { Write(message, false); }
		public static void LogError(object message) { Write(message, true); }
		public static void LogError(object message, Object context) { Write(message, true); }
		public static void LogException(Exception exception) { Write(exception, true); }

		static void Write(object message, bool error)
		{
			// Each error is also added to Host.Errors, which Unity's Debug does not do.
			if (error) Host.Errors.Add(Convert.ToString(message));
			if (Host.LogToConsole) (error ? Console.Error : Console.Out).WriteLine(message);
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		/// <summary>
		/// A settable field here; Unity's Application.platform is read-only.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");

		// The level changes at the end of the frame, as in the engine.
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static void OpenURL(string url)
		{
			Host.OpenedURLs.Add(url);
			Debug.Log("OpenURL " + url);
		}
	}

	// The device: vibration does nothing here.
	public static class Handheld
	{
		public static void Vibrate() { }
	}
}
