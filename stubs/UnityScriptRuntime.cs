// Stand-in for the UnityScript/Boo runtime (Boo.Lang.Runtime, UnityScript.Lang) that the compiled scripts call:
// only the members that they and the game's classes use.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type type) => value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
		public static bool EqualityOperator(object left, object right) => Equals(left, right);
	}
}

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly ArrayList items = new ArrayList();

		public int length => items.Count;
		public void Add(object item) => items.Add(item);

		public object this[int index]
		{
			get => items[index];
			set { while (items.Count <= index) items.Add(null); items[index] = value; }
		}

		public System.Array ToBuiltin(Type type)
		{
			var result = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) result.SetValue(items[i], i);
			return result;
		}

		public static implicit operator Array(System.Array source)
		{
			var result = new Array();
			foreach (var item in source) result.Add(item);
			return result;
		}

		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}

	public static class UnityRuntimeServices
	{
		class ArrayWalker : IEnumerator
		{
			public Array array;
			public int index = -1, count;
			public object Current => array[index];
			public bool MoveNext() => ++index < count;
			public void Reset() => index = -1;
		}

		public static IEnumerator GetEnumerator(object source) =>
			source is Array a ? new ArrayWalker { array = a, count = a.length } : ((IEnumerable)source).GetEnumerator();

		// Writes back a value-type item that the loop body changed.
		public static void Update(IEnumerator e, object item)
		{
			if (e is ArrayWalker w && item is ValueType && !Equals(w.Current, item)) w.array[w.index] = item;
		}
	}
}
