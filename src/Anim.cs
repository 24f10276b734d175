using System.Collections;
using UnityEngine;

namespace devm.gui
{
	/// <summary>
	/// Scales a widget in or out after Delay seconds. It runs in unscaled time, so it also works
	/// while the game is paused, and never deactivates the object.
	/// </summary>
	public class Anim : MonoBehaviour
	{
		public enum InOut { In, Out }

		public float Delay;

		private const float Duration = 0.25f;

		public void StartAnim(InOut inOut)
		{
			StopAllCoroutines();

			// Coming in always grows from nothing, so a delayed entry stays hidden until its turn.
			if (inOut == InOut.In)
			{
				transform.localScale = Vector3.zero;
			}

			StartCoroutine(Animate(inOut == InOut.In ? Vector3.one : Vector3.zero));
		}

		private IEnumerator Animate(Vector3 target)
		{
			for (float wait = Delay; wait > 0f; wait -= Time.unscaledDeltaTime)
			{
				yield return null;
			}

			Vector3 from = transform.localScale;
			for (float t = 0f; t < Duration; t += Time.unscaledDeltaTime)
			{
				transform.localScale = Vector3.Lerp(from, target, t / Duration);
				yield return null;
			}

			transform.localScale = target;
		}
	}
}
