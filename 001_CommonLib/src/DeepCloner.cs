using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace CommonLib
{
	/// <summary>
	/// Copies an object graph: every class object, array and list reached from the root is copied
	/// once (shared references stay shared in the copy); strings, values and delegates are kept.
	/// </summary>
	public static class DeepCloner
	{
		private static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		private class RefComparer : IEqualityComparer<object>
		{
			public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
			public int GetHashCode(object obj) { return RuntimeHelpers.GetHashCode(obj); }
		}

		public static T Clone<T>(T root) where T : class
		{
			return (T)Copy(root, new Dictionary<object, object>(new RefComparer()));
		}

		private static object Copy(object obj, Dictionary<object, object> copied)
		{
			if (obj == null) return null;
			Type type = obj.GetType();
			if (type.IsPrimitive || type.IsEnum || obj is string || obj is Delegate || obj is Type) return obj;
			object done;
			if (copied.TryGetValue(obj, out done)) return done;

			Array srcArray = obj as Array;
			if (srcArray != null)
			{
				Array copy = (Array)srcArray.Clone();
				copied[obj] = copy;
				Type elem = type.GetElementType();
				if (!elem.IsPrimitive && !elem.IsEnum && elem != typeof(string) && srcArray.Rank == 1)
					for (int i = 0; i < copy.Length; i++)
						copy.SetValue(Copy(srcArray.GetValue(i), copied), i);
				return copy;
			}

			object clone = s_MemberwiseClone.Invoke(obj, null);
			copied[obj] = clone;
			for (Type t = type; t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.FieldType.IsPrimitive || f.FieldType.IsEnum) continue;
					f.SetValue(clone, Copy(f.GetValue(obj), copied));
				}
			return clone;
		}
	}
}
