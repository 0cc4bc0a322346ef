using UnityEngine;

/// <summary>
/// Holds a renderer reference only; nothing here changes it.
/// </summary>
public class Color_Changer : MonoBehaviour {

	public Renderer mat_to_change;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
