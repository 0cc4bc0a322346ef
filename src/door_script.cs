using UnityEngine;

public class door_script : MonoBehaviour {


    public Animator door_ani;
    // Use this for initialization
    void Start () {
		
	}


    public void open()
    {
        // The Animator needs a trigger named "open_door".
        door_ani.SetTrigger("open_door");
    }

    public void close()
    {

    }

    // Update is called once per frame
    void Update () {
		
	}
}
