using UnityEngine;
using System.Collections;

/// <summary>
/// A shooting-mission thug: once alerted it faces the player and fires at a steady rate.
/// </summary>
public class Thug_script : MonoBehaviour {

	public bool alert_to_player;
	public bool dead;
	public float fire_rate = 1;
	public int damage = 10;
	float FR;

	void Update () {
		if (dead || !alert_to_player || Game_Manager.Instance == null) {
			return;
		}
		transform.LookAt(Game_Manager.Instance.Player.transform);
		FR -= Time.deltaTime;
		if (FR <= 0) {
			FR = fire_rate;
			// Half the shots hit.
			if (Random.Range(0, 2) == 0) {
				Game_Manager.Instance.hit_player(damage);
			} else {
				Game_Manager.Instance.miss_player();
			}
		}
	}

	public void kill_thug() {
		// Health keeps going below 0 on later hits; count the kill once.
		if (dead) {
			return;
		}
		dead = true;
		alert_to_player = false;
		Auto_target_system.Instance.remove_enemy(this.gameObject);
		GameObject.Find("Missions").GetComponent<Mission_selector>().get_progress("thug");
		StartCoroutine(hide_body(3f));
	}

	IEnumerator hide_body(float secs) {
		yield return new WaitForSeconds(secs);
		if (dead) {
			gameObject.SetActive(false);
		}
	}

	// Back alive at full health, not alerted (a started or restarted mission).
	public void revive() {
		dead = false;
		alert_to_player = false;
		FR = fire_rate;
		GetComponent<Health_script>().health = 100;
		gameObject.SetActive(true);
	}
}
