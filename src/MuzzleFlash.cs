using UnityEngine;

/// <summary>
/// A gun's muzzle: Shoot shows the flash for a moment. The muzzle object itself stays active.
/// </summary>
public class MuzzleFlash : MonoBehaviour {

	public GameObject flash;
	public float flash_time = 0.05f;
	float left;

	void Start () {
		if (flash != null && left <= 0) {
			flash.SetActive(false);
		}
	}

	public void Shoot() {
		if (flash == null) {
			return;
		}
		flash.SetActive(true);
		left = flash_time;
	}

	void Update () {
		if (left > 0) {
			left -= Time.deltaTime;
			if (left <= 0) {
				flash.SetActive(false);
			}
		}
	}
}
