// Stand-in for the engine's Time, Debug, Screen and SystemInfo: values the player loop and the host set.
using System;

namespace UnityEngine
{
	public class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float timeScale = 1;
	}

	public class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public sealed class SystemInfo
	{
		public static string deviceUniqueIdentifier = "device-1";
	}

	// Log lines go to the console and to `lines`, where the host and tests read them.
	public class Debug
	{
		public static readonly System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
		public static bool quiet = Environment.GetEnvironmentVariable("UNITY_LOG") != "1";
		static void Write(string s) { lock (lines) lines.Add(s); if (!quiet) Console.Error.WriteLine(s); }
		public static void Log(object message) { Write(Convert.ToString(message)); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception e) { Write("Exception: " + e); }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
}
