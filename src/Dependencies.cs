using System;
using System.Collections.Generic;

/// <summary>
/// A registry of single objects by type; Get gives null when nothing was set for that type.
/// </summary>
public static class Dependencies
{
	private static readonly Dictionary<Type, object> objects = new Dictionary<Type, object>();

	public static void Set<T>(T obj) where T : class
	{
		objects[typeof(T)] = obj;
	}

	public static T Get<T>() where T : class
	{
		object obj;
		objects.TryGetValue(typeof(T), out obj);
		return obj as T;
	}
}
