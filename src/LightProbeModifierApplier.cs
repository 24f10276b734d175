/*
 * Brightens every baked light probe in the scene once at Start by adding a uniform ambient colour.
 */
using UnityEngine;

public class LightProbeModifierApplier : MonoBehaviour
{
    [SerializeField]
    private Color addColor = new Color(30f / 255f, 30f / 255f, 30f / 255f, 1f) * 0.5f;

    void Start()
    {
        AddLight();
    }

    private void AddLight()
    {
        var sh = LightmapSettings.lightProbes.bakedProbes;
        var count = LightmapSettings.lightProbes.count;

        for (var i = 0; i < count; i++)
        {
            sh[i].AddAmbientLight(addColor);
        }
        // The edited array is assigned back so the probes take the change.
        LightmapSettings.lightProbes.bakedProbes = sh;
    }
}
