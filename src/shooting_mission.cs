using UnityEngine;

/// <summary>
/// A shooting mission: its thugs are brought back whole each time it starts.
/// </summary>
public class shooting_mission : MonoBehaviour {

	public Thug_script[] thugs;

	public void start_mission() {
		foreach (var thug in thugs) {
			thug.revive();
		}
	}
}
