using UnityEngine;

/// <summary>
/// The goal trigger of a driving, bombing or recovery mission: reached when the player, or the
/// car he drives, enters it during a mission.
/// </summary>
public class mission_goal : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		Mission_selector MS = GameObject.Find("Missions").GetComponent<Mission_selector>();
		if (!MS.inMission) {
			return;
		}
		bool driving = Game_Manager.Instance != null && Game_Manager.Instance.state == "driving";
		if (other.transform.tag == "Player" || (other.transform.tag == "CAR" && driving)) {
			MS.get_progress("reached");
		}
	}
}
