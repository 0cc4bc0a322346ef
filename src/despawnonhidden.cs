using UnityEngine;

public class despawnonhidden : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame

	void OnBecomeInvisible (){
		gameObject.SetActive (false);
	}

	void Update () {

		// Needs a camera tagged MainCamera; outside 0 to 1 on x or y means off screen.
		Vector3 myPos = Camera.main.WorldToViewportPoint(transform.position);//this will return world coords in the viewport.
		if (myPos.x < 0 || myPos.x > 1 || myPos.y < 0 || myPos.y > 1)
            {

                OnBecomeInvisible ();
            
            }//not within view port bounds 
	}
}
