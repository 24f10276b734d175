/*
 * Keeps the camera aimed at the fork tip. It moves the camera to a fixed spot near the player
 * whenever the player gets farther than MoveCameraThreshold, or whenever anything on the Mask
 * layers blocks the line to a point one unit above the player.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CinematicCamera : CameraController
{
    public float MoveCameraThreshold = 10f;
    public LayerMask Mask;

    Player player;

    // Use this for initialization
    void Start()
    {
        player = Dependencies.Get<Player>();
    }

    void LateUpdate()
    {
        // Comparing squared lengths avoids a square root; a threshold of 10 compares against 100.
        if ((player.transform.position - transform.position).sqrMagnitude > MoveCameraThreshold * MoveCameraThreshold)
        {
            ResetCameraPos();
        }

        //raycast from camera to player
        Vector3 castAt = player.transform.position + Vector3.up - transform.position;
        Ray ray = new Ray(transform.position, castAt);
        Debug.DrawRay(ray.origin, castAt);
        if (Physics.Raycast(ray, castAt.magnitude, Mask))
        {
            ResetCameraPos();
        }

        transform.LookAt(player.ForkTipPosition);
    }

    void ResetCameraPos()
    {
        // The spot is 5 units up, 2 units along world left and 5 units along the player's forward.
        transform.position = player.transform.position + Vector3.up * 5f + Vector3.left * 2f + player.transform.forward * 5f;
    }
}
