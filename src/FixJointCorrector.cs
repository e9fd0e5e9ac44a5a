/*
 * Records the transform's local position and Euler angles at Start; EarlyUpdate writes them back
 * for whichever of the position and rotation flags are set.
 */
using UnityEngine;

public class FixJointCorrector : MonoBehaviour {
    public bool position, rotation;
    Vector3 v, euler;
    void Start()
    {
        v = transform.localPosition;
        euler = transform.localEulerAngles;
    }
    void EarlyUpdate()
    {
        if (position)
            transform.localPosition = v;
        if (rotation)
            transform.localEulerAngles = euler;
    }
	void Update () {
	
	}
}
