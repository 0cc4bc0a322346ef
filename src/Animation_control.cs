using UnityEngine;

/// <summary>
/// Passes the player's animation parameters on to its Animator.
/// </summary>
public class Animation_control : MonoBehaviour {

	public Animator ANI;

	public void set_bool(string name, bool value) {
		ANI.SetBool(name, value);
	}

	public void set_value(string name, float value) {
		ANI.SetFloat(name, value);
	}
}
