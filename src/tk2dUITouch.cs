/*
 * Immutable value type holding a touch's phase, finger id, position, movement and time step, built
 * either from fields or from a Unity Touch.
 */
using UnityEngine;

/// <summary>
/// Wrapper for Touch
/// </summary>
public struct tk2dUITouch
{
		/// <summary>
		/// Calling this() zero-initializes the struct so its auto-properties can be assigned inside
		/// the constructor.
		/// </summary>
		public tk2dUITouch (TouchPhase _phase, int _fingerId, Vector2 _position, Vector2 _deltaPosition, float _deltaTime) : this ()
		{
				phase = _phase;
				fingerId = _fingerId;
				position = _position;
				deltaPosition = _deltaPosition;
				deltaTime = _deltaTime;
		}
	
		/// <summary>
		/// Copies each field of the Unity Touch one to one.
		/// </summary>
		public tk2dUITouch (Touch touch) : this ()
		{
				phase = touch.phase;
				fingerId = touch.fingerId;
				position = touch.position;
				deltaPosition  = touch.deltaPosition;
				deltaTime  = touch.deltaTime;
		}
	
		public TouchPhase phase {get; private set; }
		public int fingerId { get; private set; }
		public Vector2 position { get; private set; }
		public Vector2 deltaPosition { get; private set; }
		public float deltaTime { get; private set; }
	
		public override string ToString ()
		{
				// Joins the five values with commas in declaration order.
				return phase.ToString () + "," + fingerId + "," + position + "," + deltaPosition + "," + deltaTime;
		}
	
		public const int MOUSE_POINTER_FINGER_ID = 9999;
}
