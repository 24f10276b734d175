/*
 * Tints renderers with the baked lightmap colour found beneath a set of ray casters. Start waits a
 * frame and can add child renderers that have a _Color property. It then gives each distinct
 * shared material one instance, which all renderers of that material share, so one colour write
 * reaches all of them. Update runs at most once per UpdateInterval seconds: it casts a ray from
 * each caster, samples the lightmap at each mesh-collider hit and averages the samples. It raises
 * dark averages to a minimum and fades the current colour toward the average. UpdateLight scales
 * and clamps the colour, then writes it into every instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LightmapLightApproximatorV2 : MonoBehaviour
{

	public List<Renderer> AffectedRenderers;
	public bool AffectAllChildren = false;
	public List<Transform> RayCasterTransforms;
	public Vector3 RayDirection = new Vector3(0, -1, 0);
	public float RayMaxDistance = 3f;
	public float UpdateInterval = 0.0f;
	public LayerMask Mask = ~0;

	public float IntensityMul = 1.5f;
	public float IntensityMulPC = 1f;
	public float FadeSpeed = 0.5f;
	public float MinBrightness = 0.1f;

	[SerializeField]
	private List<Material> materialInstances = new List<Material>();

	[SerializeField]
	private Color avgLight = Color.white * 0.8f;

	private Color lightmapColor = Color.white;
	private float time = 0f;

	private RaycastHit raycastHit;

	IEnumerator Start ()
	{
		yield return null;

		lightmapColor = avgLight;

		if (AffectAllChildren)
		{
			var rends = GetComponentsInChildren<Renderer>();
			foreach (var rend in rends)
			{
				if (!rend.sharedMaterial.HasProperty("_Color"))
				{
					continue;
				}

				AffectedRenderers.Add(rend);
			}
		}

		// Groups renderers by shared material so that each material gets exactly one instance.
		Dictionary<Material, List<Renderer>> matRends = new Dictionary<Material, List<Renderer>>();

		foreach (var rend in AffectedRenderers)
		{
			if (rend == null)
			{
				continue;
			}

			if (!matRends.ContainsKey(rend.sharedMaterial))
			{
				matRends[rend.sharedMaterial] = new List<Renderer>();
			}

			matRends[rend.sharedMaterial].Add(rend);
		}

		foreach (var mat in matRends.Keys)
		{
			var rends = matRends[mat];

			// Reading .material creates an instance for this first renderer; the loop then puts
			// the whole group on that same instance.
			var instance = rends[0].material;


			foreach (var rend in rends)
			{
				rend.sharedMaterial = instance;
			}

			materialInstances.Add(instance);
		}

	}
	void Update ()
	{
		time += Time.deltaTime;
		// With an UpdateInterval of 0, sampling runs every frame.
		if(time < UpdateInterval)
		{
			return;
		}

		time = 0f;


		avgLight = Color.black;
		int count = 0;
		for (int i = 0; i < RayCasterTransforms.Count; i++)
		{

			if (Physics.Raycast(RayCasterTransforms[i].position, RayDirection, out raycastHit, RayMaxDistance, Mask.value))
			{
				var meshCollider = raycastHit.collider as MeshCollider;
				var rend = raycastHit.collider.GetComponent<Renderer>();

				// Only mesh colliders give lightmap coordinates. The lightmap index is also
				// checked against the loaded lightmaps.
				if (rend != null && meshCollider != null && rend.lightmapIndex >= 0 && rend.lightmapIndex < LightmapSettings.lightmaps.Length)
				{
					var lightMapData = LightmapSettings.lightmaps[rend.lightmapIndex];
					var lightTexture = lightMapData.lightmapFar;
					
					var textCoordinates = raycastHit.lightmapCoord;
					// Converts UV to pixels; for example, (0.5, 0.25) on a 1024x1024 map samples
					// pixel (512, 256).
					textCoordinates.x *= lightTexture.width;
					textCoordinates.y *= lightTexture.height;
					var c = lightTexture.GetPixel((int)textCoordinates.x, (int)textCoordinates.y);

					avgLight += c;
					++count;
				}

			}
		}


		// If no ray found a lightmap, the current colour is kept unchanged.
		if (count > 0)
		{
			avgLight /= count;

			// A dark average becomes flat grey at MinBrightness on the three colour channels; its
			// alpha stays the averaged value.
			if (avgLight.grayscale < MinBrightness)
			{
				avgLight.r = MinBrightness;
				avgLight.g = MinBrightness;
				avgLight.b = MinBrightness;
			}

			// FadeSpeed is a fraction per update, not per second; 0.5 moves halfway each update.
			lightmapColor = Color.Lerp(lightmapColor, avgLight, FadeSpeed);
			UpdateLight(lightmapColor);
		}
	}

	public void UpdateLight(Color color)
	{
		// Alpha is scaled too before clamping; for example, 0.8 x 1.5 = 1.2 clamps to 1.
		var c = color * IntensityMul;

		c.r = Mathf.Clamp01(c.r);
		c.g = Mathf.Clamp01(c.g);
		c.b = Mathf.Clamp01(c.b);
		c.a = Mathf.Clamp01(c.a);

		foreach (var mat in materialInstances)
		{
			mat.color = c;
		}
	}
}
