/*
 * Exercises the player side of the game by driving a scene through the Game_test helpers: each
 * test calls new_game, moves objects with go, fires members by name with tap, simulates contacts
 * with touch and push, advances time with wait, then asserts on Game_Manager (GM), save,
 * PlayerPrefs and printed lines. Positions and timings are checked against windows, such as 1.9 s
 * versus 2.1 s, that bracket when a delayed effect must happen. The static helpers tr, go, push,
 * enter, walk and msg hold no state of their own, so every test depends only on the fresh game
 * new_game gives it.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;
using Xunit;

public class Player_tests : Game_test {

	/// <summary>
	/// Looks the object up by name on every call, so it always reflects the current scene.
	/// </summary>
	static Transform tr(string name) { return find(name).transform; }
	/// <summary>
	/// Places the object on the ground plane, with y always 0.
	/// </summary>
	static void go(string name, float x, float z) { tr(name).position = new Vector3(x, 0, z); }

	// B runs into A at the given speed, as "touch A B SPEED".
	static void push(string a, string b, float speed) {
		// a minus b points from B toward A, so B moves at A. If both stand at the same spot,
		// Unity's normalized gives a zero vector and the hit has no speed.
		find(b).GetComponent<Rigidbody>().velocity = (tr(a).position - tr(b).position).normalized * speed;
		touch(a, b);
	}

	/// <summary>
	/// The same three steps the first test checks one by one, leaving the car under the player's
	/// control.
	/// </summary>
	static void enter() {
		tap("Game_Manager", "switch_to_driving");
		tap("Game_Manager", "open_door");
		tap("Game_Manager", "close_door");
	}

	[Fact]
	public void entering_the_car_gives_driving_controls_and_its_camera() {
		new_game();
		Game_Manager gm = GM;
		go("Ped", 1, 1); // a nearer pedestrian is no car
		tap("Game_Manager", "switch_to_driving");
		Assert.Equal("driving", gm.state);
		Assert.Equal(tr("EntryPoint").position, tr("Player").position);
		Assert.True(gm.driving_scontrols.activeSelf);
		Assert.False(gm.walking_controls.activeSelf);
		SmoothFollow sf = get<SmoothFollow>("Camera");
		Assert.Equal(tr("CamPoint"), sf.target);
		Assert.Equal(8f, sf.distance);
		Assert.Equal(3f, sf.height);
		tap("Game_Manager", "open_door");
		Assert.True(printed("sound: enter_car"));
		tap("Game_Manager", "close_door");
		Assert.True(get<Car_switcher>("Car").CUC.Active);
		// The enter and exit buttons stay hidden for 1.9 s after close_door and are back by 2.1 s.
		wait(1.9f);
		Assert.False(gm.enter_car_btn.activeSelf);
		wait(0.2f);
		Assert.True(gm.enter_car_btn.activeSelf && gm.exit_car_bt.activeSelf);
	}

	[Fact]
	public void no_car_when_too_far_or_blocked_then_the_nearer_car() {
		new_game();
		// With no car in reach, the scan is refused without the abort sound; only a blocked entry
		// point plays it.
		go("Player", 0, -20);
		tap("Game_Manager", "switch_to_driving");
		Assert.Equal("walking", GM.state);
		Assert.False(printed("sound: abort_mission"));
		go("Player", 1, 0);
		touch("EntryPoint", "Wall");
		// Lets one step pass so the wall contact is in place before the scan.
		wait(0.02f);
		tap("Game_Manager", "switch_to_driving");
		Assert.True(printed("sound: abort_mission"));
		Assert.Equal("walking", GM.state);
		// The blocked car's distance (2) must not carry over to this scan.
		go("Player", 28, -3.5f);
		tap("Game_Manager", "switch_to_driving");
		Assert.Equal("driving", GM.state);
		Assert.Equal(find("TrafficCar"), GM.closest_car);
	}

	[Fact]
	public void a_traffic_car_is_taken_over_in_its_place_unless_crashed() {
		new_game();
		tap("Cars", "spawn_car", 1);
		go("Player", 28, -2);
		GameObject tc = find("TrafficCar");
		// Crashed by a hard hit
		push("Wall", "TrafficCar", 10);
		tap("Game_Manager", "switch_to_driving");
		Assert.True(printed("sound: abort_mission"));
		Assert.Equal("TrafficCar", tc.tag);
		tc.GetComponent<TSSimpleCar>().crashed = false;
		tap("Game_Manager", "switch_to_driving");
		Assert.Equal("CAR", tc.tag);
		Assert.False(tc.GetComponent<Car_switcher>().fromAI || tc.GetComponent<TSSimpleCar>().enabled);
		// The player stood at (28, -2), but the car is taken over where it stands, at (30, 0, 0).
		Assert.Equal(new Vector3(30, 0, 0), tc.transform.position);
		// The nearest CAR, not the last found (GarageCar1).
		Assert.Equal(tc, GM.closest_car);
		Assert.Equal(tc.GetComponent<Car_switcher>().entery_point.transform.position, tr("Player").position);
	}

	[Fact]
	public void driving_then_leaving_at_the_first_free_exit() {
		new_game();
		enter();
		Host.set_axis("Vertical", 1);
		wait(1);
		Rigidbody car = get<Rigidbody>("Car");
		Assert.True(car.transform.position.z > 10);
		Host.set_axis("Vertical", 0);
		// The car is still moving, so leaving waits: after 0.5 s the state is still driving with
		// speed between 2 and 14, and by 2 s the player is out at Exit1.
		tap("Game_Manager", "switch_to_walking");
		wait(0.5f);
		Assert.Equal("driving", GM.state);
		Assert.InRange(car.velocity.magnitude, 2, 14);
		wait(1.5f);
		Assert.Equal("walking", GM.state);
		Assert.Equal(tr("Exit1").position, tr("Player").position);
		// Standing car, Exit1 blocked: out at once by Exit2.
		touch("Exit1", "Wall");
		wait(0.02f);
		tap("Game_Manager", "switch_to_driving");
		tap("Game_Manager", "switch_to_walking");
		Assert.Equal("walking", GM.state);
		Assert.Equal(tr("Exit2").position, tr("Player").position);
	}

	[Fact]
	public void health_hits_regen_water_bar_and_refill() {
		new_game();
		Game_Manager gm = GM;
		int h = gm.health;
		push("Player", "TrafficCar", 10);
		// A hit at speed 10 costs 40. After 1 s, regeneration gives back 2, so h-38. A second hit
		// inside the cooldown costs nothing.
		Assert.Equal(h - 40, gm.health);
		wait(1);
		Assert.Equal(h - 38, gm.health);
		untouch("Player", "TrafficCar");
		push("Player", "TrafficCar", 10);
		Assert.Equal(h - 38, gm.health);
		untouch("Player", "TrafficCar");
		wait(1.1f);
		h = gm.health;
		push("Player", "TrafficCar", 10);
		Assert.Equal(h - 40, gm.health);
		wait(0.02f);
		// The bar's x offset is health minus 160, so it sits at 0 when health is full.
		Assert.Equal(gm.health - 160, gm.health_bar.localPosition.x);
		Assert.True(gm.health_btn.activeSelf);
		gm.health = 158;
		wait(2);
		// 158 plus 2 per second passes 160, but health stays capped at 160.
		Assert.Equal(160, gm.health);
		touch("Player", "water");
		wait(1.1f);
		Assert.Equal(158, gm.health);
		wait(1);
		// In water health falls 2 a second: 158 after 1.1 s, 156 after 2.1 s.
		Assert.Equal(156, gm.health);
		tap("Game_Manager", "refill_health");
		Assert.Equal(160, gm.health);
		// A refill costs 50, taking the starting 200 (the same as in the loot test) down to 150.
		Assert.Equal(150, PlayerPrefs.GetInt("money"));
		Assert.False(gm.health_btn.activeSelf);
		// Short of money: no refill.
		save.money = 40;
		gm.health = 100;
		tap("Game_Manager", "refill_health");
		Assert.Equal(100, gm.health);
		Assert.Equal(40, save.money);
		// A fast body that is no traffic car hurts too, within the same cooldown
		push("Player", "Crate", 10);
		untouch("Player", "Crate");
		push("Player", "Crate", 10);
		Assert.Equal(60, gm.health);
	}

	[Fact]
	public void drowning_then_dead_screen_and_respawn() {
		new_game();
		GM.health = 2;
		go("Player", 40, 40);
		touch("Player", "water");
		wait(1.1f);
		// One water tick takes health 2 to 0, so the death counts as drowning.
		Assert.Equal(1, save.drown);
		// The controls off, the death cam at the dead player
		Assert.False(active("MoveStick") || active("LookStick") || active("ShootBtn"));
		Assert.InRange(Vector3.Distance(tr("DeathCam").position, tr("Player").position), 0, 10);
		Assert.True(get<Death_cam>("DeathCam").death_cam.enabled);
		float z = tr("DeathCam").position.z;
		wait(0.5f);
		// Over 0.5 s the death camera moves to a smaller z.
		Assert.True(tr("DeathCam").position.z < z);
		Assert.False(active("DeadScreen"));
		wait(2);
		deas_screen ds = get<deas_screen>("DeadScreen");
		Assert.True(active("DeadScreen") && ds.dead_drown.activeSelf && !ds.dead_normal.activeSelf);
		tap("GameplayMenu", "change_menu", "respawn");
		wait(2.5f);
		Assert.True(printed("scene: loadlvls"));
		Assert.Equal("GamePlay", Host.scene);
		// 2.5 s after respawn is chosen, the level reloads with the respawn flag at 1 and the dead
		// flag cleared.
		Assert.Equal(1, PlayerPrefs.GetInt("respawn"));
		Assert.Equal(0, save.dead);
		Assert.False(active("DeadScreen"));
		// A hit that leaves no health kills: the normal picture.
		GM.health = 30;
		push("Player", "TrafficCar", 10);
		// A 40 point hit on 30 health leaves 0, not -10.
		Assert.Equal(0, GM.health);
		wait(2.1f);
		ds = get<deas_screen>("DeadScreen");
		Assert.True(active("DeadScreen") && ds.dead_normal.activeSelf && !ds.dead_drown.activeSelf);
	}

	[Fact]
	public void loot_pays_heals_and_spins() {
		new_game();
		float y = tr("MoneyLoot").eulerAngles.y;
		wait(0.5f);
		// The loot turns 10 degrees in 0.5 s, that is 20 degrees a second.
		Assert.Equal(y + 10, tr("MoneyLoot").eulerAngles.y, 0.1f);
		touch("Car", "MoneyLoot");
		// A car touching the loot pays nothing, so money stays at 200. The player then gets 50,
		// making 250.
		Assert.Equal(200, save.money);
		touch("Player", "MoneyLoot");
		Assert.True(printed("sound: add_money"));
		Assert.Equal(250, PlayerPrefs.GetInt("money"));
		touch("Player", "HealthLoot");
		Assert.Equal(160, GM.health);
		wait(0.02f);
		Assert.Null(Host.find("MoneyLoot"));
		Assert.Null(Host.find("HealthLoot"));
	}

	[Fact]
	public void walking_and_the_cameras() {
		new_game();
		SmoothFollow sf = get<SmoothFollow>("Camera");
		// The player's cam_setup reaches SmoothFollow.
		Assert.Equal(4f, sf.distance);
		Assert.Equal(2f, sf.height);
		float[] cull = get<Camera>("Camera").layerCullDistances;
		Assert.Equal(300f, cull[0]);
		// Layer 0 culls at 300 and layer 4 at 150.
		Assert.Equal(150f, cull[4]);
		Assert.False(CrossPlatformInputManager.AxisExists("lookV") || CrossPlatformInputManager.AxisExists("moveV"));
		Assert.Equal(2f, walk(1), 0.05f);
		// Forward walking covers 2 a second; backward covers a third of that.
		Assert.Equal(-2f / 3, walk(-1), 0.05f);
		// Armed while the shoot button is held.
		tap("ShootBtn", "OnPointerDown");
		// Holding the shoot button halves forward speed to 1 a second.
		Assert.Equal(1f, walk(1), 0.05f);
		Assert.True(get<Animator>("Player").GetBool("pistol"));
		tap("ShootBtn", "OnPointerUp");
		touch("PlayerSensor", "Wall");
		Assert.Equal(0f, walk(1));
		Host.set_axis("Vertical", 0);
		MouseOrbit mo = get<MouseOrbit>("Camera");
		Host.set_axis("Ver", 1);
		wait(0.1f);
		Assert.True(mo.other_cam_on);
		Host.set_axis("Ver", 0);
		wait(2.9f);
		Assert.True(mo.other_cam_on);
		wait(0.2f);
		// The other camera stays on through 3.0 s after the push and is off by 3.2 s.
		Assert.False(mo.other_cam_on);
		// Pushed up, the camera lowers (0.3 a frame); a step past min_height (1) is snapped back
		// on the next frame, even with the stick held.
		Host.set_axis("lookV", 0.9f);
		wait(0.04f);
		// Two frames of 0.02 s take 2 down by 0.6 to 1.4. Two more reach 0.8, below the minimum.
		Assert.Equal(1.4f, sf.height, 0.01f);
		wait(0.04f);
		Assert.Equal(0.8f, sf.height, 0.01f);
		wait(0.02f);
		Assert.Equal(1f, sf.height, 0.01f);
	}

	/// <summary>
	/// Returns the z distance covered in one second at axis value v. The axis is left set, so
	/// callers reset it themselves, as the camera part does before testing MouseOrbit.
	/// </summary>
	static float walk(float v) {
		float z = tr("Player").position.z;
		Host.set_axis("Vertical", v);
		wait(1);
		return tr("Player").position.z - z;
	}

	[Fact]
	public void world_edges_warn_kill_and_drown() {
		new_game();
		touch("Car", "MapLimit");
		Assert.Equal("You reached the end of the world , turn around", msg());
		wait(2.9f);
		Assert.NotEmpty(msg());
		wait(0.2f);
		// The warning stays up for 2.9 s and is gone by 3.1 s.
		Assert.Empty(msg());
		touch("Player", "MapLimit");
		// A walking player at the map limit dies without drowning. A car entering water then
		// counts as a drowning and shows the dead screen at once.
		Assert.Equal(1, save.dead);
		Assert.Equal(0, save.drown);
		Assert.True(get<Death_cam>("DeathCam").animate);
		touch("Car", "water");
		Assert.Equal(1, save.drown);
		Assert.True(active("DeadScreen"));
	}

	static string msg() { return get<endoftheworld>("LeavingMsg").notice1.text; }

	[Fact]
	public void props_crate_pulse_despawn_and_ad_flag() {
		new_game();
		Rigidbody crate = get<Rigidbody>("Crate");
		touch("Crate", "Wall");
		Assert.Equal(RigidbodyConstraints.FreezeAll, crate.constraints);
		push("Crate", "Car", 5);
		Assert.Equal(RigidbodyConstraints.None, crate.constraints);
		wait(9.9f);
		Assert.NotNull(Host.find("Crate"));
		wait(0.2f);
		// Once freed by the hit, the crate is still present at 9.9 s and gone by 10.1 s.
		Assert.Null(Host.find("Crate"));
		// The pulse stays within its limits and reaches both.
		Transform pulse = tr("PulseBtn");
		// The start values lie outside the range, so the first real sample replaces both.
		float lo = 9, hi = 0;
		for (int i = 0; i < 300; i++) {
			wait(0.02f);
			lo = System.Math.Min(lo, pulse.localScale.x);
			hi = System.Math.Max(hi, pulse.localScale.x);
		}
		Assert.InRange(lo, 0.89f, 0.91f);
		Assert.InRange(hi, 1.09f, 1.11f);
		// Off screen means inactive.
		Assert.True(active("Barrel"));
		go("Barrel", 0, -30);
		wait(0.02f);
		Assert.False(active("Barrel"));
		tap("AdClose", "close_ad");
		tap("AdClose", "show_ad");
		Assert.Equal(1, PlayerPrefs.GetInt("ad_shown"));
		PlayerPrefs.SetInt("day_seen", 0);
		tap("AdClose", "show_ad");
		// With day_seen set to 0, show_ad leaves ad_shown at 0 instead of 1.
		Assert.Equal(0, PlayerPrefs.GetInt("ad_shown"));
	}
}
