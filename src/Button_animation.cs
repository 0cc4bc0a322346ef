/*
 * Pulses the object's scale on all three axes at 0.1 units per second. It grows until the x scale
 * reaches max_size, then shrinks until it reaches min_size, then repeats.
 */
using UnityEngine;

public class Button_animation : MonoBehaviour {



	public float min_size;
	public float max_size;
	public float speed;

	private bool going_up = true;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if (going_up) {
			speed = 0.1f;
			if(transform.localScale.x >= max_size){
				going_up = false;
			}
		} else {
			speed = -0.1f;
			if (transform.localScale.x <= min_size) {
				going_up = true;
			}
		}


		transform.localScale = new Vector3(transform.localScale.x + speed * Time.deltaTime, transform.localScale.y + speed * Time.deltaTime, transform.localScale.z + speed * Time.deltaTime);
	}
}
