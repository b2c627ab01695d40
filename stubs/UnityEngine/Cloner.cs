// Part of the Unity stand-in: Unity's serialization rules as the game relies on them. Instantiate deep-copies a
// hierarchy field by field, re-pointing references inside it to the copies; AddComponent fills the defaults that
// Unity's serializer leaves (empty strings, arrays and lists, created [Serializable] class fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serialization
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

		// Fields that Unity would serialize. In the stand-in's own types every field that is not [NonSerialized] holds state.
		internal static FieldInfo[] Fields(Type type)
		{
			lock(_fields)
			{
				FieldInfo[] result;
				if(_fields.TryGetValue(type, out result)) return result;
				var list = new List<FieldInfo>();
				for(var t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					bool own = t.Assembly == typeof(Object).Assembly;
					foreach(var f in t.GetFields(Flags))
					{
						if(f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
						if(typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
						if(!own && !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
						if(!own && !IsSerializableType(f.FieldType)) continue;
						list.Add(f);
					}
				}
				return _fields[type] = list.ToArray();
			}
		}

		internal static bool IsSerializableType(Type t)
		{
			if(t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if(t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			// A list or array whose elements are themselves lists or arrays counts as serializable
			// here, while Unity's serializer skips nested collections.
			if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if(t.IsGenericType || t.IsInterface || t.IsAbstract) return false;
			if(t.IsValueType) return t.Assembly == typeof(Object).Assembly || t.IsSerializable;
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t);
		}

		static bool IsPlainClass(Type t)
		{
			return t.IsClass && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t) && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
		}

		internal static object Create(Type t)
		{
			if(t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if(t == typeof(string)) return "";
			try { return Activator.CreateInstance(t, true); }
			catch(MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		// Empty strings, arrays and lists and created [Serializable] class fields where the object left them null.
		internal static void ApplyDefaults(object target, int depth = 0)
		{
			if(depth > 7) return;
			foreach(var f in Fields(target.GetType()))
			{
				if(f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
				var value = f.GetValue(target);
				if(value == null && !typeof(Object).IsAssignableFrom(f.FieldType))
				{
					value = Create(f.FieldType);
					f.SetValue(target, value);
					if(IsPlainClass(f.FieldType)) ApplyDefaults(value, depth + 1);
				}
			}
		}
	}

	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if(!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if(source == null)
			{
				var copy = (Object)Serialization.Create(original.GetType());
				var m = new Dictionary<object, object>();
				CopyFields(original, copy, m);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var clone = CloneTree(source, null, map);
			foreach(var pair in map.ToArray())
				if(pair.Key is Component c) CopyFields(c, pair.Value, map);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = position ?? source.transform.position;
			clone.transform.localRotation = rotation ?? source.transform.rotation;
			clone.transform.localScale = source.transform.localScale;
			if(clone.activeInHierarchy) Engine.ActiveChanged(clone, true);
			return original is GameObject ? clone : (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name, true) { layer = source.layer, tag = source.tag, isStatic = source.isStatic };
			go.activeSelfRaw = source.activeSelfRaw;
			map[source] = go;
			foreach(var c in source.components)
			{
				if(c.destroyed) continue;
				var copy = (Component)Serialization.Create(c.GetType());
				if(c is Behaviour b) ((Behaviour)copy).enabledRaw = b.enabledRaw;
				go.Attach(copy);
				map[c] = copy;
			}
			Engine.Register(go);
			if(parent != null) { go.transform.SetParentRaw(parent); }
			foreach(var child in source.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map, int depth = 0)
		{
			foreach(var f in Serialization.Fields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth));
		}

		static object CopyValue(object value, Type type, Dictionary<object, object> map, int depth)
		{
			if(value == null) return null;
			if(value is Object o)
			{
				object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : value;
			}
			var t = value.GetType();
			if(t.IsPrimitive || t.IsEnum || value is string) return value;
			// Copying gives up at a shallower nesting than Unity's serializer, whose limit is ten
			// levels; values deeper than that come back null here.
			if(depth > 7) return null;
			if(value is Array array)
			{
				var copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for(int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), t.GetElementType(), map, depth + 1), i);
				return copy;
			}
			if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach(var item in (IList)value) list.Add(CopyValue(item, t.GetGenericArguments()[0], map, depth + 1));
				return list;
			}
			if(!Serialization.IsSerializableType(t)) return value;
			// The copy takes the value's runtime type, so a subclass instance stays a subclass,
			// unlike Unity's serializer, which rebuilds a plain field as its declared type.
			var result = Serialization.Create(t);
			CopyFields(value, result, map, depth + 1);
			return result;
		}
	}
}
