// Stand-in for the Boo language runtime: the callable interface and the RuntimeServices helpers
// that the code converted from UnityScript calls for equality, truth, coercion, late-bound calls
// and string concatenation.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Boo.Lang
{
	// An object that can be called with a list of arguments.
	public interface ICallable
	{
		object Call(object[] args);
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Boo's ==: engine objects compare as the engine does (a destroyed object equals null),
		// numbers compare by value across their types, anything else with Equals.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is UnityEngine.Object || rhs is UnityEngine.Object)
			{
				// Something that is not an engine object is never equal to one.
				if ((lhs != null && !(lhs is UnityEngine.Object)) || (rhs != null && !(rhs is UnityEngine.Object)))
					return false;
				return (UnityEngine.Object)lhs == (UnityEngine.Object)rhs;
			}
			if (lhs == rhs)
				return true;
			if (lhs == null || rhs == null)
				return false;
			if (IsNumeric(lhs) && IsNumeric(rhs))
			{
				if (lhs is float || lhs is double || rhs is float || rhs is double)
					return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
				return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
			}
			return lhs.Equals(rhs);
		}

		// Boo's truth: null is false, numbers are true when not 0, strings when not empty, engine
		// objects when they are not destroyed, anything else is true.
		public static bool ToBool(object value)
		{
			if (value == null)
				return false;
			if (value is bool)
				return (bool)value;
			if (value is UnityEngine.Object)
				return (bool)(UnityEngine.Object)value;
			if (IsNumeric(value))
				return Convert.ToDouble(value) != 0;
			if (value is string)
				return ((string)value).Length > 0;
			return true;
		}

		// A boxed number as a float; anything else is an InvalidCastException.
		public static float UnboxSingle(object value)
		{
			if (value is float)
				return (float)value;
			if (value != null && IsNumeric(value))
				return Convert.ToSingle(value);
			throw new InvalidCastException("Cannot unbox " + (value == null ? "null" : value.GetType().ToString()) + " as float");
		}

		// Converts value to toType: null stays null, an instance of the type is returned as it is,
		// numbers convert to other number types, and an enumerable gives its enumerator.
		public static object Coerce(object value, Type toType)
		{
			if (value == null)
				return null;
			if (toType.IsInstanceOfType(value))
				return value;
			if (IsNumeric(value) && IsNumericType(toType))
				return Convert.ChangeType(value, toType);
			if (toType == typeof(IEnumerator) && value is IEnumerable)
				return ((IEnumerable)value).GetEnumerator();
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
		}

		// Calls the instance method called name on target (public or not, declared on its type or
		// a base type) that takes as many arguments as args holds.
		public static object Invoke(object target, string name, object[] args)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo found = null;
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == name && Accepts(method.GetParameters(), args))
					{
						found = method;
						break;
					}
				}
				if (found == null)
					continue;
				ParameterInfo[] parameters = found.GetParameters();
				object[] values = new object[args.Length];
				for (int i = 0; i < args.Length; i++)
					values[i] = Coerce(args[i], parameters[i].ParameterType);
				try
				{
					return found.Invoke(target, values);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					throw;
				}
			}
			throw new MissingMethodException(target.GetType().ToString(), name);
		}

		// String concatenation, where null counts as "".
		public static string op_Addition(object lhs, string rhs)
		{
			return (lhs == null ? "" : lhs.ToString()) + rhs;
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + (rhs == null ? "" : rhs.ToString());
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		static bool Accepts(ParameterInfo[] parameters, object[] args)
		{
			if (parameters.Length != args.Length)
				return false;
			for (int i = 0; i < args.Length; i++)
			{
				Type type = parameters[i].ParameterType;
				if (args[i] == null ? (type.IsValueType && Nullable.GetUnderlyingType(type) == null) : !type.IsInstanceOfType(args[i]) && !(IsNumeric(args[i]) && IsNumericType(type)))
					return false;
			}
			return true;
		}

		static bool IsNumeric(object value)
		{
			return value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
				|| value is long || value is ulong || value is float || value is double || value is decimal;
		}

		static bool IsNumericType(Type type)
		{
			return type == typeof(sbyte) || type == typeof(byte) || type == typeof(short) || type == typeof(ushort) || type == typeof(int) || type == typeof(uint)
				|| type == typeof(long) || type == typeof(ulong) || type == typeof(float) || type == typeof(double) || type == typeof(decimal);
		}
	}
}
