using UnityEngine;

/// <summary>
/// Hands one object to a fresh prefab copy: the spawner calls Set, the copy's Start calls Get.
/// </summary>
public class Link : MonoBehaviour
{
	// Private, so Instantiate does not copy it from the prefab.
	private object value;

	public void Set(object obj)
	{
		value = obj;
	}

	public T Get<T>()
	{
		return (T)value;
	}
}
