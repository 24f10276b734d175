/*
 * Empty MonoBehaviour base that the chase, cinematic and fork cameras derive from.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
}
