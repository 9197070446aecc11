// Stand-in for Unity's serializer as the game meets it: inspector-field defaults on AddComponent, the copy
// of serialized fields on Instantiate (with references inside the copied hierarchy pointed at the copies),
// and SendMessage's method lookup.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serialization
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> s_Cache = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] result;
			if (s_Cache.TryGetValue(type, out result)) return result;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(Fields))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly && !f.IsLiteral && IsSerializable(f.FieldType))
						list.Add(f);
			return s_Cache[type] = list.ToArray();
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			// This test recurses, so nested containers such as int[][] or List<List<int>> count as
			// serializable here, unlike Unity, whose serializer skips jagged arrays and nested
			// container types.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
			if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			return t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		static object DefaultFor(Type t)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (typeof(Object).IsAssignableFrom(t) || t.IsValueType) return null;
			var o = Activator.CreateInstance(t);
			ApplyDefaults(o);
			return o;
		}

		internal static void ApplyDefaults(object target)
		{
			foreach (var f in SerializedFields(target.GetType()))
				if (!f.FieldType.IsValueType && !typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(target) == null)
					f.SetValue(target, DefaultFor(f.FieldType));
		}

		internal static MonoBehaviour CopyBehaviour(MonoBehaviour src)
		{
			var copy = (MonoBehaviour)Activator.CreateInstance(src.GetType(), true);
			CopyFields(src, copy);
			copy.m_Enabled = src.m_Enabled;
			return copy;
		}

		static void CopyFields(object src, object dst)
		{
			foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, DeepCopy(f.GetValue(src)));
		}

		static object DeepCopy(object v)
		{
			if (v == null || v is string || v is Object || v.GetType().IsValueType) return v;
			if (v is Array a)
			{
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(DeepCopy(a.GetValue(i)), i);
				return copy;
			}
			if (v is IList list)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in list) copy.Add(DeepCopy(e));
				return copy;
			}
			// The copy is built from the value's runtime type, so a derived instance held in a
			// base-typed field stays derived here, unlike Unity's default serialization, which
			// rebuilds a plain class field as its declared type.
			var o = Activator.CreateInstance(v.GetType());
			CopyFields(v, o);
			return o;
		}

		// Points references to objects inside the copied hierarchy at their copies.
		internal static void Remap(object target, Dictionary<object, object> map)
		{
			foreach (var f in SerializedFields(target.GetType()))
			{
				object v = f.GetValue(target), mapped;
				if (v is Object && map.TryGetValue(v, out mapped)) f.SetValue(target, mapped);
				else if (v is IList list && !(v is string))
				{
					for (int i = 0; i < list.Count; i++)
					{
						object e = list[i];
						if (e is Object && map.TryGetValue(e, out mapped)) list[i] = mapped;
						else if (e != null && !(e is Object) && !e.GetType().IsValueType && !(e is string)) Remap(e, map);
					}
				}
				else if (v != null && !(v is Object) && !v.GetType().IsValueType && !(v is string)) Remap(v, map);
			}
		}
	}

	internal static class Messages
	{
		const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static MethodInfo Find(Type type, string name, object arg, bool hasArg)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var candidates = t.GetMethods(Methods).Where(m => m.Name == name).ToArray();
				if (candidates.Length == 0) continue;
				if (hasArg)
				{
					foreach (var m in candidates)
					{
						var ps = m.GetParameters();
						if (ps.Length == 1 && Fits(ps[0].ParameterType, arg)) return m;
					}
				}
				foreach (var m in candidates) if (m.GetParameters().Length == 0) return m;
				if (!hasArg) foreach (var m in candidates) if (m.GetParameters().Length == 1) return m;
			}
			return null;
		}

		static bool Fits(Type p, object arg)
		{
			if (arg == null) return !p.IsValueType;
			if (p.IsInstanceOfType(arg)) return true;
			if (arg is int && (p == typeof(float) || p == typeof(double) || p == typeof(long))) return true;
			if (arg is float && p == typeof(double)) return true;
			if (arg is int && p.IsEnum) return true; // an animation event's int fills an enum parameter
			return false;
		}

		static object Convert(Type p, object arg)
		{
			if (arg == null || p.IsInstanceOfType(arg)) return arg;
			if (p.IsEnum) return Enum.ToObject(p, arg);
			return System.Convert.ChangeType(arg, p);
		}

		// Calls a method by name on one behaviour; returns what it returned.
		internal static object Invoke(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			object result;
			TryInvoke(mb, name, arg, hasArg, out result);
			return result;
		}

		internal static bool TryInvoke(MonoBehaviour mb, string name, object arg, bool hasArg, out object result)
		{
			result = null;
			var m = Find(mb.GetType(), name, arg, hasArg);
			if (m == null) return false;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { hasArg ? Convert(ps[0].ParameterType, arg) : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { result = m.Invoke(mb, args); }
			catch (Exception e) { Engine.LogException(e); }
			return true;
		}

		internal static void InvokeAny(object target, string name)
		{
			var m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) return;
			try { m.Invoke(target, null); }
			catch (Exception e) { Engine.LogException(e); }
		}

		internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			if (!go.activeInHierarchy) return;
			bool found = false;
			foreach (var mb in go.m_Components.OfType<MonoBehaviour>().ToArray())
			{
				if (mb.m_Destroyed) continue;
				object ignored;
				found |= TryInvoke(mb, name, arg, hasArg, out ignored);
			}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
	}
}
