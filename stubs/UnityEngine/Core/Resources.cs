// Stand-in for the engine's Resources and TextAsset: loads files under src/Resources/ by path without extension.
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	public sealed class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		// Images load as textures, other files as text; a missing resource is null.
		public static Object Load(string path, System.Type type)
		{
			string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault(f => !f.EndsWith(".meta"));
			if (file == null) return null;
			byte[] data = File.ReadAllBytes(file);
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Object result;
			if ((ext == ".png" || ext == ".jpg") && !typeof(TextAsset).IsAssignableFrom(type))
			{
				var t = new Texture2D(2, 2);
				t.LoadImage(data);
				result = t;
			}
			else result = new TextAsset { bytes = data };
			result.name = Path.GetFileNameWithoutExtension(file);
			return type.IsInstanceOfType(result) ? result : null;
		}
	}
}
