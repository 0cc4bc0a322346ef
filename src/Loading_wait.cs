using UnityEngine;

/// <summary>
/// Keeps the loading animator running while the game is paused with timeScale 0.
/// </summary>
public class Loading_wait : MonoBehaviour {

    public Animator ANI;
    public Mid_game_Ad MGA;

	// Use this for initialization
	void Start () 
    { 
	    ANI.updateMode =  AnimatorUpdateMode.UnscaledTime;
	}

    public void reset_loader()
    { 
        // Called from the loader animation to resume play.
        MGA.reset_loader();
    }
}
