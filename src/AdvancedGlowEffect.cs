using UnityEngine;

/// <summary>
/// Clones the target's meshes under this object with the effect material on a separate layer, for
/// example for an outline pass.
/// </summary>
public class AdvancedGlowEffect : MonoBehaviour
{
    public string SkipName;
    public Transform Target;
    public Material EffectMaterial;
    public LayerMask AssignLayer;

    // Use this for initialization
    void Start()
    {
        var targetMeshes = Target.GetComponentsInChildren<MeshRenderer>();


        foreach (var m in targetMeshes)
        {
            // The mesh with this name gets no glow copy.
            if (m.gameObject.name == SkipName)
                continue;

            var g = Instantiate(m.gameObject);
            // Only this mesh is copied: its child meshes get copies of their own in this loop.
            for (int i = 0; i < g.transform.childCount; i++)
                Destroy(g.transform.GetChild(i).gameObject);

            g.GetComponent<MeshRenderer>().material = EffectMaterial;
            // The mask selects one layer; its bit number is the layer index.
            g.layer = (int)Mathf.Log(AssignLayer.value, 2);
            // false keeps the local transform, so each copy takes the same local pose under this
            // object.
            g.transform.SetParent(transform, false);
        }
    }
}
