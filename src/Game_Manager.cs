using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Rendering;
using UnityStandardAssets.Vehicles.Car;

public class Game_Manager : MonoBehaviour {
	public static Game_Manager Instance;
	// Cars Array 
	public GameObject closest_car;
	private float dist;
	public Cam_pivot_script CPS;
	public DataSave DS;
	public int health = 100;

	public GameObject[] cars;
	public GameObject[] Tcars;
	public GameObject Player;
	
	public GameObject walking_controls;
	public GameObject driving_scontrols;
	public string state = "walking";

	public Transform health_bar;
	public GameObject health_btn;

	public AudioSource AS; // Sound Effect Hit
	public AudioClip hit_p;
	public AudioClip miss_p;
	public GameObject siren_btn;

	public Gameplay_menu_control GMC;

	public bool reset_saves;

	//Rotating Stuff
	public List<rotate_stuff> RotateStuffList = new List<rotate_stuff>();
	private Vector3 CurRotation;

	//Death Cam
	public Death_cam DC;

	public GameObject current_door;
	
	public GameObject enter_car_btn;
	public GameObject exit_car_bt;

	//Indicator Arrows
	public GameObject j1;
	public GameObject j2;

	private bool dead;

	//Stop Slowing Down Function
	private bool slowing_down;

	void Start() {
		Instance = this;

		DS = GameObject.Find("DataSave").GetComponent<DataSave>();
		DataSave.Instance.reset_view = 0;
		Time.timeScale = 1;
		DataSave.Instance.dead = 0;
		DataSave.Instance.drown = 0;
		health_btn.SetActive(false);
	}

	// Force player to go back into driving mode
	public void switch_to_driving() {
		if(state == "walking") {
			// Find All The cars
			cars = GameObject.FindGameObjectsWithTag("CAR");
			Tcars = GameObject.FindGameObjectsWithTag("TrafficCar");
			//Check forthe closest car
			// Each scan starts from 0, which means "not yet measured", so the first car always wins.
			dist = 0;
			foreach (var C in cars) {
				float distance = Vector3.Distance(C.transform.position, Player.transform.position);
				if( dist == 0 || dist > distance) {
					dist = distance;
					closest_car = C;
				}
			}
			foreach (var TC in Tcars) {
				float distance = Vector3.Distance(TC.transform.position, Player.transform.position);
				// Pedestrians share the tag; only a car with a Car_switcher can be entered.
				if( TC.GetComponent<Car_switcher>() && (dist == 0 || dist > distance)) {
					dist = distance;
					closest_car = TC;
				}
			}
		}
			
		//Check if the distance is close enough
		if(dist > 7) {
			return;
		}
		
		//Check if the car is crashed or damaged
		if(closest_car.GetComponent<TSSimpleCar>() &&  closest_car.GetComponent<TSSimpleCar>().crashed) {
			GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("abort_mission");
			return;

		}
		//Check if the car comes from traffic
		if (closest_car.GetComponent<Car_switcher>().fromAI) {
			siren_btn.SetActive(false);
			closest_car.GetComponent<Car_switcher>().change_cars();
			cars = GameObject.FindGameObjectsWithTag("CAR");
			dist = 0;
			foreach (var C in cars) {
				float distance = Vector3.Distance(C.transform.position, Player.transform.position);
				if( dist == 0 || dist > distance) {
					dist = distance;	
					closest_car = C;
				}
			}
		}
		
		// Check the entery point is empty
		if(closest_car.GetComponent<Car_switcher>().entery_point.GetComponent<collider_check>().blocked) {
			GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("abort_mission");
			return;
		}
		j1.SetActive(false);
		j2.SetActive(false);
		// Check the Graphics Tier, and Apply acording Physics Rates
		// Tier1 gets a 0.04 s physics step, which is 25 physics updates per second, against 50 per
		// second at 0.02 s on other tiers.
		switch(Graphics.activeTier) {
			case GraphicsTier.Tier1:
			Time.fixedDeltaTime = 0.04f;
			Time.maximumDeltaTime = 0.12f;
			break;

		default:
			Time.fixedDeltaTime = 0.02f;
			Time.maximumDeltaTime = 0.15f;
			break;

		}
		
		//Activate the driving mode
		DataSave.Instance.reset_view = 1;
		state = "driving";

		// Change the controls
		walking_controls.SetActive(false);
		driving_scontrols.SetActive(true);
		
		//Put character in the car
		Player.transform.position = closest_car.GetComponent<Car_switcher>().entery_point.transform.position;
		Player.transform.rotation = closest_car.GetComponent<Car_switcher>().entery_point.transform.rotation;
		Player.gameObject.GetComponent<Player_Movement>().ANI.ANI.SetTrigger("GetInCar");
		Player.gameObject.GetComponent<Player_Movement>().freeze = true;

		//Setup the current door.
		current_door = closest_car.GetComponent<Car_switcher>().Door;
		
		//Activate car script, turn off the camera_controls script and rest pivot rotation
		closest_car.GetComponent<Car_switcher>().activate_car_drive();
		closest_car.GetComponent<Car_switcher>().CUC.Active = false;

		//Set the new camera animation point
		CPS.add_to_list( closest_car.GetComponent<Car_switcher>().campoint );
		CPS.look_for_new_cam();

		// Deactivate buttons
		enter_car_btn.SetActive(false);
		exit_car_bt.SetActive(false);
	
	}
	
