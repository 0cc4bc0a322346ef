// Stands in for Standard Assets' SmoothFollow camera script.
using UnityEngine;

namespace UnityStandardAssets.Utility {
	public class SmoothFollow : MonoBehaviour {
		public Transform target;
		public float distance = 10;
		public float height = 5;
		public float heightDamping = 2;
		public float rotationDamping = 3;

		// Moves behind the target, damped, and looks at it.
		void LateUpdate() {
			if (target == null) return;
			float dt = Time.deltaTime;
			float angle = Mathf.LerpAngle(transform.eulerAngles.y, target.eulerAngles.y, rotationDamping * dt);
			float y = Mathf.Lerp(transform.position.y, target.position.y + height, heightDamping * dt);
			Vector3 pos = target.position - Quaternion.Euler(0, angle, 0) * Vector3.forward * distance;
			transform.position = new Vector3(pos.x, y, pos.z);
			transform.LookAt(target);
		}
	}
}
