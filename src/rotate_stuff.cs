using UnityEngine;

/// <summary>
/// Spinning loot: Game_Manager turns every entry of its RotateStuffList each frame.
/// </summary>
public class rotate_stuff : MonoBehaviour {

	public void SetRotation(Vector3 rot) {
		transform.eulerAngles = rot;
	}
}
