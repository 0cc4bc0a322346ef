// Stands in for Standard Assets' CarUserControl: drives the car from the input axes.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Vehicles.Car {
	public class CarUserControl : MonoBehaviour {
		public bool Active;
		public float max_speed = 15;
		public float turn_rate = 60; // degrees per second at full steer

		void Update() {
			if (!enabled || !Active) return;
			float h = CrossPlatformInputManager.GetAxis("Horizontal");
			float v = CrossPlatformInputManager.GetAxis("Vertical");
			transform.rotation = Quaternion.Euler(0, h * turn_rate * Time.deltaTime, 0) * transform.rotation;
			Rigidbody rb = GetComponent<Rigidbody>();
			if (rb != null) rb.velocity = transform.forward * v * max_speed;
		}
	}
}
