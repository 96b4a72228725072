// Stand-in for the UnityScript language runtime: the helpers that the code converted from
// UnityScript calls for its foreach loops, typeof and parseInt.
using System;
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static readonly IEnumerator EmptyEnumerator = new object[0].GetEnumerator();

		// What a foreach walks: the enumerator of a collection, an enumerator itself, nothing for
		// null.
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null)
				return EmptyEnumerator;
			if (obj is IEnumerable)
				return ((IEnumerable)obj).GetEnumerator();
			if (obj is IEnumerator)
				return (IEnumerator)obj;
			throw new ArgumentException("Cannot iterate over " + obj.GetType());
		}

		public static Type GetTypeOf(object obj)
		{
			return obj.GetType();
		}

		// Called after a foreach body assigns its loop variable. UnityScript writes the value back
		// only into arrays of value types and its own Array class; the code here walks lists,
		// dictionaries and transforms of objects, whose loop variable is the element itself, so
		// there is nothing to write back.
		public static void Update(IEnumerator e, object newValue)
		{
		}
	}

	public static class UnityBuiltins
	{
		// Drops the fraction.
		public static int parseInt(float value)
		{
			return (int)value;
		}

		public static int parseInt(string value)
		{
			return int.Parse(value, CultureInfo.InvariantCulture);
		}
	}
}
