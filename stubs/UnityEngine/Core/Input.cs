// Stand-in for the engine's Input: the keys, axes, touches and acceleration the host sets.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None, Return, Escape, Space, Tab, LeftShift,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadMinus, KeypadPlus,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public sealed class Input
	{
		// Held keys; keysDown holds the keys pressed this frame (the host clears it).
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;

		internal static void Reset() { keys.Clear(); keysDown.Clear(); axes.Clear(); touches = new Touch[0]; acceleration = new Vector3(); }

		public static bool GetKey(KeyCode key) { return keys.Contains(key) || keysDown.Contains(key); }
		/// <summary>
		/// An unknown key name gives false here, where Unity throws an ArgumentException.
		/// </summary>
		public static bool GetKey(string name) { return keys.Any(k => k.ToString().ToLowerInvariant() == name); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool anyKey { get { return keys.Count > 0 || keysDown.Count > 0 || touches.Length > 0; } }
		/// <summary>
		/// An axis missing from axes gives 0 here, where Unity throws an ArgumentException.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}
}
