// Part of the Unity stand-in: finds message methods by name up the base-class chain at any access level (most-derived only) and calls them.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly ConcurrentDictionary<(Type, string), MethodInfo[]> _cache = new ConcurrentDictionary<(Type, string), MethodInfo[]>();

		// The overloads of the most-derived class that declares the name.
		internal static MethodInfo[] Find(Type type, string name)
		{
			return _cache.GetOrAdd((type, name), key =>
			{
				for(var t = key.Item1; t != null && t != typeof(object); t = t.BaseType)
				{
					var found = t.GetMethods(Flags).Where(m => m.Name == key.Item2 && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition).ToArray();
					if(found.Length > 0) return found;
				}
				return new MethodInfo[0];
			});
		}

		internal static bool Has(object target, string name) { return Find(target.GetType(), name).Length > 0; }

		static MethodInfo Pick(MethodInfo[] methods, object value, bool hasValue)
		{
			if(hasValue && value != null)
			{
				var m = methods.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(value));
				if(m != null) return m;
			}
			return methods.FirstOrDefault(x => x.GetParameters().Length == 0) ?? methods.FirstOrDefault(x => x.GetParameters().Length == 1 && (value == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
		}

		// Calls the message on one target. Exceptions are logged, as Unity does, unless rethrow is set.
		internal static object Call(object target, string name, object value, bool hasValue, bool rethrow = false)
		{
			var m = Pick(Find(target.GetType(), name), value, hasValue);
			if(m == null) return null;
			object[] args = null;
			if(m.GetParameters().Length == 1)
			{
				var pt = m.GetParameters()[0].ParameterType;
				args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try { return m.Invoke(target, args); }
			catch(TargetInvocationException e)
			{
				if(rethrow) throw e.InnerException;
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static bool TryCall(object target, string name)
		{
			if(!Has(target, name)) return false;
			Call(target, name, null, false);
			return true;
		}

		internal static void Send(GameObject[] targets, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach(var go in targets)
			{
				if(!go.activeInHierarchy) continue;
				foreach(var c in go.components.ToArray())
				{
					if(c.destroyed || !(c is MonoBehaviour)) continue;
					var methods = Find(c.GetType(), name);
					if(methods.Length == 0) continue;
					received = true;
					Call(c, name, value, true);
				}
			}
			if(!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
	}
}
