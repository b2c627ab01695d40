using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Finds components by an interface type, which GetComponents cannot do in this Unity version:
/// every component is fetched and the ones that implement T are kept, in component order.
/// </summary>
public static class GameObjectExtensions
{
	/// <summary>
	/// The components on this object that implement T.
	/// </summary>
	public static T[] GetInterfaces<T>(this GameObject go) where T : class
	{
		List<T> found = new List<T>();
		AddInterfaces(go, found);
		return found.ToArray();
	}

	/// <summary>
	/// Like GetComponentsInChildren: this object and all its descendants, active ones only.
	/// </summary>
	public static T[] GetInterfacesInChildren<T>(this GameObject go) where T : class
	{
		return GetInterfacesInChildren<T>(go, null);
	}

	/// <summary>
	/// As above, leaving out the one instance exclude.
	/// </summary>
	public static T[] GetInterfacesInChildren<T>(this GameObject go, object exclude) where T : class
	{
		List<T> found = new List<T>();
		foreach(Component c in go.GetComponentsInChildren<Component>())
		{
			T t = c as T;
			if(t != null && !ReferenceEquals(c, exclude))
			{
				found.Add(t);
			}
		}
		return found.ToArray();
	}

	/// <summary>
	/// The components on the direct children of this object, not on the object itself.
	/// </summary>
	public static T[] GetInterfacesInImmediateChildren<T>(this GameObject go) where T : class
	{
		List<T> found = new List<T>();
		foreach(Transform child in go.transform)
		{
			AddInterfaces(child.gameObject, found);
		}
		return found.ToArray();
	}

	/// <summary>
	/// Walks the whole hierarchy under this object, itself included; unlike GetInterfacesInChildren
	/// it includes inactive objects.
	/// </summary>
	public static T[] GetInterfacesInChildrenRecursively<T>(this GameObject go) where T : class
	{
		List<T> found = new List<T>();
		AddInterfacesRecursively(go.transform, found);
		return found.ToArray();
	}

	/// <summary>
	/// Runs every IAction on this object with param; their results are ignored.
	/// </summary>
	public static void RunActions(this GameObject go, object param)
	{
		foreach(IAction action in go.GetInterfaces<IAction>())
		{
			action.DoAction(param);
		}
	}

	static void AddInterfacesRecursively<T>(Transform t, List<T> found) where T : class
	{
		AddInterfaces(t.gameObject, found);
		foreach(Transform child in t)
		{
			AddInterfacesRecursively(child, found);
		}
	}

	static void AddInterfaces<T>(GameObject go, List<T> found) where T : class
	{
		foreach(Component c in go.GetComponents<Component>())
		{
			T t = c as T;
			if(t != null)
			{
				found.Add(t);
			}
		}
	}
}
