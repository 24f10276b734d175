using UnityEngine;

/// <summary>
/// First-person view that copies a mounted transform every frame after movement.
/// </summary>
public class FPVCamera : CameraController
{
    public Transform CamPosition;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void LateUpdate()
    {
        transform.position = CamPosition.position;
        transform.rotation = CamPosition.rotation;
    }
}
