/*
 * Follows the player from an offset that horizontal swipes turn in 90-degree steps around the
 * vertical axis. Update watches touches: a touch that begins near the screen centre and off the
 * steering wheel is tracked by its finger id, and when that finger lifts, a mostly horizontal
 * swipe longer than the threshold turns the offset. LateUpdate eases the camera toward the turned
 * offset and eases its look-at point toward the fork tip. When the camera is too far away, both
 * snap into place instead of easing.
 */
using UnityEngine;

public class ChaseCamera : CameraController
{
    [Header("Speeds")]
    public float MoveSpeed = 2.0f;
    public float LookAtMoveSpeed = 2.0f;

    [Header("Offsets")]
    public Vector3 PositionOffset = new Vector3(0f, 2f, -2f);
    public float YRotationOffset = 0f;

    [Header("Other")]
    public float SkipDistance = 100;
    public float MinYPos = 0.1f;

    [Header("Input")]
    public float SwipeCenterRadius = 0.2f;
    public float SwipeDistanceThreashold = 0.1f;

    Player player;
    devm.input.TouchInput touchInput;
    Vector2 inputScale;


    Vector2 touchDownAt;
    Vector3 lookAtPos;
    Transform trans;

    int touchId;

    SteeringWheel steeringWheel;

    // Use this for initialization
    void Start()
    {
        player = Dependencies.Get<Player>();

        touchInput = Dependencies.Get<devm.input.TouchInput>();

        steeringWheel = Dependencies.Get<SteeringWheel>();


        // These multipliers scale pixel coordinates into the 0..1 range. They are taken once in
        // Start, so they keep the screen size from that moment.
        inputScale = new Vector2(1.0f / Screen.width, 1.0f / Screen.height);

        lookAtPos = player.ForkTipPosition;
        trans = transform;
    }

    void OnEnable()
    {
        // OnEnable also runs before Start on first activation, while player is still null. On
        // later re-enables, the look-at point restarts at the fork tip.
        if (player != null)
        {
            lookAtPos = player.ForkTipPosition;
        }

        // -1 marks that no swipe is being tracked.
        touchId = -1;
    }

    /// <summary>
    /// Gives coordinates centred on the screen, each axis in -0.5..0.5. For example, on a 1000x800
    /// screen, (750, 400) becomes (0.25, 0).
    /// </summary>
    Vector2 ToCentered(Vector2 pos)
    {
        pos.x *= inputScale.x;
        pos.y *= inputScale.y;

        pos.x -= 0.5f;
        pos.y -= 0.5f;

        return pos;
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < touchInput.TouchCount; ++i)
        {
            var touch = touchInput.Touches[i];

            if (touch.Phase == TouchPhase.Began)
            {
                var pos = ToCentered(touch.Position);

                // The radius is measured in these per-axis normalised units, so the accepted area
                // stretches with the screen's shape.
                if (pos.magnitude < SwipeCenterRadius && !steeringWheel.IsTouchOverWheel(touch.Position))
                {
                    touchDownAt = pos;
                    touchId = touch.FingerId;
                }
            }
            else if (touch.Phase == TouchPhase.Ended)
            {
                if (touch.FingerId == touchId)
                {
                    var pos = ToCentered(touch.Position);
                    var diff = pos - touchDownAt;

                    // A swipe counts when 1.25 times the horizontal movement exceeds the vertical
                    // movement and the whole length passes the threshold. For example, a diff of
                    // (0.2, 0.1) passes because 0.1 < 0.25 and its length of about 0.22 is above
                    // 0.1, so the offset turns +90.
                    if (Mathf.Abs(diff.y) < Mathf.Abs(diff.x * 1.25f) && diff.magnitude > SwipeDistanceThreashold)
                    {
                        YRotationOffset += (diff.x > 0 ? 90 : -90);
                    }

                    touchId = -1;
                }
            }
        }
    }

    void LateUpdate()
    {
        var playerTrans = player.transform;

        if (Vector3.Distance(playerTrans.position, trans.position) > SkipDistance)
        {
            // The camera jumps to twice the offset, and the look-at point resets, instead of
            // easing across the large gap.
            trans.position = playerTrans.TransformPoint(PositionOffset * 2f);

            lookAtPos = player.ForkTipPosition;
        }


        Vector3 offset = Quaternion.AngleAxis(YRotationOffset, Vector3.up) * PositionOffset;
        // The camera rises by a third of the fork tip's height above the player, so it climbs as
        // the fork lifts.
        offset.y += (player.ForkTipPosition.y - playerTrans.position.y) * 0.33f;


        Vector3 targetPos = playerTrans.TransformPoint(offset);

        // Each frame the camera covers MoveSpeed*deltaTime of the remaining gap, for example about
        // 3.3% at speed 2 and 60 fps.
        trans.position += (targetPos - trans.position) * MoveSpeed * Time.deltaTime;

        // The camera is held above MinYPos unless the target point itself is below -1.
        if (trans.position.y < MinYPos && targetPos.y > -1f)
        {
            Vector3 pos = trans.position;
            pos.y = MinYPos;
            trans.position = pos;
        }

        // The look-at point eases the same way, so the camera's aim lags the fork tip slightly.
        lookAtPos += (player.ForkTipPosition - lookAtPos) * LookAtMoveSpeed * Time.deltaTime;

        trans.LookAt(lookAtPos);
    }
}
