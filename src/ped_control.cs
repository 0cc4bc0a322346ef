/*
 * Controls a pedestrian that shows one random model from peds and reacts to the player. Start
 * picks the model, and indexes 5 and up make the pedestrian police. get_scared makes it flee or
 * draw a gun, and an attacking pedestrian faces the player and fires on a 1 s timer. A fast impact
 * or tipping over kills it and disables its navigation; after 3 s reset_ped rerolls the model,
 * restores its state and deactivates the object. init_AI must supply Gun before get_scared or
 * reset_ped run, since both use it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ped_control : MonoBehaviour {

	public GameObject[] peds;
	public GameObject ped_selected;
	public bool police;
	int r;
	Animator ped_ani;
	public Animator ANI;
	[HideInInspector]
	public Transform Player;
	public GameObject Gun;
	bool waiting;
	bool dead;
	bool attacking;
	public MuzzleFlash Muzzle;
	bool escaping;

	public Transform raycaster;
	public PedestrianController PCC;
	public TSNavigation TSN;
	public TSTrafficAI TSAI;
	public Game_Manager GM;
	private float fire_rate = 1f;
	private float FR;
	public AudioSource shooting_as;
	public AudioClip shot_s;

	void Start () {
		GM = GameObject.Find ("Game_Manager").GetComponent<Game_Manager>();
		GetComponent<CapsuleCollider>().isTrigger = false;

		// The integer Random.Range excludes its upper bound, so any index of peds can be chosen.
		int r = Random.Range (0, peds.Length);
		if (r >= 5) {
			police = true;
		}
		peds [r].SetActive (true);
		ped_selected = peds [r];
		ped_ani = ped_selected.GetComponent<Animator> ();
		this.r = r;
		ped_ani.SetFloat ("Forward", .35f);
		GetComponent<PedestrianController> ().speed = 1;
		ped_ani.SetBool ("Shooting", false);
		FR = fire_rate;
	}

	public void init_AI(GameObject target, MuzzleFlash Muz)
	{
		Gun = target;
		Muzzle = Muz;
		Gun.SetActive (false);
	}

	void OnCollisionEnter (Collision other)
	{
		if (dead) {
			return;
		}
		if (other.gameObject.GetComponent<Rigidbody> ()) {
			if (other.gameObject.GetComponent<Rigidbody> ().velocity.magnitude > 3) {
				die ();
			}
		}
	}

	public void die()
	{
		if (!dead) {
			dead = true;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			TSN.enabled = false;
			TSAI.enabled = false;
			PCC.enabled = false;
			ped_ani.SetTrigger ("dead");
			StartCoroutine (start_wait (3f));

		}
	}

	/// <summary>
	/// After the delay, a dead pedestrian is reset; a living one only clears waiting.
	/// </summary>
	IEnumerator start_wait(float secs)
	{
		yield return new WaitForSeconds (secs);
		if (dead) {
			reset_ped ();
		} else {
			waiting = false;
		}
	}

	public void get_scared()
	{
		if (dead) {
			return;
		}
		Player = GameObject.Find ("Game_Manager").GetComponent<Game_Manager> ().Player.transform;
		float dist = Vector3.Distance (Player.transform.position, transform.position);
		// Pedestrians more than 20 units from the player ignore the scare.
		if (dist > 20) {
			return;
		}
		StartCoroutine (start_wait (10f));
		if (!attacking && !escaping) {
			// This yields 1 or 2, so a civilian flees or fights with even odds; police always
			// fight.
			int r = Random.Range (1, 3);
			if (police) {
				r = 2;
			}
			if (r == 1) {
				ped_ani.SetFloat ("Forward", 1f);
				GetComponent<PedestrianController> ().speed = 7;
				escaping = true;
			} else {
				ped_ani.SetBool ("rifle", true);
				ped_ani.SetBool ("Shooting", true);
				Gun.SetActive (true);
				GetComponent<PedestrianController> ().speed = 0;
				ped_ani.SetFloat ("Forward", 0f);
				attacking = true;
                Player = GameObject.Find("Game_Manager").GetComponent<Game_Manager>().Player.transform;
			}
		}

	}

	public void reset_ped()
	{
		ped_selected.SetActive (false);
		int r = Random.Range (0, peds.Length);
		peds [r].SetActive (true);
		ped_selected = peds [r];
		ped_ani = ped_selected.GetComponent<Animator> ();
		this.r = r;
		ped_ani.SetFloat ("Forward", .35f);
		GetComponent<PedestrianController> ().speed = 3;
		ped_ani.SetBool ("Shooting", false);
		// Alive, calm and free to walk again for when the pool turns it back on.
		dead = false;
		attacking = false;
		escaping = false;
		Gun.SetActive (false);
		GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
		TSN.enabled = true;
		TSAI.enabled = true;
		PCC.enabled = true;
		// The chosen model is re-rolled before the object is deactivated, so the next spawn looks
		// different; the old model is turned off first.
		gameObject.SetActive (false);
	}

	void Update () {
		if (dead) {
			return;
		}
		// An up vector with y below 0.75 means a tilt of more than about 41 degrees, which counts
		// as knocked over.
		if (transform.up.y < .75f) {
			die ();
		}
		if (attacking) {
				
				transform.LookAt (Player);
				FR -= Time.deltaTime;
			    if (FR <= 0)
			    {
					FR = fire_rate;
				    RaycastHit hit;
				    Vector3 fwd = raycaster.transform.TransformDirection(Vector3.forward);
				    Debug.DrawRay(raycaster.transform.position, fwd * 50, Color.green);
				    // The ray reaches 50 units, and a shot fires whenever the first thing hit is
				    // not tagged "city".
				    if (Physics.Raycast(raycaster.transform.position, fwd, out hit, 50))
				    {
					    if(hit.transform.tag!="city")
						    shoot();
				    }
			    }
		}
	}

	public void shoot()
	{
		Muzzle.Shoot ();
		float chance = 10;
		// The roll is 0 to 20 inclusive, so values up to 10 give 11 hits in 21, about 52%, each
		// dealing 10 damage.
		int r = Random.Range (0, 21);
		if (r <= chance) {
			GM.hit_player (10);
		} else {
			GM.miss_player ();
		}
	}
}
