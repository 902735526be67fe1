// Stand-in for the UnityScript and Boo runtimes (UnityScript.Lang, Boo.Lang.Runtime) that scripts
// converted from UnityScript still call: only the members they use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>
	/// A growable list of any values; its text is the items joined with ",".
	/// </summary>
	public class Array : IEnumerable
	{
		private readonly List<object> items = new List<object>();

		public Array()
		{
		}

		public Array(IEnumerable values)
		{
			foreach (object value in values)
				items.Add(value);
		}

		public int length { get { return items.Count; } }

		public object this[int index] { get { return items[index]; } set { items[index] = value; } }

		public void Add(object value)
		{
			items.Add(value);
		}

		public void Clear()
		{
			items.Clear();
		}

		public void clear()
		{
			items.Clear();
		}

		public string join(string separator)
		{
			return string.Join(separator, items);
		}

		public string Join(string separator)
		{
			return join(separator);
		}

		/// <summary>
		/// A typed array of the items, each converted to that type.
		/// </summary>
		public System.Array ToBuiltin(Type type)
		{
			System.Array builtin = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++)
				builtin.SetValue(type == typeof(string) ? items[i].ToString() : Convert.ChangeType(items[i], type), i);
			return builtin;
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		public override string ToString()
		{
			return join(",");
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value);
		}

		public static int parseInt(float value)
		{
			return (int)value;
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>
		/// null stays null, a value of the type is returned as it is, any value becomes its text, and any
		/// enumerable becomes a UnityScript Array.
		/// </summary>
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			if (toType == typeof(string))
				return value.ToString();
			if (toType == typeof(UnityScript.Lang.Array) && value is IEnumerable)
				return new UnityScript.Lang.Array((IEnumerable)value);
			return Convert.ChangeType(value, toType);
		}

		public static string op_Addition(string left, object right)
		{
			return left + right;
		}
	}
}
