// Stands in for the traffic system: traffic cars, navigation, AI and pedestrians.
using System.Collections;
using UnityEngine;

public class TSSimpleCar : MonoBehaviour {
	public bool crashed;
	public float stop_seconds = 3;
	public float crash_speed = 5;

	// A hit at speed crashes the car; hitting the player only holds it still (HitPlayerStopSeconds).
	void OnCollisionEnter(Collision other) {
		Rigidbody rb = GetComponent<Rigidbody>();
		if (rb != null && rb.velocity.magnitude > crash_speed && other.gameObject.tag != "Player") crashed = true;
	}

	// Holds this car still for stop_seconds after it hit the player.
	public IEnumerator HitPlayerStopSeconds() {
		for (float t = 0; t < stop_seconds; t += Time.deltaTime) {
			Rigidbody rb = GetComponent<Rigidbody>();
			if (rb != null) rb.velocity = Vector3.zero;
			yield return null;
		}
	}
}

public class TSNavigation : MonoBehaviour { }

public class TSTrafficAI : MonoBehaviour { }

public class PedestrianController : MonoBehaviour {
	public float speed;

	void Update() {
		if (!enabled) return;
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}
}
