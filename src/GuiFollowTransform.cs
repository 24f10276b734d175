/*
 * Pins a UI element over a world object each frame, and can shrink it as the object gets farther
 * from the main camera.
 */
using UnityEngine;

public class GuiFollowTransform : MonoBehaviour
{
	public Transform Follow;
	public bool DoDistanceScale;
	public Vector2 GuiScale = new Vector2(1.0f, 0.5f);
	public Vector2 DistanceRange = new Vector2(1.0f, 10.0f);

	private RectTransform rectForm;
	private RectTransform canvasRectT;
	
	void Start()
	{
		rectForm = GetComponent<RectTransform>();
		canvasRectT = GetComponentInParent<Canvas>().GetComponent<RectTransform>();
	}
	
	void Update()
	{
		if (Follow != null)
		{
			Vector3 screenPos = Camera.main.WorldToViewportPoint(Follow.position);
			// Viewport 0..1 becomes -0.5..0.5 and then canvas units, so the result is an offset
			// from the canvas centre.
			screenPos.x -= 0.5f;
			screenPos.y -= 0.5f;
			screenPos.x *= canvasRectT.sizeDelta.x;
			screenPos.y *= canvasRectT.sizeDelta.y;

			rectForm.anchoredPosition = screenPos;

			if (DoDistanceScale)
			{
				float distScale = screenPos.z;

				distScale = Mathf.Clamp(distScale, DistanceRange.x, DistanceRange.y);
				// z is the camera distance; e.g. with range 1..10, a distance of 5.5 gives 0.5,
				// which gives a scale of 0.75 with the default GuiScale.
				distScale = (distScale - DistanceRange.x) / (DistanceRange.y - DistanceRange.x);

				float size = Mathf.Lerp(GuiScale.x, GuiScale.y, distScale);
				rectForm.localScale = Vector3.one * size;
			}
		}
	}
	
}
