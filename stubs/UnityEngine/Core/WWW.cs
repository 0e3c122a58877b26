// Stand-in for the engine's WWW: real HTTP through HttpClient in the background; file:// URLs and plain paths read from disk.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : YieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		byte[] data = new byte[0];
		string err;
		public WWW(string url)
		{
			if (url.StartsWith("http://") || url.StartsWith("https://")) task = Task.Run(() => Fetch(url));
			else ReadFile(url.StartsWith("file://") ? url.Substring(7) : url);
		}

		void ReadFile(string path)
		{
			try { data = File.ReadAllBytes(path); }
			catch (Exception e) { err = "Couldn't open file " + path + ": " + e.Message; }
		}

		async Task Fetch(string address)
		{
			try
			{
				using (HttpResponseMessage r = await client.GetAsync(address))
				{
					data = await r.Content.ReadAsByteArrayAsync();
					if ((int)r.StatusCode >= 400) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { err = e.Message; }
		}

		public bool isDone { get { return task == null || task.IsCompleted; } }
		/// <summary>
		/// Unity reports download progress between 0 and 1; here it stays 0 until the request is
		/// done.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
		public string error { get { return isDone ? err : null; } }
		public byte[] bytes { get { return isDone ? data : new byte[0]; } }
		public string text { get { return isDone ? Encoding.UTF8.GetString(data) : ""; } }
		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				return t;
			}
		}
	}
}
