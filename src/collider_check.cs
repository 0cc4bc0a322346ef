/*
 * Sets blocked while any collider tagged "city" stays inside this trigger, and clears it on that
 * collider's exit. Both player_sensor branches behave the same. When two city colliders overlap
 * the trigger, leaving one clears blocked until the next stay event sets it again.
 */
using UnityEngine;

public class collider_check : MonoBehaviour {

	public bool blocked;
	public bool player_sensor;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	void OnTriggerStay(Collider other){


		if (player_sensor) {
			
			if (other.transform.tag == "city") {
				blocked = true;
			}
		} else {

			if (other.transform.tag == "city") {
				blocked = true;
			}

		}
	}

	void OnTriggerExit(Collider other){

		if (player_sensor) {
			
			if (other.transform.tag == "city") {
				blocked = false;
			}
		} else {

			if (other.transform.tag == "city") {
				blocked = false;
			}

		}
	}
}
