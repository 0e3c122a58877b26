// Stand-in for the engine's player loop, driven by the host (the start program, the tests): one Frame() call per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal float resumeAt;
		internal bool done;
		internal int steppedFrame = -1;
	}

	public static class EngineHost
	{
		// Length of one frame in seconds; Time.deltaTime is this times Time.timeScale.
		public static float frameTime = 0.02f;
		public static bool inFrame { get; private set; }
		static int frameCount;

		static readonly List<Component> pendingAwake = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();

		// Starts the engine afresh, as a new launch of the program: no objects, scene 0, time 0,
		// PlayerPrefs read from the file under persistentDataPath.
		public static void Reset(string persistentDataPath)
		{
			PlayerPrefs.Flush();
			foreach (GameObject g in GameObject.all.ToArray()) g.destroyed = true;
			GameObject.all.Clear();
			pendingAwake.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
			Application.persistentDataPath = persistentDataPath;
			Directory.CreateDirectory(persistentDataPath);
			Application.ResetScenes();
			PlayerPrefs.Load();
			Input.Reset();
			Time.time = 0; Time.timeScale = 1; Time.deltaTime = frameTime;
			frameCount = 0;
		}

		internal static void QueueAwake(Component c) { if (!pendingAwake.Contains(c)) pendingAwake.Add(c); }
		internal static void QueueDestroy(Object o, float at) { destroys.Add((o, at)); }

		internal static object Guard(Func<object> f)
		{
			bool was = inFrame;
			inFrame = true;
			try { return f(); }
			catch (Exception e) { Debug.LogException(e is System.Reflection.TargetInvocationException t && t.InnerException != null ? t.InnerException : e); return null; }
			finally { inFrame = was; }
		}

		// Runs a piece of host code (a button press, a collider's message) as the engine would.
		public static void Run(Action a) { Guard(() => { a(); return null; }); }

		static IEnumerable<Component> Live()
		{
			return GameObject.all.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray())
				.Where(c => !c.destroyed && c.enableCalled && c is MonoBehaviour);
		}

		public static void Frame()
		{
			bool was = inFrame;
			inFrame = true;
			try
			{
				// Unlike Unity, where deltaTime follows the real time a frame took, every frame
				// here is exactly frameTime long.
				Time.deltaTime = frameTime * Time.timeScale;
				while (pendingAwake.Count > 0)
				{
					Component[] batch = pendingAwake.ToArray();
					pendingAwake.Clear();
					foreach (Component c in batch) if (!c.destroyed && c.gameObject.activeInHierarchy) c.Activate();
				}
				RunStarts();
				// FixedUpdate runs exactly once a frame here, and not at all while timeScale is 0;
				// Unity runs it zero or more times a frame, as fixedDeltaTime steps add up.
				if (Time.timeScale > 0) foreach (Component c in Live()) c.Call("FixedUpdate");
				RunStarts();
				foreach (Component c in Live()) if (!c.destroyed && c.enableCalled) c.Call("Update");
				RunInvokes();
				StepCoroutines();
				foreach (Component c in Live()) if (!c.destroyed && c.enableCalled) c.Call("LateUpdate");
				foreach (var d in destroys.ToArray())
					if (d.at <= Time.time) { destroys.Remove(d); if (d.obj) Object.DestroyNow(d.obj); }
				Application.EndOfFrame();
				PlayerPrefs.Flush();
				Input.keysDown.Clear();
				Time.time += Time.deltaTime;
				frameCount++;
			}
			finally { inFrame = was; }
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		// Runs frames until the condition holds; false if it did not within maxFrames.
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++) { if (condition()) return true; Frame(); }
			return condition();
		}

		static void RunStarts()
		{
			foreach (Component c in Live().ToArray())
				if (!c.started && !c.destroyed && c.enableCalled) { c.started = true; c.Call("Start"); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			if (routine == null) { co.done = true; return co; }
			co.stack.Push(routine);
			coroutines.Add(co);
			Guard(() => { Step(co); return null; });
			return co;
		}

		internal static void StopCoroutines(Component owner)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)owner) { c.done = true; coroutines.Remove(c); }
		}

		static bool Ready(Coroutine co)
		{
			object w = co.waitingFor;
			if (w is WaitForSeconds) return Time.time >= co.resumeAt;
			if (w is Coroutine inner) return inner.done;
			if (w is WWW www) return www.isDone;
			// Any other yielded value, null included, resumes at the next frame's coroutine step;
			// Unity resumes some instructions, such as WaitForEndOfFrame, at other points in the
			// frame.
			return true;
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy || co.steppedFrame == frameCount || !Ready(co)) continue;
				Guard(() => { Step(co); return null; });
			}
		}

		// Moves the coroutine on to its next yield; a yielded IEnumerator runs nested.
		static void Step(Coroutine co)
		{
			co.steppedFrame = frameCount;
			try
			{
				while (co.stack.Count > 0)
				{
					IEnumerator top = co.stack.Peek();
					if (!top.MoveNext()) { co.stack.Pop(); continue; }
					object y = top.Current;
					if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
					co.waitingFor = y;
					if (y is WaitForSeconds s) co.resumeAt = Time.time + s.seconds;
					return;
				}
				co.done = true;
				coroutines.Remove(co);
			}
			catch
			{
				co.done = true;
				coroutines.Remove(co);
				throw;
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time) { invokes.Add((owner, method, Time.time + time)); }

		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (i.at > Time.time) continue;
				invokes.Remove(i);
				if (!i.owner.destroyed) i.owner.Call(i.method);
			}
		}

		// The scene change: every object but the DontDestroyOnLoad ones goes.
		internal static void UnloadScene()
		{
			foreach (GameObject g in GameObject.all.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.keepOnLoad) g.DestroyTree();
		}
	}
}
