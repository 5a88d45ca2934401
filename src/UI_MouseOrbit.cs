/*
 * Orbits this object around a target from mouse movement, but only while the shared static
 * lock_to_target is 1 and a target is assigned. Start seeds the yaw and pitch from the current
 * rotation. Each LateUpdate then adds the mouse deltas, clamps both angles, and places the object
 * distance units back from the target along the new rotation. The static use points at an instance
 * found on Awake and is cleared on quit.
 */
using System;
using UnityEngine;

[Serializable]
public class UI_MouseOrbit : MonoBehaviour {
	/// <summary>
	/// Shared handle so other scripts can reach an orbit instance without searching for it.
	/// </summary>
	[NonSerialized]
	public static UI_MouseOrbit use;

	public Transform target;
	public float distance = 8f;
	public float xSpeed = 50;
	public float ySpeed = 50;
	public float xMinLimit = -90;
	public float xMaxLimit = 90;
	public float yMinLimit = -90;
	public float yMaxLimit;
	
	[NonSerialized]
	public static int lock_to_target = 0;
	
	/// <summary>
	/// Accumulated yaw in degrees, fed into the Y component of the Euler rotation.
	/// </summary>
	[NonSerialized]
	private float x;
	
	[NonSerialized]
	private float y;
	
	public void Awake() {
		if (!use) use = (UI_MouseOrbit) FindObjectOfType(typeof(UI_MouseOrbit));
	}
	
	public void OnApplicationQuit() {
		use=null;
	}
		
	public void Start (){
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		
		// Freezing rotation keeps the physics engine from fighting the rotation set every
		// LateUpdate.
		if (rigidbody) 
			rigidbody.freezeRotation = true;
	}
	
	public void LateUpdate (){
        if (lock_to_target == 1 && target)
       	{
			// With xSpeed 50 the factor is 1, so a full axis value of 1 turns the camera 1 degree
			// per frame.
			x += Input.GetAxis ("Mouse X") * xSpeed * 0.02f;
			y -= Input.GetAxis ("Mouse Y") * ySpeed * 0.02f;
	
			x = ClampAngle (x, xMinLimit, xMaxLimit);
			y = ClampAngle (y, yMinLimit, yMaxLimit);
		   
		   	Quaternion currRotation = Quaternion.Euler (y, x, 0);
		   
		   	// Rotating (0,0,-distance) puts the camera behind the target, so with no rotation and
		   	// distance 8 it sits 8 units down -Z from the target.
		   	Vector3 currPosition = currRotation * new Vector3 (0.0F, 0.0F, -distance) + target.position;
		   
		   	transform.rotation = currRotation;
		   	transform.position = currPosition;
		}
	}
	
	/// <summary>
	/// Wraps the angle once by 360, so 400 becomes 40, and then clamps it into [min, max].
	/// </summary>
	public static float ClampAngle (float angle, float min, float max){
		if (angle < -360)
			angle += 360;
			
		if (angle > 360)
			angle -= 360;
		
		return Mathf.Clamp (angle, min, max);
	}
}
