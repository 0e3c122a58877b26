// Stand-in for the SmartLocalization language manager: key -> text from the language's file, src/Resources/Localization/<code>.txt.
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager
	{
		static LanguageManager instance;
		readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		public static LanguageManager Instance { get { return instance ?? (instance = new LanguageManager()); } }

		// Reads the language's file ("en", "ru"): one "key=text" a line.
		public void ChangeLanguage(string languageCode)
		{
			texts.Clear();
			foreach (string line in Resources.Load<TextAsset>("Localization/" + languageCode).text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).TrimEnd('\r');
			}
		}

		// A key the language doesn't hold gives null.
		public string GetTextValue(string key)
		{
			string text;
			return texts.TryGetValue(key, out text) ? text : null;
		}
	}
}
