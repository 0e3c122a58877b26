// Stand-in for the engine's Application and scene loading (UnityEngine.SceneManagement too); the build's scene list is read from ProjectSettings/EditorBuildSettings.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer, LinuxPlayer }
	public enum SystemLanguage { English, Russian }

	public class AsyncOperation : YieldInstruction
	{
		internal int scene;
		public bool allowSceneActivation = true;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public sealed class Application
	{
		/// <summary>
		/// Unity sets this read-only path per platform; here it is a settable field under the temp
		/// folder, replaced by EngineHost.Reset.
		/// </summary>
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "persistent");
		public static string dataPath = FindDataPath();
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
		public static bool isMobilePlatform;
		/// <summary>
		/// Unity's is read-only and reports the real platform; here it is a settable field fixed to
		/// LinuxPlayer.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string version = "1.0";
		public static string lastOpenedURL;

		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get { return SceneName(loadedLevel); } }
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static string[] scenes;

		// src/ plays the part of the Assets folder: found beside Assembly-CSharp.csproj above the program.
		static string FindDataPath()
		{
			for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "Assembly-CSharp.csproj"))) return Path.Combine(d.FullName, "src");
			return Path.Combine(Directory.GetCurrentDirectory(), "src");
		}

		static string[] Scenes()
		{
			if (scenes == null)
				scenes = File.ReadAllLines(Path.Combine(dataPath, "..", "ProjectSettings", "EditorBuildSettings.txt"))
					.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToArray();
			return scenes;
		}
		internal static string SceneName(int index) { return index >= 0 && index < Scenes().Length ? Scenes()[index] : ""; }
		internal static int SceneIndex(string name)
		{
			int i = Array.IndexOf(Scenes(), name);
			// An unknown name throws here, where Unity logs an error and loads nothing.
			if (i < 0) throw new ArgumentException("Scene '" + name + "' is not in the build's scene list");
			return i;
		}

		internal static void ResetScenes() { loads.Clear(); loadedLevel = 0; }

		public static void LoadLevel(int index)
		{
			SceneName(index);
			if (!EngineHost.inFrame) { Activate(index); return; }
			loads.Add(new AsyncOperation { scene = index, progress = 0.9f });
		}
		public static void LoadLevel(string name) { LoadLevel(SceneIndex(name)); }
		public static AsyncOperation LoadLevelAsync(int index)
		{
			var op = new AsyncOperation { scene = index };
			loads.Add(op);
			return op;
		}
		public static AsyncOperation LoadLevelAsync(string name) { return LoadLevelAsync(SceneIndex(name)); }

		// A load moves on each frame; progress holds at 0.9 until allowSceneActivation.
		internal static void EndOfFrame()
		{
			if (loads.Count == 0) return;
			AsyncOperation op = loads[0];
			op.progress = Math.Min(0.9f, op.progress + 0.3f);
			if (op.progress < 0.9f || !op.allowSceneActivation) return;
			loads.RemoveAt(0);
			Activate(op.scene);
			op.progress = 1;
			op.isDone = true;
		}

		static void Activate(int index)
		{
			EngineHost.UnloadScene();
			loadedLevel = index;
			Debug.Log("Scene " + index + " (" + SceneName(index) + ") activated");
		}

		/// <summary>
		/// Only records the URL; Unity opens it in the browser or a matching app.
		/// </summary>
		public static void OpenURL(string url) { lastOpenedURL = url; }

		// There is no renderer: the screenshot is a blank frame of the screen's size.
		public static void CaptureScreenshot(string filename, int superSize = 1)
		{
			string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, BlankImage.Png(Screen.width * Math.Max(1, superSize), Screen.height * Math.Max(1, superSize)));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// The scripts import this namespace; scenes load through Application.
	public static class SceneManager { }
}
