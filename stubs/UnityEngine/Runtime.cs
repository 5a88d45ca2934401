// Stand-in for the UnityScript and Boo runtime helpers that the converted scripts call
// (Boo.Lang.Runtime.RuntimeServices, UnityScript.Lang.Array/Extensions/UnityBuiltins/
// UnityRuntimeServices): dynamic coercion, equality, truth, string concatenation, the JS array.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
			return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}

		public static bool EqualityOperator(object a, object b)
		{
			if (a is UnityEngine.Object || b is UnityEngine.Object) return a as UnityEngine.Object == b as UnityEngine.Object;
			if (a == null || b == null) return a == null && b == null;
			if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
			return a.Equals(b);
		}

		static bool IsNumber(object o) => o is int || o is float || o is double || o is long || o is short || o is byte;

		public static bool ToBool(object o) => o switch
		{
			null => false,
			UnityEngine.Object u => u,
			bool b => b,
			string s => s.Length > 0,
			_ when IsNumber(o) => Convert.ToDouble(o) != 0,
			_ => true,
		};

		public static string op_Addition(string a, object b) => a + Str(b);
		public static string op_Addition(object a, string b) => Str(a) + b;
		public static string op_Addition(string a, string b) => a + b;
		static string Str(object o) => Convert.ToString(o, CultureInfo.InvariantCulture);

		public static object InvokeBinaryOperator(string op, object a, object b)
		{
			// Only string concatenation is handled in this stub: any other operator, or + on two
			// numbers, throws NotSupportedException, whereas Boo's
			// RuntimeServices.InvokeBinaryOperator also evaluates arithmetic on boxed numbers at
			// run time.
			if (op == "op_Addition" && (a is string || b is string)) return Str(a) + Str(b);
			throw new NotSupportedException(op);
		}
	}
}

namespace Boo.Lang { }

namespace UnityScript.Lang
{
	// The JavaScript-style array of UnityScript: grows as needed, untyped elements.
	public class Array : IEnumerable
	{
		readonly ArrayList items = new ArrayList();
		public Array() { }
		public Array(int capacity) { for (int i = 0; i < capacity; i++) items.Add(null); }
		public object this[int i]
		{
			get => i < items.Count ? items[i] : null;
			set { while (items.Count <= i) items.Add(null); items[i] = value; }
		}
		public int length => items.Count;
		public void Push(object value) => items.Add(value);
		public void Clear() => items.Clear();
		public void Sort() => items.Sort();
		public void Reverse() => items.Reverse();
		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}

	public static class Extensions
	{
		public static int get_length(System.Array a) => a.Length;
		public static int get_length(string s) => s.Length;
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string s) => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;
		public static int parseInt(int i) => i;
		public static float parseFloat(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0;
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object o) => o is IEnumerable e ? e.GetEnumerator() : new object[0].GetEnumerator();
		public static void Update(IEnumerator e, object value) { }
		public static object GetProperty(object target, string name)
		{
			var t = target.GetType();
			return t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public)?.GetValue(target)
				?? t.GetField(name, BindingFlags.Instance | BindingFlags.Public)?.GetValue(target);
		}
	}
}
