using UnityEngine;

/// <summary>
/// Shop buttons inside gameplay; each plays the button sound and then passes the purchase to
/// branding_script.
/// </summary>
public class in_game_shop : MonoBehaviour {

    public branding_script BS;

	// Use this for initialization
	void Start () 
    {
        // Requires an object named "Branding" in the scene; the Inspector value is overwritten.
        BS = GameObject.Find("Branding").GetComponent<branding_script>();
	}
	
	public void buy_special1()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        BS.buy_special_pack1();
    }

    public void buy_special2()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        BS.buy_special_pack2();
    }

  public void buy_pack1()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        BS.buy_pack1();
    }

   public void buy_pack2()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        BS.buy_pack2();
    }

    public void buy_pack3()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        BS.buy_pack3();
    }

    public void buy_pack4()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        BS.buy_pack4();
    }

    public void buy_pack5()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        BS.buy_pack5();
    }
}
