using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class gun_control : MonoBehaviour {
	public static gun_control Instance; //NEW INSTANCE
	//NEW GUN FUNCTIONS
	public Image Pointer;
	public Sprite not_shooting_s;
	public Sprite shooting_s;
	public Sprite shooting_hitting_s;

	public GameObject muzzle_light;
	public AudioClip shot_s;
	public AudioClip empty_s;
	public AudioClip reloading_s;
	public AudioSource shooting_as;
	public bool currently_shooting;

	//Make Bullet Holes
	public new Camera camera;

	public GameObject bullet_hole1;
	public GameObject bullet_hole2;
	public GameObject bullet_hole3;
	private GameObject BH; //Bullet hole selector

	private float resetter;
	
	public bool reloading_bool;
	
	public Transform ammo_bar;

	public GameObject reload_btn;
		
	//Step sound
	public AudioClip foot_step;
	public AudioSource sound_effects;

	public Weapons WW;
	public float shooting_rate;
	public bool read_to_shoot;
	public float SR;

	private string current_type;
	public int current_DMG;
	private int current_w;

	//MEELE RELATED
	public GameObject[] hit_targets;
	public GameObject[] hit_targets2;

	public int[] bullets_count; //Shots fired per weapon

	/// <summary>
	/// Ammo counts up from -220 toward 0. A value of 0 or more means the gun is empty.
	/// </summary>
	private int bullets_left = -220;

	public int current_weapon; 

	// Use this for initialization
	void Start () {
		Instance = this;
		Pointer.sprite = not_shooting_s; // Set shooting image to none
		reload_btn.SetActive(false);
	}


	public void shoot() {
		if(!GetComponent<Animator>().GetBool("Shooting")) {
			return;
		}

		// An empty gun only plays the empty click; peds are not scared and no damage is dealt.
		if(bullets_left >= 0) {
			// If we are out bullets, cancel shoot
			shooting_as.PlayOneShot(empty_s);
			return;
		}
		
		// SCARE EVERY PED
		scare_people();

		// Show reload btn
		if(bullets_left > -50) {
			reload_btn.SetActive(true);
		} else {
			reload_btn.SetActive(false);
		}

		//KILL COUNT
		if(current_weapon == 4) {
			bullets_count[0] += 10;
		}
		if(current_weapon == 5) {
			bullets_count[1] += 5;
		}

		//SG
		if(current_weapon == 6) {
			bullets_count[2] += 15;
		}
		//VG
		if(current_weapon == 7) {
			bullets_count[3] += 10;
		}
		//RIFLE
		if(current_weapon == 8) {
			bullets_count[4] += 10;
		}
		
		bool hit = false;
		// Damage goes only to the target picked by Auto_target_system, not to whatever the gun is
		// pointing at.
		GameObject target = Auto_target_system.Instance.target;
		if( target != null) {
			target.GetComponent<Health_script>().take_damage(current_DMG);
			hit = true;
		}

		// Reset it to zero
		resetter = 0.7f;

		//Light Turn on
		muzzle_light = GameObject.Find("PlayerMuzzle_ob"); 

		muzzle_light.GetComponent<MuzzleFlash>().Shoot();

		// Sound effects for IPHONES - Shot
		shooting_as.PlayOneShot(shot_s);

		//Hitting Animation
		if(hit) {
			// Hitting Animation
			Pointer.sprite = shooting_hitting_s;
		} else {
			// No Hitting Animation
			Pointer.sprite = shooting_s;
		}
	
	}

	public void melee_attack() {
		bool hit = false; // bool for bullet hole
		// Peds carry the "TrafficCar" tag, so ped_control is checked to tell them apart from
		// actual cars.
		hit_targets = GameObject.FindGameObjectsWithTag("TrafficCar"); //Arrays for all peds
		hit_targets2 = GameObject.FindGameObjectsWithTag("thug"); //Arrays for all peds

		//Hit NPCS
		foreach(var ped in hit_targets) {
			if(ped.GetComponent<ped_control>()) {
				float distance = Vector3.Distance(ped.transform.position, transform.position);
				// Melee hits every qualifying target within 4 units, not just one.
				if(distance < 4f) {
					ped.GetComponent<Health_script>().take_damage(current_DMG);
					hit = true;
				}
			}
		}

		foreach(var ped in hit_targets2) {
			if(ped.GetComponent<Health_script>()) {
				float distance = Vector3.Distance(ped.transform.position, transform.position);
				if(distance < 4f) {
					ped.GetComponent<Health_script>().take_damage(current_DMG);
					hit = true;
				}
			}
		}
		
		// Sound effects for IPHONES - Shot
		shooting_as.PlayOneShot(shot_s);
		
		//Hitting Animation
		if(hit) {
			// Hitting Animation
			Pointer.sprite = shooting_hitting_s;
		} else {
			// No Hitting Animation
			Pointer.sprite = shooting_s;
		}
	
	}

	public void scare_people() {
		//Find Npc 
		GameObject[] neighboars;
		neighboars = GameObject.FindGameObjectsWithTag("TrafficCar"); //Arrays for all peds

		//Scare all peds
		foreach(var item in neighboars) {
			if(item.GetComponent<ped_control>()) {
				item.GetComponent<ped_control>().get_scared();

			}
		}
	}
	
	//NEW RELOAD GUN FUNCTION
	public void reload_gun() {
		// reloading_bool blocks a second reload while the 3-second coroutine is still running.
		if(!reloading_bool) {
			GetComponent<Animator>().SetTrigger("Reloading");
			reloading_bool = true;
			reload_btn.SetActive(false);
			shooting_as.PlayOneShot(reloading_s);
			StartCoroutine(reloading(3));
		}
	}


	IEnumerator reloading(float secs) {
		yield return new WaitForSeconds(secs);
		GetComponent<Animator>().SetBool("reloading", false); //Exit Reloading

		//Refill Bullets
		if(current_weapon == 4) {
			// A refill puts the weapon's slot back to -220, which is a full magazine.
			bullets_count[0] = -220;
		}		
		if(current_weapon == 5) {
			bullets_count[1] = -220;
		}

		//SG
		if(current_weapon == 6) {
			bullets_count[2] = -220;
		}
		//VG
		if(current_weapon == 7) {
			bullets_count[3] = -220;
		}
		//RIFLE
		if(current_weapon == 8) {
			bullets_count[4] = -220;
		}


		reloading_bool = false;
	}
	
	//FOOT STEP - Animation Event Function
	public void take_a_step() {
		sound_effects.PlayOneShot(foot_step);
	}

	public void reset_weapon() {
		SR = shooting_rate;
	}

	// Update is called once per frame
	void Update () {
		// Weapon settings
		current_type = WW.current_type;
		current_DMG = WW.current_dmg;
		current_weapon = WW.weapon_selected;

		// Check for bullets_count Index
		if(current_weapon == 4) {
			bullets_left = bullets_count[0];
		}
		if(current_weapon == 5) {
			bullets_left = bullets_count[1];
		}
		//SG
		if(current_weapon == 6) {
			bullets_left = bullets_count[2];
		}
		//VG
		if(current_weapon == 7) {
			bullets_left = bullets_count[3];
		}

		//RIFLE
		if(current_weapon == 8) {
			bullets_left = bullets_count[4];
		}

		if(currently_shooting) {
		
			SR -= Time.deltaTime;
			WW.Arm_n_shoot();
			
			// SR counts down while firing. Each time it reaches 0 it is reset to shooting_rate,
			// and a shooting_rate of 0 disables firing.
			if(SR <= 0) {
				SR = shooting_rate;
				if(shooting_rate != 0) {
					if(read_to_shoot) {
						shoot();	
					}
				
				}
			}

		} else {
			WW.lower_weapon();
		}

		// Update Ammo
		int bullet_x = bullets_left + 220;
		ammo_bar.localPosition = new Vector3(bullet_x, 0 ,0);
		
	}
}
