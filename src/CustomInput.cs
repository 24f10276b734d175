/*
 * Implements IMeventListener with an empty OnMevent, so every Mevent it receives is ignored.
 */
using UnityEngine;

public class CustomInput : MonoBehaviour, IMeventListener<Mevent> {
    public void OnMevent(Mevent mevent) {
    }

}
