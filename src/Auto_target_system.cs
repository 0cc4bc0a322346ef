/*
 * Keeps a list of objects tagged "thug" or "TrafficCar" that are inside this object's trigger.
 * Every frame it picks the one nearest to view_point as the target. While the player is shooting
 * it shows that target's marker through Health_script, and otherwise hides it. Objects are added
 * on trigger enter and removed on exit, and their markers are hidden as they leave.
 * Player_Movement.Instance must exist, because each frame reads its shooting flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Auto_target_system : MonoBehaviour {


	/// <summary>
	/// Assigned in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static Auto_target_system Instance; //singlton instance

    public GameObject target;						  //current target
	public string tag_to_target;                      //tag to autotarget


	/// <summary>
	/// Counter for the target_index labels given to newly listed objects. It never resets, so the
	/// first object gets "enemy0", the third "enemy2", and so on.
	/// </summary>
	private int indexation;
	public bool shooting;
	public Transform view_point;

	private RaycastHit hitInfo;
	public List<GameObject> enemies_in_sight = new List<GameObject>();




	void Start () {
		Instance = this;
	}

	void Update () {
		get_closer_enemy ();
	}



	/// <summary>
	/// A linear scan stops the same object from being listed twice, so a repeated enter event does
	/// not relabel it or advance the counter.
	/// </summary>
	public void add_enemy(GameObject enemy){

		bool already_there = false;
		for (int i = 0; i < enemies_in_sight.Count; i++) {
			if (enemies_in_sight[i] == enemy) {
				already_there = true;
			}
		}

		if (!already_there) {
			enemies_in_sight.Add (enemy);
			enemy.GetComponent<Health_script> ().target_index = "enemy" + indexation;
			indexation += 1;
		}
	
	}


	public void remove_enemy(GameObject enemy){

		for (int i = 0; i < enemies_in_sight.Count; i++) {
			if (enemies_in_sight[i] == enemy) {
				enemies_in_sight.RemoveAt(i);
			}
		}
	}




	public void OnTriggerEnter(Collider other){
		if (other.transform.tag == "thug") {
			add_enemy(other.transform.gameObject);
		}else if(other.transform.tag == "TrafficCar"){
			add_enemy (other.transform.gameObject);
		}
	}


	/// <summary>
	/// The marker is hidden at once on exit, not on the next selection pass.
	/// </summary>
	public void OnTriggerExit(Collider other){
		if (other.transform.tag == "thug") {
			remove_enemy(other.transform.gameObject);
			other.transform.gameObject.GetComponent<Health_script> ().hide_target ();
		}else if (other.transform.tag == "TrafficCar") {
			remove_enemy(other.transform.gameObject);
			other.transform.gameObject.GetComponent<Health_script> ().hide_target ();
		}
	}


	/// <summary>
	/// Replaces the list rather than clearing it: the next frame turns off the current target's
	/// marker, and the other old objects keep theirs as they were.
	/// </summary>
	public void clear_enemies(){
		enemies_in_sight = new List<GameObject>();
	}



	/// <summary>
	/// Rebuilds the target from scratch each frame. A closer_distance of 0 means nothing has been
	/// chosen yet, and the &lt;= test lets a later entry win ties. For example, distances 5, 3, 3
	/// pick the third entry.
	/// </summary>
	public void get_closer_enemy(){

		float closer_distance = 0;
		GameObject last_target = target;
		target = null;

		for (int i = 0; i < enemies_in_sight.Count; i++) {
			if (closer_distance == 0 || Vector3.Distance (view_point.transform.position, enemies_in_sight [i].transform.position) <= closer_distance) {
				closer_distance = Vector3.Distance (view_point.transform.position, enemies_in_sight [i].transform.position);
				target = enemies_in_sight [i];
			}
		}

		// Copied from the player every frame, so marker visibility follows the player's shooting
		// state with a frame of lag at most.
		shooting = Player_Movement.Instance.shooting;
		// A target that is no longer the nearest loses its marker.
		if (last_target != null && last_target != target) {
			last_target.GetComponent<Health_script> ().hide_target ();
		}
		// When there is no main camera, the current target's marker is left as it was.
		if (target != null && Camera.main != null) {
			if (target && shooting) {
				target.GetComponent<Health_script> ().show_target ();
			} else {
				target.GetComponent<Health_script> ().hide_target ();
			}
		}
	}
}