	// Car -> Remove Character from the car, and give walking controls
	public void switch_to_walking(bool ignore_speed) {
		if(state == "driving") {
			//Activate indicators
			j1.SetActive(true);
			j2.SetActive(true);
			
			// Check the Graphics Tier, and Apply acording Physics Rates
			switch(Graphics.activeTier) {
				case GraphicsTier.Tier1:
				Time.fixedDeltaTime = 0.04f;
				Time.maximumDeltaTime = 0.12f;
				break;

			default:
				Time.fixedDeltaTime = 0.02f;
				Time.maximumDeltaTime = 0.15f;
				break;

			}
			
			//Activate the Walking mode
			DataSave.Instance.reset_view = 0;
			
			// Above 2 units/s the exit is deferred: the car is slowed and Update finishes the exit
			// once speed drops below 2. ignore_speed skips this wait.
			if(closest_car.GetComponent<Rigidbody>().velocity.magnitude > 2) {
				if(ignore_speed) {
				
				} else {		
					closest_car.GetComponent<Car_switcher>().slow_down_car();
					slowing_down = true;
					return;
				}
			}

			confirm_switch_walking();
		}

	}
	
	/// <summary>
	/// Ends driving mode. It is called directly, or from Update after the car has slowed down.
	/// </summary>
	public void confirm_switch_walking() {
		GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("exit_car");
		state = "walking";

		// Reset Dist from car
		dist = 0;
		
		//Deactivate car script, and activate camera_controls script 
		closest_car.GetComponent<Car_switcher>().shut_down_car();
		
		// Player Walking
		Player.gameObject.GetComponent<Player_Movement>().freeze = false;

		// Place player in the exit point of the door.
		for(int i = 0; i < closest_car.GetComponent<Car_switcher>().exit_tr.Length; i++) {
			if(!closest_car.GetComponent<Car_switcher>().exit_tr[i].GetComponent<collider_check>().blocked) {
				Player.transform.position = closest_car.GetComponent<Car_switcher>().exit_tr[i].position;
				break;
			}
		}
		
	
		driving_scontrols.SetActive(false);
		walking_controls.SetActive(true);
		Player.GetComponent<Player_Movement>().player_disable.SetActive(true);

			//Restore Camera
		CPS.look_for_new_cam();
		
	}

	public void open_door() {
		current_door.GetComponent<door_script>().open();
		GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("enter_car");
	}

	public void close_door() {
		Player.GetComponent<Player_Movement>().player_disable.SetActive(false);
		// Moves the player far out of the scene while the car is driven.
		Player.transform.position = new Vector3(1000, 1000, 1000);
		closest_car.GetComponent<Car_switcher>().CUC.Active = true;
		GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("exit_car");
		// The enter and exit buttons come back only after 2 seconds, which keeps them from being
		// pressed during the door animation.
		StartCoroutine(wait_controls(2));
	}

	IEnumerator wait_controls(float secs) {
		yield return new WaitForSeconds(secs);
		enter_car_btn.SetActive(true);
		exit_car_bt.SetActive(true);
	}


	public void refill_health() {
		// Health costs 50 money and refills to 160, the value at which the bar sits at x = 0.
		if(DS.money >= 50) {
			//Advertisment
			AdMob_Manager.Instance.LoadInterstitial(true, false);

			//Money
			DS.money -= 50;
			DS.save_game();
			health = 160;
			health_btn.SetActive(false);
		}
	}

	public void hit_player(int damage = 10) {
		AS.PlayOneShot(hit_p);
		
		// Damage that would bring health to 0 or below kills the player. For example, 10 health
		// hit for 10 dies rather than dropping to 0.
		if(health - damage > 0) {
			health -= damage;
		} else {
			dead = true;
			health = 0;
			kill_player("else", true);
		}
		
	}
	
	/// <summary>
	/// Any method other than "drown" is treated as a normal death. The walking death animation
	/// plays only when the player is on foot.
	/// </summary>
	public void kill_player(string method, bool use_cam) {
		if(method == "drown") {
			DataSave.Instance.dead = 1;
			DataSave.Instance.drown = 1;
			if(state == "walking") {
				Player.GetComponent<Player_Movement>().drown();
			}
			DC.activate_death_cam(use_cam);
			return;
		} else {
			DataSave.Instance.dead = 1;
			DataSave.Instance.drown = 0;
			if(state == "walking") {
				Player.GetComponent<Player_Movement>().die();
			}
			DC.activate_death_cam(use_cam);
			return;
		}
		

	}

	public void miss_player() {
		AS.PlayOneShot(miss_p);
	} 
	
	//Def player Cam Target ( On Death )
	public Transform Cam_Target() {
		if(state == "walking") {
			return Player.transform;
		}
		// When driving, the death camera follows the car.
		return closest_car.transform;
	}

	// Update is called once per frame
	void Update () {
		// Rotate stuff
		CurRotation.y += Time.deltaTime * 20;
		foreach(var item in RotateStuffList){
			item.SetRotation(CurRotation);
		}

		//Keep checking if slowing down
		if(slowing_down) {
			if(closest_car.GetComponent<Rigidbody>().velocity.magnitude < 2) {
				slowing_down = false;
				confirm_switch_walking();
			}
		}

		// The bar is shifted left by the missing health: 100 health gives x = -60 and 160 gives x
		// = 0.
		health_bar.localPosition = new Vector3(health - 160, 0, 0);
		// Below 60 health the buy button is shown. Only refill_health hides it again.
		if(health < 60) {
			health_btn.SetActive(true);
		}
	}
}
