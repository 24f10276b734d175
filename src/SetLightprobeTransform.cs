/*
 * At Start, makes this mesh sample light probes at an object found with the given tag, instead of
 * at its own position.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SetLightprobeTransform : MonoBehaviour
{
    public string Tag = "Player";

	// Use this for initialization
	void Start ()
	{
	    GetComponent<MeshRenderer>().probeAnchor = GameObject.FindGameObjectWithTag(Tag).transform;
	}
}
