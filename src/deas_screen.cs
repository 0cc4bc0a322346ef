using UnityEngine;

public class deas_screen : MonoBehaviour {

	public GameObject dead_normal;
	public GameObject dead_drown;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Re-evaluated every frame, so a change to drown shows at once.
		if (DataSave.Instance.drown == 1) {
			dead_normal.SetActive (false);
			dead_drown.SetActive (true);
		} else {
			dead_normal.SetActive (true);
			dead_drown.SetActive (false);
		}

	}
}
