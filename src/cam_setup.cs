/*
 * Follow-camera settings for one point, read by Cam_pivot_script when it retargets the camera.
 */
using UnityEngine;

public class cam_setup : MonoBehaviour {

	public float distance;
	public float height;
	public float height_damp;
	public  float rot_damp;
	public bool CAR = true;
}
