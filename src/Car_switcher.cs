using UnityEngine;
using System.Collections;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Hands a car to the player and takes it back: entry and exit points, door, camera point and
/// the driving controls.
/// </summary>
public class Car_switcher : MonoBehaviour {

	public bool fromAI;
	public GameObject entery_point;
	public GameObject Door;
	public GameObject campoint;
	public Transform[] exit_tr;
	public CarUserControl CUC;
	public float brake = 8; // speed lost per second while slowing down

	// A traffic car becomes, in its place, a car the player drives.
	public void change_cars() {
		fromAI = false;
		gameObject.tag = "CAR";
		if (GetComponent<TSSimpleCar>()) {
			GetComponent<TSSimpleCar>().enabled = false;
		}
		if (GetComponent<TSTrafficAI>()) {
			GetComponent<TSTrafficAI>().enabled = false;
		}
		if (GetComponent<TSNavigation>()) {
			GetComponent<TSNavigation>().enabled = false;
		}
	}

	// The camera point is on only while the car is driven, so Cam_pivot_script picks it then.
	public void activate_car_drive() {
		campoint.SetActive(true);
		CUC.enabled = true;
		GetComponent<Rigidbody>().isKinematic = false;
	}

	// Controls let go; the car brakes until it stands.
	public void slow_down_car() {
		CUC.Active = false;
		StartCoroutine(braking());
	}

	IEnumerator braking() {
		Rigidbody rb = GetComponent<Rigidbody>();
		while (rb.velocity.magnitude > 0) {
			// Stop if the player took the controls back.
			if (CUC.Active) {
				yield break;
			}
			rb.velocity = Vector3.MoveTowards(rb.velocity, Vector3.zero, brake * Time.deltaTime);
			yield return null;
		}
	}

	public void shut_down_car() {
		campoint.SetActive(false);
		CUC.Active = false;
		CUC.enabled = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
	}
}
