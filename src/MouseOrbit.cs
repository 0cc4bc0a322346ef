using UnityEngine;

/// <summary>
/// While other_cam_on, the camera orbits the camera target by the look stick.
/// </summary>
public class MouseOrbit : MonoBehaviour {

	public bool other_cam_on;
	public float distance = 6;
	public float x_speed = 120;
	public float y_speed = 120;
	public float y_min = -20;
	public float y_max = 80;

	float x;
	float y;
	bool was_on;

	void LateUpdate () {
		if (!other_cam_on || Game_Manager.Instance == null) {
			was_on = false;
			return;
		}
		// Start from where the camera looks now, so it does not jump.
		if (!was_on) {
			was_on = true;
			x = transform.eulerAngles.y;
			y = transform.eulerAngles.x;
			if (y > 180) {
				y -= 360;
			}
		}
		Transform target = Game_Manager.Instance.Cam_Target();
		x += CnControls.CnInputManager.GetAxis("Hor") * x_speed * Time.deltaTime;
		y -= CnControls.CnInputManager.GetAxis("Ver") * y_speed * Time.deltaTime;
		y = Mathf.Clamp(y, y_min, y_max);

		Quaternion rotation = Quaternion.Euler(y, x, 0);
		transform.position = target.position - rotation * Vector3.forward * distance;
		transform.LookAt(target);
	}
}
