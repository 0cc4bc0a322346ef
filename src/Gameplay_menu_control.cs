/*
 * Drives the in-game screens. change_menu hides every panel through deactivate_all, resets the
 * banners, then opens the one screen named by its string, setting Time.timeScale and
 * DataSave.Instance.screen_num to match and loading an ad banner or interstitial on some paths.
 * inv_switch and pro_switch toggle their panels through the same call, and Update copies
 * DataSave.Instance.money into both money texts each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gameplay_menu_control: MonoBehaviour {
	public GameObject pause_s;
	public GameObject headquarters_s;
	public GameObject garage_s;
	public GameObject dead_sc;
	public GameObject camera_ob;

	public GameObject inv_screen;
	public GameObject pro_screen;


	public Text money_txt;
	public Text money_txt_shadow;
	
	public DataSave DS;
	public int money;
	public int player_health;
	/// <summary>
	/// Open flags for the two toggle panels; deactivate_all clears both, so any change_menu call
	/// closes them.
	/// </summary>
	private bool inv_open;
	private bool pro_open;


	//For chage Menu Control Functions
	[HideInInspector] public string current_scene;


	// Use this for initialization
	void Start () {
		DS = GameObject.Find("DataSave").GetComponent<DataSave>();
		DataSave.Instance.screen_num = 1;
		// Starts in plain gameplay, which also plays the button sound once on load.
		change_menu("none");
	}
	
	public void change_menu(string sc) {
		GoogleAnalytics.Instance.LogScreen( "GamePlayScene_" + sc );

		// Every call starts from a clean slate, so a name that matches no branch leaves all panels
		// hidden and only sets current_scene.
		deactivate_all();
		IAS_Manager.Instance.reset_banners();
		if(sc == "none") {
			GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
			DataSave.Instance.screen_num = 1;
			Time.timeScale = 1f;
			camera_ob.SetActive(true);
			AdMob_Manager.Instance.LoadBanner(GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom, true);
		} 

		if(sc == "respawn") {
			Time.timeScale = 1f;
			// GetInt returns 0 for a missing key, so the first respawn stores 1.
			PlayerPrefs.SetInt("respawn", PlayerPrefs.GetInt("respawn") + 1 );
			AdMob_Manager.Instance.LoadInterstitial(true, false);
			Application.LoadLevel("Loadlvls");
		}

		if(sc == "pause") {
			GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
			pause_s.SetActive(true);
			DataSave.Instance.screen_num = 2;
			// A timeScale of 0 freezes gameplay while this panel is up; the none, respawn and shop
			// paths set it back to 1, while dead, inv and pro leave it as it was.
			Time.timeScale = 0f;
			AdMob_Manager.Instance.LoadBanner(GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom, true);
		} 
		if(sc == "home") {
			GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
			garage_s.SetActive(true);
			DataSave.Instance.screen_num = 2;
			camera_ob.SetActive(false);
			Time.timeScale = 0f;
		}

		if(sc == "shop") {
			camera_ob.SetActive(true);
			Time.timeScale = 1f;
			Application.LoadLevel("Menu");
			AdMob_Manager.Instance.LoadBanner(GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom, true);
		}
		if(sc == "shop_ingame") {
			GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
			pause_s.SetActive(true);
			DataSave.Instance.screen_num = 2;
			garage_s.SetActive(true);
			Time.timeScale = 0f;
			AdMob_Manager.Instance.LoadBanner(GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom, true);
		}
		if(sc == "garage") {
			DataSave.Instance.screen_num = 2;
			GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
			garage_s.SetActive(true);
			Time.timeScale = 0f;
			AdMob_Manager.Instance.LoadBanner(GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom, true);

		}
		if(sc == "dead") {
			GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("abort_mission");
			dead_sc.SetActive(true);
			AdMob_Manager.Instance.HideBanner(false);
			AdMob_Manager.Instance.LoadBanner(GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom, true);


		}

		if(sc == "inv") {
			GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
			inv_screen.SetActive(true);
		}
		if(sc == "pro") {
			GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
			pro_screen.SetActive(true);
		}

		current_scene = sc;
	
	}

	public void inv_switch() {
		if(!inv_open) {
			change_menu("inv");
			// Set after change_menu, because deactivate_all inside it resets the flag; in the
			// other order the flag would end up false.
			inv_open = true;
		} else {
			change_menu("none");
			inv_open = false;
		}
	}

	public void pro_switch() {
		if(!pro_open) {
			change_menu("pro");
			pro_open = true;
		} else {
			change_menu("none");
			pro_open = false;
		}
	}

	public void deactivate_all() {
		pause_s.SetActive(false);
		headquarters_s.SetActive(false);
		garage_s.SetActive(false);
		dead_sc.SetActive(false);
		inv_screen.SetActive(false);
		pro_screen.SetActive(false);

		inv_open = false;
		pro_open = false;
	}

	public void more_games() {
		GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
		GameObject.Find("Branding").GetComponent<branding_script>().call_more_games();
	}
	
	void Update () {
		money = DataSave.Instance.money;
		// Rewritten every frame, so any change to the saved money shows without a separate refresh
		// call.
		money_txt.text = "" + money;
		money_txt_shadow.text = money_txt.text;
	}
}
