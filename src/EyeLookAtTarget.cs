/*
 * Each frame, resets tr's local rotation, moves the target into tr's local space, and turns tr
 * toward it, using atan2 for pitch and yaw, clamped in degrees to the limits. tr defaults to this
 * transform.
 */
using UnityEngine;

public class EyeLookAtTarget : MonoBehaviour {
	public Transform target;
	public Transform tr;
	public Vector2 maxLimits;
	public Vector2 minLimits;
	
	// Use this for initialization
	void Start () {
	if (!tr) {
			tr=transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 v = target.position;
		tr.localRotation = Quaternion.identity;
		v = tr.InverseTransformPoint (v);
		float x = -Mathf.Atan2(v.y, v.z) * Mathf.Rad2Deg;
		float y = Mathf.Atan2(v.x, v.z) * Mathf.Rad2Deg;
		x = Mathf.Clamp (x, minLimits.x, maxLimits.x);
		y = Mathf.Clamp (y , minLimits.y , maxLimits.y);
		tr.localEulerAngles = new Vector3 (x, y, 0);
	}
}
