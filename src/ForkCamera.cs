/*
 * Follows a point offset in the fork's local space and looks at the fork tip. It eases toward the
 * point while farther than EaseDistThreshold, and snaps onto it once closer.
 */
using UnityEngine;

public class ForkCamera : CameraController {
    public Vector3 CameraOffset = new Vector3(-1, 2, 0.5f);
    public float EaseDistThreshold = 0.1f;

    Player player;

    // Use this for initialization
    void Start () {
        player = Dependencies.Get<Player>();
    }
	
	// Update is called once per frame
    void LateUpdate()
    {
        var targetPosition = player.Fork.transform.TransformPoint(CameraOffset);

        if ((targetPosition - transform.position).sqrMagnitude > EaseDistThreshold * EaseDistThreshold)
        {
            // Each frame closes 5 x deltaTime of the gap, about 8% at 60 fps.
            transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * 5f); //ease to position
        }
        else
        {
            transform.position = targetPosition;
        }

        transform.LookAt(player.ForkTipPosition);
    }
}
