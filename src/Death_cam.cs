/*
 * Runs the death sequence. activate_death_cam disables the listed objects. It then either swaps to
 * the death camera and audio listener and pulls the camera back until its speed runs out, or opens
 * the "dead" menu at once.
 */
using UnityEngine;

public class Death_cam : MonoBehaviour {

	public Camera  main_cam;
	public Camera death_cam;

	public bool animate;

	public float speed;
	public float slow_down_ratio;

	public Gameplay_menu_control GMC;
	public AudioListener AS;
	public AudioListener AS2;

	public GameObject[] things_to_disable;

	// Use this for initialization
	void Start () {
		// Only one listener is enabled at a time, and activate_death_cam swaps both pairs.
		main_cam.enabled = true;
		death_cam.enabled = false;
		AS.enabled = false;
		AS2.enabled = true;
	}


	public void activate_death_cam(bool use_cam){

		foreach (GameObject go in things_to_disable) {
			go.SetActive (false);
		}

		if (use_cam) {
			
			main_cam.enabled = false;
			death_cam.enabled = true;
			AS.enabled = true;
			AS2.enabled = false;
			animate = true;
		} else {
			ready_restart ();
		}
	}



	public void ready_restart(){
		GMC.change_menu ("dead");
	}



	// Update is called once per frame
	void Update () {

		if (animate) {
			transform.Translate (Vector3.back * speed * Time.deltaTime);
			// Speed drops by slow_down_ratio each frame, not each second. For example, speed 5
			// with a ratio of 0.5 stops after 10 frames.
			speed -= slow_down_ratio;
			if (speed <= 0) {
				animate = false;
				ready_restart ();
			}
		}
	}
}
