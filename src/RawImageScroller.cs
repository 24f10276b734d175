/*
 * Scrolls a RawImage's texture sideways by moving its UV rect ScrollDir units per second, keeping
 * the other rect values read at Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class RawImageScroller : MonoBehaviour
{
	public float ScrollDir;

	private RawImage raw;
	private Rect rect;
	
	private void Start()
	{
		raw = GetComponent<RawImage>();
		rect = raw.uvRect;
	}

	private void Update()
	{
		rect.x += ScrollDir * Time.deltaTime;
		raw.uvRect = rect;
	}
}
