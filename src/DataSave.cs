/*
 * Holds money and integer ownership flags, and persists across scene loads through
 * DontDestroyOnLoad. Instance is assigned in Start. load_game and save_game copy each field to and
 * from PlayerPrefs under a key of the same name. reset_saves writes default values into
 * PlayerPrefs but refreshes only money in memory, so the other fields keep their old values until
 * load_game runs.
 */
using UnityEngine;

public class DataSave : MonoBehaviour {

	public static DataSave Instance;

	public int money;

	/// <summary>
	/// Ownership flags where 1 means owned. becon_event_handler sets p1 to p6 when an investment is
	/// bought, and Becon_setup reads them to choose its text.
	/// </summary>
	public int car1, car2 , car3 , car4, car5, car6 , car7 , car8, car9, w1;

	public int w2;

	public int w3;

	public int w4;

	public int w5;

	public int w6;

	public int w7;

	public int p1;

	public int p2;

	public int p3;

	public int p4;

	public int p5;

	public int p6;

    
    public bool limit_preclose = false;

    public int screen_num;

    public int reset_view;

	/// <summary>
	/// deas_screen shows the drowning death screen when this is 1.
	/// </summary>
	public int drown;



	public int first_time;



	public int dead;


	// Use this for initialization
	void Start () {
		Instance = this;
		DontDestroyOnLoad(this.gameObject);


	}


	public void load_game(){
		// PlayerPrefs.GetInt returns 0 for a key that was never written, so loading before any
		// save or reset leaves every field, money included, at 0.
		money = PlayerPrefs.GetInt ("money");

		car1 = PlayerPrefs.GetInt ("car1");
		car2 = PlayerPrefs.GetInt ("car2");
		car3 = PlayerPrefs.GetInt ("car3");
		car4 = PlayerPrefs.GetInt ("car4");
		car5 = PlayerPrefs.GetInt ("car5");
		car6 = PlayerPrefs.GetInt ("car6");
		car7 = PlayerPrefs.GetInt ("car7");
		car8 = PlayerPrefs.GetInt ("car8");
		car9 = PlayerPrefs.GetInt ("car9");
		w1 = PlayerPrefs.GetInt ("w1");
		w2 = PlayerPrefs.GetInt ("w2");
		w3 = PlayerPrefs.GetInt ("w3");
		w4 = PlayerPrefs.GetInt ("w4");
		w5 = PlayerPrefs.GetInt ("w5");
		w6 = PlayerPrefs.GetInt ("w6");
		w7 = PlayerPrefs.GetInt ("w7");
		p1 = PlayerPrefs.GetInt ("p1");
		p2 = PlayerPrefs.GetInt ("p2");
		p3 = PlayerPrefs.GetInt ("p3");
		p4 = PlayerPrefs.GetInt ("p4");
		p5 = PlayerPrefs.GetInt ("p5");
		p6 = PlayerPrefs.GetInt ("p6");

	}


	public void save_game(){

		PlayerPrefs.SetInt ("money", money);
		money = PlayerPrefs.GetInt ("money");

		PlayerPrefs.SetInt ("car1", car1);
		PlayerPrefs.SetInt ("car2", car2);
		PlayerPrefs.SetInt ("car3", car3);
		PlayerPrefs.SetInt ("car4", car4);
		PlayerPrefs.SetInt ("car5", car5);
		PlayerPrefs.SetInt ("car6", car6);
		PlayerPrefs.SetInt ("car7", car7);
		PlayerPrefs.SetInt ("car8", car8);
		PlayerPrefs.SetInt ("car9", car9);
		PlayerPrefs.SetInt ("w1", w1);
		PlayerPrefs.SetInt ("w2", w2);
		PlayerPrefs.SetInt ("w3", w3);
		PlayerPrefs.SetInt ("w4", w4);
		PlayerPrefs.SetInt ("w5", w5);
		PlayerPrefs.SetInt ("w6", w6);
		PlayerPrefs.SetInt ("w7", w7);
		PlayerPrefs.SetInt ("p1", p1);
		PlayerPrefs.SetInt ("p2", p2);
		PlayerPrefs.SetInt ("p3", p3);
		PlayerPrefs.SetInt ("p4", p4);
		PlayerPrefs.SetInt ("p5", p5);
		PlayerPrefs.SetInt ("p6", p6);

	}


	/// <summary>
	/// The defaults are money 200, w1 and w2 set to 1, and all other flags 0.
	/// </summary>
	public void reset_saves(){
		PlayerPrefs.SetInt ("money", 200);
		money = PlayerPrefs.GetInt ("money");

		PlayerPrefs.SetInt ("car1", 0);
		PlayerPrefs.SetInt ("car2", 0);
		PlayerPrefs.SetInt ("car3", 0);
		PlayerPrefs.SetInt ("car4", 0);
		PlayerPrefs.SetInt ("car5", 0);
		PlayerPrefs.SetInt ("car6", 0);
		PlayerPrefs.SetInt ("car7", 0);
		PlayerPrefs.SetInt ("car8", 0);
		PlayerPrefs.SetInt ("car9", 0);
		PlayerPrefs.SetInt ("w1", 1);
		PlayerPrefs.SetInt ("w2", 1);
		PlayerPrefs.SetInt ("w3", 0);
		PlayerPrefs.SetInt ("w4", 0);
		PlayerPrefs.SetInt ("w5", 0);
		PlayerPrefs.SetInt ("w6", 0);
		PlayerPrefs.SetInt ("w7", 0);
		PlayerPrefs.SetInt ("p1", 0);
		PlayerPrefs.SetInt ("p2", 0);
		PlayerPrefs.SetInt ("p3", 0);
		PlayerPrefs.SetInt ("p4", 0);
		PlayerPrefs.SetInt ("p5", 0);
		PlayerPrefs.SetInt ("p6", 0);

	}
}
