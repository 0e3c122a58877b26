// Stand-in for the UnityScript runtime library: the dynamic Array and parseInt/parseFloat.
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;

namespace UnityScript.Lang
{
	// A list of objects as UnityScript's Array: new Array(n) holds n empty slots, and setting an index past the end grows it.
	public class Array : ArrayList
	{
		public Array() { }
		public Array(int length) { for (int i = 0; i < length; i++) Add(null); }
		public Array(params object[] items) : base(items) { }

		public int length { get { return Count; } }

		public override object this[int index]
		{
			get { return base[index]; }
			set { while (Count <= index) Add(null); base[index] = value; }
		}
	}

	public static class UnityBuiltins
	{
		// The leading number of the text counts ("12.7" gives 12, "3px" gives 3); a text without one, blank or null gives 0.
		public static int parseInt(string value)
		{
			Match m = Regex.Match(value ?? "", @"^\s*[-+]?\d+");
			return m.Success ? int.Parse(m.Value, CultureInfo.InvariantCulture) : 0;
		}

		public static float parseFloat(string value)
		{
			Match m = Regex.Match(value ?? "", @"^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?");
			return m.Success ? float.Parse(m.Value, NumberStyles.Float, CultureInfo.InvariantCulture) : 0;
		}

		public static float parseFloat(float value) { return value; }
	}
}
