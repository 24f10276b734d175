using UnityEngine;

namespace devm
{
	/// <summary>
	/// Drives the forklift from the levers and the wheel. There is no physics, so it moves its own
	/// transform and the fork carriage.
	/// </summary>
	public class ForkliftController : BaseController
	{
		public JoyStick DriveLever;
		public JoyStick ForkLever;
		public SteeringWheel Wheel;
		public Transform Fork;

		[Header("Driving")]
		public float MaxSpeed = 6.0f;
		public float TurnDegreesPerMeter = 25.0f;
		public float WheelRadius = 0.2f;

		[Header("Fork")]
		public float ForkSpeed = 1.0f;
		public float ForkMinY = 0.0f;
		public float ForkMaxY = 2.5f;

		private float speed;

		/// <summary>
		/// Negative when backing up; full speed gives about 290 RPM.
		/// </summary>
		public float AvgWheelRPM
		{
			get { return speed / (2.0f * Mathf.PI * WheelRadius) * 60.0f; }
		}

		private void Update()
		{
			if (!ControlsAllowed)
			{
				speed = 0.0f;
				return;
			}

			speed = DriveLever.Power * MaxSpeed;

			// Turning follows the distance driven, so it only turns while moving and the other way
			// when backing up.
			float distance = speed * Time.deltaTime;
			transform.Rotate(0.0f, Wheel.Steering * TurnDegreesPerMeter * distance, 0.0f);
			transform.position += transform.forward * distance;

			float reversal = (float)Dependencies.Get<Persistent>().SavedData.Settings.ForkElevationReversal;
			Vector3 forkPos = Fork.localPosition;
			forkPos.y = Mathf.Clamp(forkPos.y + ForkLever.Power * reversal * ForkSpeed * Time.deltaTime, ForkMinY, ForkMaxY);
			Fork.localPosition = forkPos;
		}
	}
}
