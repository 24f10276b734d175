using UnityEngine;

namespace devm.input
{
	/// <summary>
	/// This frame's touches, read straight from Input so the order of Updates does not matter.
	/// </summary>
	public class TouchInput : MonoBehaviour
	{
		public struct TouchPoint
		{
			public int FingerId;
			public Vector2 Position;
			public TouchPhase Phase;
		}

		private void Awake()
		{
			Dependencies.Set(this);
		}

		public int TouchCount
		{
			get { return Input.touchCount; }
		}

		public TouchPoint[] Touches
		{
			get
			{
				var touches = new TouchPoint[Input.touchCount];

				for (int i = 0; i < touches.Length; i++)
				{
					var touch = Input.GetTouch(i);
					touches[i] = new TouchPoint { FingerId = touch.fingerId, Position = touch.position, Phase = touch.phase };
				}

				return touches;
			}
		}
	}
}
