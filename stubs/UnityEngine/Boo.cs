// Stand-ins for the UnityScript runtime that the converted scripts call: Boo's string joining
// and UnityScript's growable Array.
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>UnityScript's + on two values: joins them as text.</summary>
		public static string op_Addition(object lhs, object rhs) { return string.Concat(lhs, rhs); }
	}
}

namespace UnityScript.Lang
{
	/// <summary>UnityScript's growable array.</summary>
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public Array() { }
		public Array(IEnumerable values) { foreach (object v in values) items.Add(v); }
		public static implicit operator Array(System.Array values) { return new Array(values); }

		public int length { get { return items.Count; } }
		/// <summary>Setting the element at index length appends it.</summary>
		public object this[int index]
		{
			get { return items[index]; }
			set { if (index == items.Count) items.Add(value); else items[index] = value; }
		}
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}
