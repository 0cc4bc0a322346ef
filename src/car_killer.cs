using UnityEngine;

public class car_killer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}



	void OnTriggerEnter(Collider other){

		// Matches the collider by object name, not tag.
		if (other.transform.name == "water") {
			GameObject.Find ("Game_Manager").GetComponent<Game_Manager> ().kill_player ("drown",false);
		}
	}

	void OnCollisionEnter(Collision other){

		if (other.transform.tag == "Maplimit") {
			GameObject.Find ("LeavingMsg").GetComponent<endoftheworld> ().show_msg ();
		}

	}
}
