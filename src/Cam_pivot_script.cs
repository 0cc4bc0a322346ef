using System.Collections.Generic;
using UnityEngine;

public class Cam_pivot_script : MonoBehaviour {


	public GameObject Player;
	public List<GameObject> camera_points = new List<GameObject>();
	public UnityStandardAssets.Utility.SmoothFollow SF;



	// Use this for initialization
	void Start () {
		camera_points.Add (Player);
		look_for_new_cam ();
	}


	public void add_to_list(GameObject more){


		// Only the player and the newest point are kept.
		camera_points = new List<GameObject>();
		camera_points.Add (Player);
		camera_points.Add (more);
	}



	/// <summary>
	/// Every active point with a cam_setup is applied in turn, so the last one in the list wins.
	/// </summary>
	public void look_for_new_cam(){

		for (int i = 0; i < camera_points.Count; i++) {
			if (camera_points [i].activeInHierarchy) {
				cam_setup CS = camera_points [i].GetComponent<cam_setup> ();


				if (CS != null) {
					change_cam ( camera_points [i].transform, CS.distance, CS.height, CS.height_damp, CS.rot_damp);
				} 



			}
		}
	}



	/// <summary>
	/// The follow camera takes the point as its target, with the point's distance, height and damping.
	/// </summary>
	public void change_cam(Transform to_player, float distance, float height , float damp, float r_damp){

		SF.target = to_player;
		SF.distance = distance;
		SF.height = height;
		SF.heightDamping = damp;
		SF.rotationDamping = r_damp;



	}

	// Update is called once per frame
	void Update () {
		
	}
}
