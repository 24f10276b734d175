using System.Collections.Generic;

/// <summary>
/// Sends each event to every listener of its type.
/// </summary>
public class MeventDispatcher<T>
{
	public static readonly MeventDispatcher<T> Instance = new MeventDispatcher<T>();

	private readonly List<IMeventListener<T>> listeners = new List<IMeventListener<T>>();

	public void AddListener(IMeventListener<T> listener)
	{
		if (!listeners.Contains(listener))
		{
			listeners.Add(listener);
		}
	}

	public void RemoveListener(IMeventListener<T> listener)
	{
		listeners.Remove(listener);
	}

	public void Dispatch(T mevent)
	{
		// Sends over a copy, since a listener may add or remove listeners; one removed meanwhile
		// is skipped.
		foreach (IMeventListener<T> listener in listeners.ToArray())
		{
			if (listeners.Contains(listener))
			{
				listener.OnMevent(mevent);
			}
		}
	}
}
