using UnityEngine;

/// <summary>
/// The weapon in the player's hand: its type, damage and ammo slot (4 to 8), raised while
/// shooting and lowered otherwise.
/// </summary>
public class Weapons : MonoBehaviour {

	public string current_type = "pistol"; // "pistol" or "melee", an Animator bool
	public int current_dmg;
	public int weapon_selected;
	public Animator ANI;

	public void Arm_n_shoot() {
		ANI.SetBool(current_type, true);
	}

	public void lower_weapon() {
		ANI.SetBool(current_type, false);
	}
}
