/*
 * Holds a pool of car objects, all disabled at start. spawn_car finds the spawner nearest the
 * Player, disables every car, then activates the requested one at that spawner.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cars_container : MonoBehaviour {

	public Transform Player;
	public List<GameObject> spawners = new List<GameObject>();
	public List<GameObject> cars = new List<GameObject>();
	private Transform current_spawner;

	// Use this for initialization
	void Start () {
		disable_all ();
	}


	public void spawn_car(int num){

		// num is 1-based, so spawn_car(1) uses cars[0].
		int _num = num - 1;

		// A value of 0 here means no spawner has been chosen yet.
		float closer_distance = 0;
		foreach (GameObject gm in spawners) {
			float d = Vector3.Distance (Player.position, gm.transform.position);
			if (d < closer_distance || closer_distance == 0) {
				closer_distance = d;
				current_spawner = gm.transform;
			}
		}

		disable_all ();


		cars[_num].SetActive (true);
		cars [_num].transform.position = current_spawner.transform.position;
	}


	public void disable_all(){
		for (int i = 0; i < cars.Count; i++) {
			cars [i].SetActive (false);
		}

	}

	// Update is called once per frame
	void Update () {
		
	}
}
