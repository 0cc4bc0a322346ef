using UnityEngine;

/// <summary>
/// The game's sound effects (object "SF"): plays the clip with the given name once.
/// </summary>
public class sound_effect : MonoBehaviour {

	public AudioSource AS;
	public AudioClip[] clips;

	void Start () {
		// Made in Splash and looked up by name in every later scene.
		DontDestroyOnLoad(this.gameObject);
	}

	public void Play_sound(string name) {
		foreach (var clip in clips) {
			if (clip != null && clip.name == name) {
				AS.PlayOneShot(clip);
				return;
			}
		}
	}
}
