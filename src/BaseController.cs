/*
 * Shared base for touch controls: Start fetches the HUD and touch input, input counts only while
 * the HUD allows it, and fingerId -1 means no tracked finger.
 */
using devm.input;
using UnityEngine;

public class BaseController : MonoBehaviour
{
	private Hud hud;

	protected TouchInput touchInput;
	
	protected int fingerId = -1;

	protected virtual void Start()
	{
		hud = Dependencies.Get<Hud>();
		touchInput = Dependencies.Get<TouchInput>();
	}

	public bool ControlsAllowed
	{
		get { return hud.ForkliftControlsAllowed; }
	}

	public void ClearInput()
	{
		fingerId = -1;
	}
}
