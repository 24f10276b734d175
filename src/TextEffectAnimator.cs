using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace devm.gui
{
	/// <summary>
	/// Pops a text in, shows it for 2.5 seconds, then destroys its object.
	/// </summary>
	public class TextEffectAnimator : MonoBehaviour
	{
		// When empty, the child Text keeps its own text.
		public string OverrideText;

		private const float PopTime = 0.3f;
		private const float ShowTime = 2.5f;

		private IEnumerator Start()
		{
			if (!string.IsNullOrEmpty(OverrideText))
			{
				GetComponentInChildren<Text>().text = OverrideText;
			}

			// Grows past the scale the spawner gave it and settles back to it.
			Vector3 size = transform.localScale;
			for (float t = 0f; t < PopTime; t += Time.deltaTime)
			{
				float k = t / PopTime;
				transform.localScale = size * (k + 0.3f * Mathf.Sin(k * Mathf.PI));
				yield return null;
			}

			transform.localScale = size;

			yield return new WaitForSeconds(ShowTime);

			Destroy(gameObject);
		}
	}
}
