// Stands in for Realistic Car Controller's touch button.
using UnityEngine;

public class RCCUIController : MonoBehaviour {
	public bool pressing;

	// No parameters: called by name with SendMessage.
	public void OnPointerDown() { pressing = true; }
	public void OnPointerUp() { pressing = false; }
}
