/*
 * Builds the city scene in code. build creates each object with Scenes.make, adds its components
 * and sets the public fields that join them, so scripts reach one another through those fields or
 * through the names and tags chosen here. Each helper below builds one repeated kind of object (a
 * drivable car, a pedestrian, a goal mission, a row of map markers or a beacon) and returns the
 * part build still has to wire. Inside build, objects are made before any field points at them.
 * Scenes.fill_blanks runs only once everything else exists, and a few lines after it change some
 * of the blanks it made.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The city: the player, the cars, pedestrians, missions, beacons, loot and every menu of the game,
/// wired as the editor would. Names are those the scripts look up.
/// </summary>
public static class GamePlay_scene {

	/// <summary>
	/// Passes to Scenes.make: x, y and z are local to the parent when one is given, so children sit
	/// relative to it.
	/// </summary>
	static GameObject make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) {
		return Scenes.make(name, x, y, z, parent);
	}

	/// <summary>
	/// Returns the trigger collider so callers can size it in the same expression, as the 40 by 4
	/// by 40 targeting box does.
	/// </summary>
	static Collider trigger(GameObject g) {
		Collider c = g.AddComponent<Collider>();
		c.isTrigger = true;
		return c;
	}

	public static void build() {
		// ---- managers ----
		GameObject gm_ob = make("Game_Manager");
		Game_Manager GM = gm_ob.AddComponent<Game_Manager>();
		GM.AS = gm_ob.AddComponent<AudioSource>();
		GM.driving_scontrols = make("driving_scontrols", 0, 0, 0, gm_ob);
		// Driving controls start hidden because the player starts on foot; walking_controls stays
		// active.
		GM.driving_scontrols.SetActive(false);
		GM.walking_controls = make("walking_controls", 0, 0, 0, gm_ob);
		gm_ob.AddComponent<input_reset>();

		Gameplay_menu_control GMC = make("GameplayMenu").AddComponent<Gameplay_menu_control>();
		GM.GMC = GMC;
		GameObject dead_screen = make("DeadScreen");
		dead_screen.AddComponent<deas_screen>();
		GMC.dead_sc = dead_screen;

		// ---- the player ----
		GameObject player = make("Player");
		// The "Player" tag is what mission_goal checks when a goal is reached on foot.
		player.tag = "Player";
		player.AddComponent<CapsuleCollider>();
		// One Animator is shared: Animation_control and Weapons both set parameters on it, and
		// Weapons raises or lowers its gun through the bool named by current_type, here "pistol".
		Animator player_ani = player.AddComponent<Animator>();
		Animation_control ANI = player.AddComponent<Animation_control>();
		ANI.ANI = player_ani;
		cam_setup walk_cam = player.AddComponent<cam_setup>();
		walk_cam.distance = 4;
		walk_cam.height = 2;
		walk_cam.height_damp = 2;
		walk_cam.rot_damp = 3;
		walk_cam.CAR = false;
		Weapons WW = player.AddComponent<Weapons>();
		WW.current_type = "pistol";
		WW.current_dmg = 25;
		WW.weapon_selected = 4;
		WW.ANI = player_ani;
		gun_control GC = player.AddComponent<gun_control>();
		GC.WW = WW;
		GC.shooting_rate = 0.5f;
		GC.read_to_shoot = true;
		GC.bullets_count = new int[] { -220, -220, -220, -220, -220 };
		GC.shooting_as = player.AddComponent<AudioSource>();
		// Gunshots and other sound effects share the one AudioSource.
		GC.sound_effects = GC.shooting_as;
		Player_Movement PM = player.AddComponent<Player_Movement>();
		PM.ANI = ANI;
		PM.GC = GC;
		PM.Biped = make("Biped", 0, 0, 0, player).transform;
		// A trigger 0.6 ahead of the player's centre, marked as the player's sensor.
		GameObject sensor = make("PlayerSensor", 0, 0, 0.6f, player);
		trigger(sensor);
		PM.CC = sensor.AddComponent<collider_check>();
		PM.CC.player_sensor = true;
		New_Player_Script NPS = player.AddComponent<New_Player_Script>();
		// Walk values 4 and 2 match the walking cam_setup above, and drive values 8 and 3 match
		// the CamPoint that make_car gives every car.
		NPS.walkDistance = 4;
		NPS.driveDistance = 8;
		NPS.height = 2;
		NPS.driveHeight = 3;
		NPS.rotationDamping = 3;
		NPS.rotationDamping2 = 2;
		NPS.heightDamping = 2;
		NPS.Yoffset = 1;
		GM.Player = player;

		GameObject muzzle = make("PlayerMuzzle_ob", 0, 1, 0.8f, player);
		// Its flash field gets a blank child from fill_blanks, which MuzzleFlash.Start then
		// switches off.
		muzzle.AddComponent<MuzzleFlash>();

		GameObject targeting = make("Targeting", 0, 0, 0, player);
		trigger(targeting).size = new Vector3(40, 4, 40);
		Auto_target_system ATS = targeting.AddComponent<Auto_target_system>();
		ATS.view_point = player.transform;
		// Only objects tagged "thug" are targeted, the tag the shooting mission's thugs get below.
		ATS.tag_to_target = "thug";

		// ---- camera ----
		GameObject cam_pivot = make("CamPivot");
		Cam_pivot_script CPS = cam_pivot.AddComponent<Cam_pivot_script>();
		CPS.Player = player;
		GM.CPS = CPS;
		// At (0,2,-4) the camera starts 4 behind and 2 above a player at the origin, the walking
		// distance and height.
		GameObject cam = make("Camera", 0, 2, -4);
		cam.tag = "MainCamera";
		Camera main_cam = cam.AddComponent<Camera>();
		AudioListener main_listener = cam.AddComponent<AudioListener>();
		// The same SmoothFollow is driven by both the camera pivot and look_control.
		SmoothFollow SF = cam.AddComponent<SmoothFollow>();
		CPS.SF = SF;
		look_control LC = cam.AddComponent<look_control>();
		LC.SF = SF;
		LC.min_height = 1;
		LC.max_height = 8;
		// other_cam_on starts false, so the orbit does nothing until it is switched on through
		// NPS.MO.
		MouseOrbit MO = cam.AddComponent<MouseOrbit>();
		LimitRenderDistance LRD = cam.AddComponent<LimitRenderDistance>();
		// Render limits per layer: 300 for Default and 150 for Water.
		LRD.RenderLimitData.Add(new LayerRenderLimitData { LayerName = "Default", RenderDistance = 300 });
		LRD.RenderLimitData.Add(new LayerRenderLimitData { LayerName = "Water", RenderDistance = 150 });
		NPS.CAM = cam.transform;
		NPS.MO = MO;
		NPS.cam_pivot = cam_pivot.transform;
		GC.camera = main_cam;

		// Rides with the camera, so it starts at the view of the player wherever he dies.
		GameObject death_ob = make("DeathCam", 0, 0, 0, cam);
		// Carries its own Camera and AudioListener; DC also holds the main listener as AS2.
		death_ob.tag = "MainCamera";
		Death_cam DC = death_ob.AddComponent<Death_cam>();
		DC.main_cam = main_cam;
		DC.death_cam = death_ob.AddComponent<Camera>();
		DC.AS = death_ob.AddComponent<AudioListener>();
		DC.AS2 = main_listener;
		DC.GMC = GMC;
		DC.speed = 5;
		DC.slow_down_ratio = 0.05f;
		GM.DC = DC;

		// ---- controls ----
		RCCUIController shoot_btn = make("ShootBtn").AddComponent<RCCUIController>();
		PM.shooting_btn = shoot_btn;
		Joystick move_stick = make("MoveStick").AddComponent<Joystick>();
		move_stick.horizontal_axis = "moveH";
		move_stick.vertical_axis = "moveV";
		Joystick look_stick = make("LookStick").AddComponent<Joystick>();
		look_stick.horizontal_axis = "lookH";
		look_stick.vertical_axis = "lookV";
		// Every on-screen control, both sticks, the shoot button and both control groups, is
		// listed for the death camera to switch off.
		DC.things_to_disable = new GameObject[] { move_stick.gameObject, look_stick.gameObject, shoot_btn.gameObject, GM.walking_controls, GM.driving_scontrols };

		// ---- menus ----
		GameObject mission_becons = make("MissionBecons");
		Mission_selector MS = make("Missions").AddComponent<Mission_selector>();
		MS.AS = MS.gameObject.AddComponent<AudioSource>();
		// The clip is a named placeholder, as is every sound in these scenes.
		MS.AS.clip = new AudioClip("mission_song");
		MS.mission_becons = mission_becons;
		GameObject popup = make("MissionPopup");
		MissionControl MC = popup.AddComponent<MissionControl>();
		MC.des_s = make("des_s", 0, 0, 0, popup);
		MC.des_s.AddComponent<Text>();
		MC.MS = MS;
		// MissionControl and Mission_selector hold each other.
		MS.MC = MC;

		Inventory_script inv = make("Inventory").AddComponent<Inventory_script>();
		inv.GM = GM;
		inv.no_money_notice = "Not enough money";
		inv.no_space_notice = "No space left in the inventory";
		// Six image slots, built as children of Inventory, and six sprites in the next line; the
		// counts match.
		inv.items_images = new Image[6];
		for (int i = 0; i < 6; i++) {
			inv.items_images[i] = make("slot" + i, 0, 0, 0, inv.gameObject).AddComponent<Image>();
		}
		inv.inv_sprites = new Sprite[] { new Sprite("health"), new Sprite("key"), new Sprite("bomb"), new Sprite("documents"), new Sprite("stolens"), new Sprite("empty") };

		becon_event_handler BEH = make("BeconPopup").AddComponent<becon_event_handler>();
		BEH.inv_s = inv;
		BEH.GMC = GMC;

		Cars_container CC = make("Cars").AddComponent<Cars_container>();
		CC.Player = player.transform;
		// Spawners are children of Cars, so their positions are local to it.
		CC.spawners.Add(make("Spawner1", 10, 0, 10, CC.gameObject));
		CC.spawners.Add(make("Spawner2", -60, 0, 60, CC.gameObject));

		garage_script shop = make("WeaponShop").AddComponent<garage_script>();
		shop.GMC = GMC;
		shop.CC = CC;
		// Seven prices go to the fields car1_price to car7_price by name: i = 0 sets car1_price to
		// 100 and i = 6 sets car7_price to 700. Each of those fields must exist on garage_script,
		// or GetField gives null and SetValue throws.
		int[] prices = { 100, 200, 300, 400, 500, 600, 700 };
		for (int i = 0; i < prices.Length; i++) {
			typeof(garage_script).GetField("car" + (i + 1) + "_price").SetValue(shop, prices[i]);
		}

		Headquarters_menu HQ = make("CarGarage").AddComponent<Headquarters_menu>();
		HQ.CC = CC;
		HQ.GMC = GMC;

		make("InGameShop").AddComponent<in_game_shop>();

		GameObject intermission = make("Intermission");
		intermission.AddComponent<Image>();
		Mid_game_Ad MGA = intermission.AddComponent<Mid_game_Ad>();
		MGA.MS = MS;
		MGA.J1 = move_stick;
		MGA.J2 = look_stick;
		MGA.to_wait = 120;
		MGA.continue_btn = make("continue_btn", 0, 0, 0, intermission);
		MGA.continue_btn.AddComponent<Animator>();
		MGA.continue_btn.AddComponent<Continue_btn_animation>();
		MGA.AdMobSquarePlaceholder = make("AdMobSquarePlaceholder", 0, 0, 0, intermission);
		// The ad placeholder starts hidden.
		MGA.AdMobSquarePlaceholder.SetActive(false);
		GameObject loader = make("Loader");
		Loading_wait LW = loader.AddComponent<Loading_wait>();
		LW.ANI = loader.AddComponent<Animator>();
		LW.MGA = MGA;
		// Loading_wait and Mid_game_Ad hold each other.
		MGA.LW = LW;

		make("LeavingMsg").AddComponent<endoftheworld>();
		Button_animation pulse = make("PulseBtn").AddComponent<Button_animation>();
		pulse.min_size = 0.9f;
		pulse.max_size = 1.1f;
		make("AdClose").AddComponent<on_close_ad>();

		// ---- cars ----
		Car_switcher car = make_car("Car", 3, 0, 0);
		// The colour changer paints the car's own Renderer.
		car.gameObject.AddComponent<Color_Changer>().mat_to_change = car.gameObject.AddComponent<Renderer>();
		GameObject wreck = make("Wreck");
		wreck.AddComponent<Collider>();
		// The wreck is registered with Host as a prefab and serves as the traffic car's
		// replacement through car_to_replace.
		Host.prefab(wreck);
		Car_switcher traffic = make_car("TrafficCar", 30, 0, 0);
		traffic.fromAI = true;
		// The traffic car's tag overrides the "CAR" that make_car sets; Car_switcher.change_cars
		// sets it back to "CAR" and disables the three traffic components added below.
		traffic.tag = "TrafficCar";
		traffic.gameObject.AddComponent<TSSimpleCar>();
		traffic.gameObject.AddComponent<TSTrafficAI>();
		traffic.gameObject.AddComponent<TSNavigation>();
		Health_script car_health = traffic.gameObject.AddComponent<Health_script>();
		car_health.car = true;
		car_health.car_to_replace = wreck;
		for (int i = 1; i <= 9; i++) {
			// Nine garage cars, GarageCar1 to GarageCar9, all at the local origin of Cars.
			CC.cars.Add(make_car("GarageCar" + i, 0, 0, 0, CC.gameObject).gameObject);
		}

		// ---- pedestrians ----
		make_ped("Ped", 6, 8, 5, false);
		make_ped("Cop", -6, 8, 6, true);

		// ---- missions ----
		GameObject shooting = make("ShootingMission", 0, 0, 40);
		shooting_mission SM = shooting.AddComponent<shooting_mission>();
		SM.thugs = new Thug_script[3];
		for (int i = 0; i < 3; i++) {
			// x = i * 3 - 3 places the three thugs at local x -3, 0 and 3, five units into the
			// mission.
			GameObject thug = make("Thug" + (i + 1), i * 3 - 3, 0, 5, shooting);
			thug.tag = "thug";
			thug.AddComponent<CapsuleCollider>();
			thug.AddComponent<Health_script>().thug = true;
			SM.thugs[i] = thug.AddComponent<Thug_script>();
		}
		// Inactive until the mission starts; shooting_mission.start_mission revives each thug and
		// switches it on.
		shooting.SetActive(false);
		MS.shooting_missions = new GameObject[] { shooting };
		MS.driving_missions = new GameObject[] { goal_mission("DrivingMission", 0, 0, -60) };
		MS.bombing_missions = new GameObject[] { goal_mission("BombingMission", 60, 0, 0) };
		MS.recovery_missions = new GameObject[] { goal_mission("RecoveryMission", -60, 0, 0) };
		// Five markers per mission type, each 50 further on x and on z: ShootingMarker0 at (0,30)
		// up to ShootingMarker4 at (200,230).
		MS.shooting_markers = markers("ShootingMarker", 0, 30);
		MS.driving_markers = markers("DrivingMarker", 0, -30);
		MS.bombing_markers = markers("BombingMarker", 30, 10);
		MS.recovery_markers = markers("RecoveryMarker", -30, 10);

		// ---- beacons ----
		mission_becon("ShootingBecon", "shooting", "Eliminate the gang hiding in the park", 500, 3, 0, 0, 30, mission_becons, MC);
		mission_becon("DrivingBecon", "driving", "Drive to the marked place before the time runs out", 300, 0, 30, 0, -30, mission_becons, MC);
		mission_becon("BombingBecon", "bombing", "Plant the bomb at the warehouse", 400, 0, 0, 30, 10, mission_becons, MC);
		mission_becon("RecoveryBecon", "recover", "Steal the package back", 350, 0, 0, -30, 10, mission_becons, MC);
		// Plain beacons, unlike the mission beacons, report to the beacon popup through BEH.
		becon("Hospital", "Hospital", "Buy a health kit for 100", -20, -20, BEH);
		becon("Headquarters", "Headquarters", "Enter the headquarters", 20, -20, BEH);
		becon("Shop", "Shop", "Enter the weapon shop", 40, -20, BEH);
		becon("Garage", "Garage", "Enter the garage", -40, -20, BEH);
		Becon_setup investment = becon("Investment1", "Investment", "Buy this property for 150, it earns 10", 20, 20, BEH);
		// Investment number 1 is the slot that property_script.Start reads from DataSave.p1 to
		// restore ownership without charging.
		investment.investment_num = 1;
		investment.investment_price = 150;
		investment.investment_earning = 10;
		property_script PRS = investment.gameObject.AddComponent<property_script>();
		PRS.owned_ob = make("owned", 0, 0, 0, investment.gameObject);
		// Hidden until property_script.activate shows it; from then on the property pays 10 into
		// the save every interval.
		PRS.owned_ob.SetActive(false);
		investment.desc2 = "You own this property";

		// ---- world ----
		GameObject money = make("MoneyLoot", -5, 0, 0);
		trigger(money);
		money.AddComponent<loot_script>().type = "money";
		// Registered loot is turned each frame by Game_Manager through RotateStuffList.
		GM.RotateStuffList.Add(money.AddComponent<rotate_stuff>());
		GameObject health = make("HealthLoot", -5, 0, 5);
		trigger(health);
		health.AddComponent<loot_script>().type = "health";
		GM.RotateStuffList.Add(health.AddComponent<rotate_stuff>());
		GameObject crate = make("Crate", 3, 0, 6);
		crate.AddComponent<Collider>();
		// The crate has a Rigidbody, so it can be pushed; the barrel below has none.
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<interactive_obj>();
		GameObject barrel = make("Barrel", 0, 0, 12);
		barrel.AddComponent<Collider>();
		barrel.AddComponent<despawnonhidden>();
		GameObject water = make("water", 0, -1, -100);
		// A flat water volume, 200 by 50, one unit below ground and 100 behind the origin.
		water.AddComponent<Collider>().size = new Vector3(200, 1, 50);
		GameObject limit = make("MapLimit", 0, 0, 300);
		// A wall 600 wide at z = 300, tagged "Maplimit".
		limit.tag = "Maplimit";
		limit.AddComponent<Collider>().size = new Vector3(600, 20, 1);
		GameObject wall = make("Wall", 0, 0, -3);
		// A plain obstacle tagged "city", three units behind the origin.
		wall.tag = "city";
		wall.AddComponent<Collider>().size = new Vector3(10, 5, 1);

		// Runs after every object is built, since it finds inactive objects too, such as the
		// mission objects. The lines that follow must come after it: it gives the empty target a
		// blank, which is set back to null, and it creates the windows that are then closed.
		Scenes.fill_blanks();
		// Found at run time: the editor leaves it empty.
		ATS.target = null;
		// Windows that the editor leaves closed.
		shop.confirm_msg.SetActive(false);
		shop.no_money.SetActive(false);
		inv.no_money.SetActive(false);
	}

	// A car the player can drive: entry point, door, camera point and two exits.
	static Car_switcher make_car(string name, float x, float y, float z, GameObject parent = null) {
		GameObject car = make(name, x, y, z, parent);
		car.tag = "CAR";
		// A solid body and a trigger of the same 2 by 1.5 by 4 size sit on the car.
		car.AddComponent<Collider>().size = new Vector3(2, 1.5f, 4);
		trigger(car).size = new Vector3(2, 1.5f, 4);
		car.AddComponent<Rigidbody>();
		car.AddComponent<car_killer>();
		Car_switcher CS = car.AddComponent<Car_switcher>();
		CS.CUC = car.AddComponent<CarUserControl>();
		// Off until Car_switcher.activate_car_drive enables it.
		CS.CUC.enabled = false;
		// The entry point sits 1.5 to the car's left; its collider_check is a trigger.
		CS.entery_point = make("EntryPoint", -1.5f, 0, 0, car);
		trigger(CS.entery_point);
		CS.entery_point.AddComponent<collider_check>();
		CS.Door = make("Door", -1, 0, 0.5f, car);
		CS.Door.AddComponent<door_script>().door_ani = CS.Door.AddComponent<Animator>();
		CS.campoint = make("CamPoint", 0, 2, -6, car);
		cam_setup CSU = CS.campoint.AddComponent<cam_setup>();
		CSU.distance = 8;
		CSU.height = 3;
		CSU.height_damp = 3;
		CSU.rot_damp = 2;
		// Hidden until activate_car_drive shows it, so the camera picks it only while the car is
		// driven.
		CS.campoint.SetActive(false);
		CS.exit_tr = new Transform[2];
		for (int i = 0; i < 2; i++) {
			// Two exits, at local x -2 and 2, on either side of the car.
			GameObject exit = make("Exit" + (i + 1), i == 0 ? -2 : 2, 0, 0, car);
			trigger(exit);
			exit.AddComponent<collider_check>();
			CS.exit_tr[i] = exit.transform;
		}
		return CS;
	}

	static void make_ped(string name, float x, float z, int models, bool police) {
		GameObject ped = make(name, x, 0, z);
		// Pedestrians carry the same "TrafficCar" tag as traffic cars.
		ped.tag = "TrafficCar";
		ped.AddComponent<CapsuleCollider>();
		ped.AddComponent<Rigidbody>();
		ped.AddComponent<Health_script>().ped = true;
		ped_control PC = ped.AddComponent<ped_control>();
		PC.police = police;
		PC.peds = new GameObject[models];
		for (int i = 0; i < models; i++) {
			PC.peds[i] = make("model" + i, 0, 0, 0, ped);
			PC.peds[i].AddComponent<Animator>();
			// Every model starts inactive, as do the gun below.
			PC.peds[i].SetActive(false);
		}
		PC.Gun = make("Gun", 0, 0.5f, 0.5f, ped);
		PC.Gun.SetActive(false);
		PC.Muzzle = make("Muzzle", 0, 0.5f, 0.7f, ped).AddComponent<MuzzleFlash>();
		PC.raycaster = make("raycaster", 0, 0.5f, 0.6f, ped).transform;
		PC.PCC = ped.AddComponent<PedestrianController>();
		PC.TSN = ped.AddComponent<TSNavigation>();
		PC.TSAI = ped.AddComponent<TSTrafficAI>();
		PC.shooting_as = ped.AddComponent<AudioSource>();
	}

	// A mission with a goal trigger 20 units ahead of it.
	static GameObject goal_mission(string name, float x, float y, float z) {
		GameObject mission = make(name, x, y, z);
		// The goal trigger, 6 by 4 by 6, lies 20 units ahead; mission_goal counts it only while a
		// mission runs.
		GameObject goal = make("Goal", 0, 0, 20, mission);
		trigger(goal).size = new Vector3(6, 4, 6);
		goal.AddComponent<mission_goal>();
		mission.SetActive(false);
		return mission;
	}

	static NJGMapItem[] markers(string name, float x, float z) {
		NJGMapItem[] items = new NJGMapItem[5];
		for (int i = 0; i < 5; i++) {
			// i = 2 places the third marker 100 further on both x and z than the first.
			items[i] = make(name + i, x + i * 50, 0, z + i * 50).AddComponent<NJGMapItem>();
		}
		return items;
	}

	static Becon_setup becon(string name, string type, string desc, float x, float z, becon_event_handler BEH) {
		GameObject b = make(name, x, 0, z);
		// Every beacon is a 3 by 3 by 3 trigger.
		trigger(b).size = new Vector3(3, 3, 3);
		Becon_setup BS = b.AddComponent<Becon_setup>();
		BS.becon_type = type;
		BS.desc = desc;
		BS.BEH = BEH;
		return BS;
	}

	static void mission_becon(string name, string mode, string desc, int reward, int thugs, float seconds, float x, float z, GameObject parent, MissionControl MC) {
		// Mission beacons get no beacon handler; they report through MC instead.
		Becon_setup BS = becon(name, "Mission", desc, x, z, null);
		// MissionBecons sits at the origin, so the beacon's place reads the same in world and
		// local terms.
		BS.transform.SetParent(parent.transform);
		BS.mode = mode;
		BS.reward = reward;
		BS.thugs_to_kill = thugs;
		BS.seconds_left = seconds;
		BS.MC = MC;
	}
}
