/*
 * Plays the city scene end to end through the host: each test starts or loads a game, moves
 * objects, touches beacons or sends messages by name, lets time run, and checks panels, texts,
 * time scale and the PlayerPrefs store. The helpers wrap the recurring routes: saved reaches the
 * city through the menu's Continue, confirm and start work a beacon's popup, and kill_thugs
 * finishes the shooting targets. Money is read either as pref, the stored value, or as save.money,
 * the live DataSave; a test picks whichever its step has already written.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class City_tests : Game_test {

	/// <summary>
	/// Looked up anew on each access, so after a scene load these reach the freshly loaded objects.
	/// </summary>
	static Mission_selector MS { get { return get<Mission_selector>("Missions"); } }
	static Inventory_script inv { get { return get<Inventory_script>("Inventory"); } }
	static int pref(string key) { return PlayerPrefs.GetInt(key); }

	// A saved game (keys as a store purchase would set them) read by the menu, then Continue.
	void saved(string key, int value) {
		// FST at 1 is what lets continue_game leave the menu. The 2.5 s wait covers the loading
		// screen before the scene check.
		PlayerPrefs.SetInt("FST", 1);
		PlayerPrefs.SetInt(key, value);
		Host.load_scene("Menu");
		wait(0.1f);
		tap("MainMenu", "continue_game");
		wait(2.5f);
		Assert.Equal("GamePlay", Host.scene);
	}

	// Walk into a beacon and press its popup's confirm.
	static void confirm(string becon) {
		// Leaving first makes every call a fresh entry, so repeated confirms at one beacon each
		// bring its popup up again.
		untouch("Player", becon);
		touch("Player", becon);
		tap("BeconPopup", "confirm");
	}

	// Accept the mission at a beacon and get past the pre-mission ad.
	static void start(string becon) {
		touch("Player", becon);
		tap("MissionPopup", "accept_mission");
		// Both the intermission and the loader have to be dismissed before play resumes; the
		// shooting test shows time stays at 0 until reset_loader.
		tap("Intermission", "press_continue");
		tap("Loader", "reset_loader");
	}

	static void kill_thugs() {
		// Deals 100 to each of Thug1 to Thug3, including one already killed, so it also checks
		// that a dead thug is not counted twice.
		for (int i = 1; i <= 3; i++) tap("Thug" + i, "take_damage", 100);
	}

	[Fact]
	public void mission_offer_shows_and_hides() {
		new_game();
		MissionControl MC = get<MissionControl>("MissionPopup");
		touch("Player", "ShootingBecon");
		Assert.True(MC.window_s.activeSelf && MC.mission_image.activeSelf);
		Assert.Equal("Eliminate the gang hiding in the park", MC.des_s.GetComponent<Text>().text);
		Assert.Equal("500", MC.reward_t.text);
		Assert.Equal(MC.mission_type1, MC.Mission_type.sprite);
		untouch("Player", "ShootingBecon");
		Assert.False(MC.window_s.activeSelf);
		touch("Player", "ShootingBecon");
		tap("MissionPopup", "deny_mission");
		Assert.False(MC.window_s.activeSelf || MC.des_s.activeSelf);
	}

	[Fact]
	public void shooting_mission_pays_once_per_thug() {
		new_game();
		int money = save.money;
		touch("Player", "ShootingBecon");
		tap("MissionPopup", "accept_mission");
		// Time is frozen from accepting the mission until reset_loader.
		wait(1);
		Assert.Equal(0, Time.timeScale);
		tap("Intermission", "press_continue");
		Assert.Equal(0, Time.timeScale);
		tap("Loader", "reset_loader");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Eliminate 3 threats", MS.mission_txt.text);
		// hits at and below 0 count the kill once
		for (int i = 0; i < 3; i++) tap("Thug1", "take_damage", 60);
		// Three hits on Thug1 lower the count from 3 to only 2.
		Assert.Equal(2, MS.thugs_to_kill);
		kill_thugs();
		// Pays 500 just once, even though Thug1 was struck again.
		Assert.Equal(money + 500, pref("money"));
		// The finished shooting marker turns to type 8, and shooting_0 records it in the store.
		Assert.Equal(8, get<NJGMapItem>("ShootingMarker0").type);
		Assert.Equal(1, pref("shooting_0"));
		Assert.True(MS.mission_comp.activeSelf);
		// The completion panel and mission window close again after about 5 s.
		wait(5.1f);
		Assert.False(MS.window_ob.activeSelf || MS.mission_comp.activeSelf);
	}

	[Fact]
	public void driving_mission_counts_down_and_reaches_goal() {
		new_game();
		int money = save.money;
		start("DrivingBecon");
		// Restarted while running, it still tears down after the goal
		tap("Missions", "restart_mission");
		tap("Intermission", "press_continue");
		tap("Loader", "reset_loader");
		wait(1);
		// The clock starts at 30, so 1 s in it shows 29.
		Assert.Equal(" --( 29 )--", MS.mission_txt.text);
		touch("Player", "Goal");
		Assert.Equal(" --( REACHED )--", MS.mission_txt.text);
		Assert.Equal(money + 300, pref("money"));
		wait(5.1f);
		Assert.False(MS.window_ob.activeSelf || active("DrivingMission"));
	}

	[Fact]
	public void driving_mission_times_out_restarts_and_aborts() {
		new_game();
		int money = save.money;
		start("DrivingBecon");
		// Just over the 30 s limit: the mission fails and no money is added.
		wait(30.1f);
		Assert.Equal(" --( TIME OUT )--", MS.mission_txt.text);
		Assert.True(MS.mission_failed.activeSelf);
		Assert.Equal(money, save.money);
		// restart: counters back, player at the mission's marker
		find("Player").transform.position = new Vector3(5, 0, 5);
		tap("Missions", "restart_mission");
		Assert.Equal(30, MS.seconds_to_end);
		Assert.True(MS.timed && MS.inMission && MS.window_ob.activeSelf);
		Assert.Equal(find("DrivingMarker0").transform.position, find("Player").transform.position);
		// every fifth restart forces the ad
		Mid_game_Ad MGA = get<Mid_game_Ad>("Intermission");
		// The restart above was the first; these make four, and the fifth brings up the ad and
		// sets the restarts key back to 0.
		for (int i = 2; i <= 4; i++) tap("Missions", "restart_mission");
		Assert.False(MGA.showing_ads);
		tap("Missions", "restart_mission");
		Assert.True(MGA.showing_ads);
		Assert.Equal(0, pref("restarts"));
		// Clears the ad's loader before aborting, so the abort is tested with play running.
		tap("Loader", "reset_loader");
		tap("Missions", "abort_mission");
		wait(0.5f);
		Assert.False(MS.inMission || MS.window_ob.activeSelf || active("DrivingMission"));
		// the aborted mission's clock stops: no TIME OUT later
		wait(30);
		Assert.False(MS.mission_failed.activeSelf);
	}

	[Fact]
	public void bombing_and_recovery_missions_complete_at_their_goals() {
		new_game();
		int money = save.money;
		start("BombingBecon");
		Assert.Equal("plant the bomb", MS.mission_txt.text);
		touch("Player", "Goal");
		// Bombing pays 400. Recovery later brings the total gain to 750, so it pays 350.
		Assert.Equal(money + 400, pref("money"));
		// The explosion sound comes about 5 s after the bomb is planted, between the 4.9 s and 5.1
		// s checks.
		wait(4.9f);
		Assert.False(printed("sound: explosion"));
		wait(0.2f);
		Assert.True(printed("sound: explosion"));
		start("RecoveryBecon");
		Assert.Equal("steal the package", MS.mission_txt.text);
		touch("Player", "Goal");
		Assert.Equal(money + 750, pref("money"));
	}

	[Fact]
	public void finished_marker_shows_after_reload() {
		new_game();
		start("ShootingBecon");
		kill_thugs();
		// After the reload, one short frame lets the markers read the stored shooting_0 flag; only
		// marker 0 was finished.
		Host.load_scene("GamePlay");
		wait(0.02f);
		Assert.Equal(8, get<NJGMapItem>("ShootingMarker0").type);
		Assert.NotEqual(8, get<NJGMapItem>("ShootingMarker1").type);
	}

	[Fact]
	public void hospital_sells_until_full_or_broke() {
		saved("money", 750);
		confirm("Hospital");
		// A health item costs 100: 750 becomes 650.
		Assert.Equal(650, pref("money"));
		Assert.Equal(new[] { "health" }, inv.list_of_items);
		Assert.False(get<becon_event_handler>("BeconPopup").window_bg.activeSelf);
		for (int i = 0; i < 5; i++) confirm("Hospital");
		// Six purchases fill the inventory and leave 150. The seventh is refused and the money
		// stays at 150.
		confirm("Hospital"); // six items: full
		Assert.Equal("No space left in the inventory", inv.notice_txt.text);
		Assert.Equal(150, save.money);
		// Six used items leave room again
		for (int i = 0; i < 6; i++) tap("Inventory", "use_item", i);
		// Buying again after the six items are used takes 100, leaving 50. The next try fails
		// because 50 is below the price.
		confirm("Hospital");
		Assert.Equal(50, save.money);
		Assert.Equal("health", inv.list_of_items[0]);
		confirm("Hospital");
		Assert.Equal("Not enough money", inv.notice_txt.text);
		Assert.Equal(50, save.money);
	}

	[Fact]
	public void beacons_open_home_and_garage_panels() {
		new_game();
		Gameplay_menu_control GMC = get<Gameplay_menu_control>("GameplayMenu");
		// Headquarters leads to the home panel; the shop and the garage both lead to garage. Each
		// panel is closed with none before the next beacon.
		foreach (var (becon, panel) in new[] { ("Headquarters", "home"), ("Shop", "garage"), ("Garage", "garage") }) {
			confirm(becon);
			Assert.Equal(panel, GMC.current_scene);
			Assert.True(GMC.garage_s.activeSelf);
			tap("GameplayMenu", "change_menu", "none");
		}
	}

	[Fact]
	public void investment_is_bought_once_and_pays() {
		new_game();
		confirm("Hospital");
		// After the hospital purchase the money is too little for the property. The loot below
		// makes it enough, and buying leaves exactly 0.
		confirm("Investment1");
		Assert.Equal("Not enough money", inv.notice_txt.text);
		Assert.Equal(0, pref("p1"));
		touch("Player", "MoneyLoot");
		confirm("Investment1");
		Assert.Equal(0, pref("money"));
		Assert.Equal(1, pref("p1"));
		Assert.True(active("owned"));
		untouch("Player", "Investment1");
		touch("Player", "Investment1");
		Assert.Equal("You own this property", get<becon_event_handler>("BeconPopup").desc_t.text);
		tap("BeconPopup", "confirm");
		Assert.Equal("pro", get<Gameplay_menu_control>("GameplayMenu").current_scene);
		// An owned property adds 10 to the stored money every 10 s.
		wait(10.1f);
		Assert.Equal(10, pref("money"));
		// Owned in the save at a later start, it pays again and confirm charges nothing
		saved("p1", 1);
		wait(10.1f);
		Assert.Equal(20, pref("money"));
		confirm("Investment1");
		Assert.Equal(20, save.money);
		Assert.Equal("pro", get<Gameplay_menu_control>("GameplayMenu").current_scene);
	}

	[Fact]
	public void inventory_item_heals_and_slot_is_refilled() {
		new_game();
		confirm("Hospital");
		// A hit of 50, then the item heals; the slot goes back to empty, both in the list and in
		// its sprite.
		tap("Game_Manager", "hit_player", 50);
		tap("Inventory", "use_item", 0);
		Assert.Equal(160, GM.health);
		Assert.Equal("empty", inv.list_of_items[0]);
		Assert.Equal("empty", inv.items_images[0].sprite.name);
		// The next purchase goes into the empty slot
		confirm("Hospital");
		Assert.Equal(new[] { "health" }, inv.list_of_items);
		Assert.False(inv.no_money.activeSelf);
	}

	[Fact]
	public void weapon_shop_sells_and_refuses() {
		saved("money", 500);
		garage_script shop = get<garage_script>("WeaponShop");
		Assert.False(shop.confirm_msg.activeSelf || shop.no_money.activeSelf);
		tap("WeaponShop", "select_car", 3);
		Assert.True(shop.confirm_msg.activeSelf);
		tap("WeaponShop", "deny_order");
		Assert.False(shop.confirm_msg.activeSelf);
		Assert.True(shop.car3_yes.activeSelf);
		tap("WeaponShop", "select_car", 3);
		// Weapon 3 costs 300: 500 becomes 200, and the 200 left is too little for weapon 4.
		tap("WeaponShop", "confirm_order");
		wait(0.02f);
		Assert.Equal(200, pref("money"));
		Assert.Equal(1, pref("w3"));
		Assert.True(shop.car3_no.activeSelf && !shop.car3_yes.activeSelf);
		tap("WeaponShop", "select_car", 4);
		Assert.True(shop.no_money.activeSelf && !shop.confirm_msg.activeSelf);
		tap("WeaponShop", "close_window");
		Assert.False(shop.no_money.activeSelf);
	}

	[Fact]
	public void garage_spawns_owned_car_at_nearest_spawner() {
		// Car 9 is owned through the store directly, car 1 through the saved game; car 2 is not
		// owned.
		PlayerPrefs.SetInt("car9", 1);
		saved("car1", 1);
		Gameplay_menu_control GMC = get<Gameplay_menu_control>("GameplayMenu");
		tap("GameplayMenu", "change_menu", "home");
		// Placed so that Spawner2 is the nearest spawner, which is where the car is expected to
		// appear.
		find("Player").transform.position = new Vector3(-50, 0, 50);
		tap("CarGarage", "select_car", 2);
		Assert.False(active("GarageCar2"));
		Assert.Equal("home", GMC.current_scene);
		tap("CarGarage", "select_car", 1);
		Assert.True(active("GarageCar1"));
		Assert.Equal(find("Spawner2").transform.position, find("GarageCar1").transform.position);
		Assert.Equal("none", GMC.current_scene);
		// All nine cars are in the scene
		tap("CarGarage", "select_car", 9);
		Assert.True(active("GarageCar9") && !active("GarageCar1"));
	}

	[Fact]
	public void gun_shoots_target_empties_reloads_and_melee_hits_near() {
		new_game();
		gun_control GC = get<gun_control>("Player");
		Health_script ped = get<Health_script>("Ped");
		// The cop is moved far off so only the ped is in range of the targeting trigger.
		find("Cop").transform.position = new Vector3(200, 0, 200);
		touch("Targeting", "Ped");
		UnityEngine.Random.InitState(1); // the scared Ped flees
		tap("ShootBtn", "OnPointerDown");
		wait(0.1f);
		Assert.True(ped.target_sprite.activeSelf);
		// The first shot takes 25 from the ped's 100, and the next shot 0.5 s later takes it to
		// 50.
		Assert.Equal(75, ped.health);
		// A hit shows the hitting pointer
		Assert.Equal(GC.shooting_hitting_s, GC.Pointer.sprite);
		Assert.Equal(7, get<PedestrianController>("Ped").speed);
		wait(0.5f);
		Assert.Equal(50, ped.health);
		Assert.Equal(20, GC.ammo_bar.localPosition.x);
		// No longer the nearest, the ped loses its marker
		find("TrafficCar").transform.position = new Vector3(0, 0, 1);
		touch("Targeting", "TrafficCar");
		wait(0.02f);
		Assert.False(ped.target_sprite.activeSelf);
		untouch("Targeting", "TrafficCar");
		untouch("Targeting", "Ped");
		wait(0.5f);
		Assert.Equal(50, ped.health);
		Assert.Equal(GC.shooting_s, GC.Pointer.sprite);
		// Held fire empties the magazine, shows the reload button and plays the empty sound.
		wait(10.5f);
		Assert.True(GC.reload_btn.activeSelf);
		Assert.True(printed("sound: empty_s"));
		tap("ShootBtn", "OnPointerUp");
		tap("Player", "reload_gun");
		// The bar is still at 220 at 2.9 s and full by 3.1 s.
		wait(2.9f); // the bar: 220 empty, 0 full
		Assert.Equal(220, GC.ammo_bar.localPosition.x);
		wait(0.2f);
		Assert.Equal(0, GC.ammo_bar.localPosition.x);
		// melee hits every pedestrian within 4
		find("Ped").transform.position = new Vector3(0, 0, 2);
		find("Cop").transform.position = new Vector3(3, 0, 0);
		tap("Player", "melee_attack");
		Assert.Equal(25, ped.health);
		Assert.Equal(75, get<Health_script>("Cop").health);
	}

	[Fact]
	public void pedestrians_flee_or_attack_and_traffic_leaves_wreck() {
		new_game();
		// seed 1: both rolls say flee; the police attack anyway
		UnityEngine.Random.InitState(1);
		tap("Ped", "get_scared");
		Assert.Equal(7, get<PedestrianController>("Ped").speed);
		tap("Cop", "get_scared");
		Assert.Equal(0, get<PedestrianController>("Cop").speed);
		Assert.True(get<ped_control>("Cop").Gun.activeSelf);
		int health = GM.health;
		wait(3.1f);
		Transform cop = find("Cop").transform;
		// After 3.1 s the cop faces the player.
		Assert.True(Vector3.Distance(cop.forward, (find("Player").transform.position - cop.position).normalized) < 0.01f);
		int hits = Host.lines.FindAll(l => l == "sound: hit_p").Count;
		int misses = Host.lines.FindAll(l => l == "sound: miss_p").Count;
		// Three shots in that time, with hits and misses both present under seed 1.
		Assert.Equal(3, hits + misses);
		Assert.True(hits > 0 && misses > 0);
		// 10 a hit; +1 each 0.5 s of healing (7 ticks here)
		Assert.Equal(health + 7 - 10 * hits, GM.health);
		// killed: dead at once, reset after 3 s
		tap("Ped", "take_damage", 100);
		Assert.False(get<PedestrianController>("Ped").enabled);
		wait(3.1f);
		Assert.False(active("Ped"));
		// Back from the pool, one model shows and it walks and dies again
		find("Ped").SetActive(true);
		Assert.Single(get<ped_control>("Ped").peds, m => m.activeSelf);
		Assert.True(get<PedestrianController>("Ped").enabled);
		Assert.Equal(RigidbodyConstraints.None, get<Rigidbody>("Ped").constraints);
		tap("Ped", "die");
		Assert.False(get<PedestrianController>("Ped").enabled);
		tap("TrafficCar", "take_damage", 100);
		Assert.False(active("TrafficCar"));
		// The destroyed car is hidden, and the wreck takes its place at the same spot.
		Assert.Equal(find("TrafficCar").transform.position, find("Wreck").transform.position);
	}
}
