// Stand-in for the Boo runtime that compiled UnityScript calls: Boo.Lang.List and RuntimeServices' dynamic operators.
using System;
using System.Globalization;

namespace Boo.Lang
{
	// Named only by a using alias in ControllerStates.
	public class List { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// A string on either side concatenates; numbers add in the wider type (int+int int, int+float float, double wins).
		public static object op_Addition(object lhs, object rhs)
		{
			if (lhs is string || rhs is string) return string.Concat(lhs, rhs);
			IConvertible a = (IConvertible)lhs, b = (IConvertible)rhs;
			TypeCode t = (TypeCode)Math.Max((int)a.GetTypeCode(), (int)b.GetTypeCode());
			if (t == TypeCode.Double || t == TypeCode.Decimal) return a.ToDouble(null) + b.ToDouble(null);
			if (t == TypeCode.Single) return a.ToSingle(null) + b.ToSingle(null);
			if (t >= TypeCode.Int64) return a.ToInt64(null) + b.ToInt64(null);
			return a.ToInt32(null) + b.ToInt32(null);
		}

		// Numbers compare by value across types (1 == 1.0f), anything else by Equals.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null || rhs == null) return lhs == rhs;
			if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		public static int UnboxInt32(object value) { return Convert.ToInt32(value, CultureInfo.InvariantCulture); }

		static bool IsNumber(object o)
		{
			TypeCode t = Type.GetTypeCode(o.GetType());
			return t >= TypeCode.SByte && t <= TypeCode.Decimal;
		}
	}
}
