/*
 * Holds two screen-space vectors, both zero by default.
 */
using UnityEngine;

public class IRDSMarker : MonoBehaviour {
	public Vector2 screenPoint = Vector2.zero;
	public Vector2 offset2 = Vector2.zero;
}
