/*
 * Holds a path id; TimeTrialSelector clones the object carrying it as its button template.
 */
using UnityEngine;

public class TimeTrialPathIdLink : MonoBehaviour
{
	public TimeTrialPathId PathId;
}
