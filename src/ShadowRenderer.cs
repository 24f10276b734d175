/*
 * Renders its disabled camera by hand every frame, in edit mode too, using a replacement shader
 * matched through the RenderType tag. At Start it passes the camera's forward direction to a child
 * projector.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class ShadowRenderer : MonoBehaviour
{
    public Shader ReplaceShader;

    Camera cam;

    Projector projector;

    // Use this for initialization
    void Start()
    {
        cam = GetComponent<Camera>();
        // Disabled so it draws only through RenderWithShader and not in the normal camera pass.
        cam.enabled = false;
        cam.aspect = 1.0f;

        projector = GetComponentInChildren<Projector>();

        // The direction is set once, so rotating the object afterwards does not update the
        // projector.
        Vector4 forwardVec = transform.forward;

        projector.material.SetVector("_ProjectorForward", forwardVec);
    }

    void LateUpdate()
    {
        cam.RenderWithShader(ReplaceShader, "RenderType");
    }
}
