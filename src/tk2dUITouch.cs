/*
 * Immutable snapshot of one touch, copied either from a Unity Touch or from explicit values, which
 * lets callers build touches that did not come from Input.
 */
using UnityEngine;

public struct tk2dUITouch
{
	public const int MOUSE_POINTER_FINGER_ID = 9999;
	
	/// <summary>
	/// Chaining to this() zero-initialises the struct, so its auto-property setters may be called
	/// in the constructor.
	/// </summary>
	public tk2dUITouch(TouchPhase _phase, int _fingerId, Vector2 _position, Vector2 _deltaPosition, float _deltaTime) : this() {
		phase = _phase;
		fingerId = _fingerId;
		position = _position;
		deltaPosition = _deltaPosition;
		deltaTime = _deltaTime;
	}
	
	public tk2dUITouch(Touch touch) : this() {
		phase = touch.phase;
		fingerId = touch.fingerId;
		position = touch.position;
		deltaPosition = touch.deltaPosition;
		deltaTime = touch.deltaTime;
	}
	
	public TouchPhase phase { get; private set; }
	public int fingerId { get; private set; }
	public Vector2 position { get; private set; }
	public Vector2 deltaPosition { get; private set; }
	public float deltaTime { get; private set; }
	
	/// <summary>
	/// Joins phase, finger id, position, delta position and delta time with commas, in that order.
	/// </summary>
	public override string ToString () {
		return phase.ToString () + "," + fingerId + "," + position + "," + deltaPosition + "," + deltaTime;
	}
}
