/*
 * Runs the accepted mission. It picks the mission object by type and index, fills the HUD, counts
 * progress and a driving countdown, and then pays out, fails or closes the mission. MissionControl
 * fills the public fields before calling accept_mission, which continues through select_mission
 * and assign_stuff. Completion and failure both end in finish_mission after a delay. While that
 * delay is pending, the restart flag set by restart_mission makes it re-enable the mission instead
 * of closing the HUD. Completions are saved in PlayerPrefs under "type_index" keys and reapplied
 * to the map markers at Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Mission_selector : MonoBehaviour {

	public GameObject[] shooting_missions;
	public GameObject[] driving_missions;
	public GameObject[] bombing_missions;
	public GameObject[] recovery_missions;
	[HideInInspector]
	public GameObject current_mission;

	public string mission_type;
	public int mission_index;
	public int mission_reward;
	public int thugs_to_kill;
	public float seconds_to_end;

	public bool goal_reached;
	public GameObject window_ob;
	public GameObject desc_obj;
	public GameObject abort_btn;
	public GameObject mission_icon;
	public GameObject vehicle_select_btn;

	public GameObject mission_comp;
	public GameObject mission_failed;

	public Image mission_icon_s;
	public Sprite shoot_icon;
	public Sprite drive_icon;
	public Sprite bomb_icon;
	public Sprite recover_icon;

	public Text mission_txt;
	public Text mission_rewardtxt;
	public GameObject becons;
	public GameObject mission_becons;

	public AudioSource AS;
	public AudioClip mission_song;

	public DataSave DS;

	public string mission_t;
	public MissionControl MC;
	public bool timed;
	public bool inMission;
	/// <summary>
	/// Short timer counted down in Update. When it runs out, missions_markers decides whether
	/// current_mission (after an abort) or mission_becons (after an accept) is turned off.
	/// </summary>
	float disable_in;
	bool missions_markers;


	public NJGMapItem[] shooting_markers;
	public NJGMapItem[] driving_markers;
	public NJGMapItem[] bombing_markers;
	public NJGMapItem[] recovery_markers;
	public Sprite finished;

	/// <summary>
	/// Consumed and cleared by finish_mission or mission_failed_fun, which then re-enable the
	/// mission object instead of ending it.
	/// </summary>
	bool restart;
	void Start () {
		DS = GameObject.Find ("DataSave").GetComponent<DataSave> ();
		assign_starters ();
		disable_all ();
		restart = false;
	}

	public void accept_mission()
	{
		Mid_game_Ad.Instance.show_pre_mission_ad (); 
		inMission = true;
		// With missions_markers false, Update hides mission_becons 0.3 s after the mission starts.
		disable_in = 0.3f;
		missions_markers = false;
		select_mission (mission_type, mission_index);

		// mission_t is assigned inside select_mission, so the log carries the new type; the index
		// is logged one-based.
		GoogleAnalytics.Instance.LogEvent ("Mission : "+mission_t, " Number : "+(mission_index+1), string.Empty, 0);

	}

	/// <summary>
	/// index must lie within the array for that type. With any other type, current_mission keeps
	/// its previous object and is re-enabled below.
	/// </summary>
	public void select_mission(string type, int index)
	{
		if (type == "shooting") {
			current_mission = shooting_missions [index];
			mission_icon_s.sprite = shoot_icon;
			// Shooting is the only type whose component is told to start here.
			current_mission.GetComponent<shooting_mission> ().start_mission ();

		}
		if (type == "driving") {
			current_mission = driving_missions [index];
			mission_icon_s.sprite = drive_icon;
			// Only driving missions turn on the countdown; Update clears timed on timeout,
			// get_progress on "reached" and abort_mission on abort.
			timed = true;
		}
		if (type == "bombing") {
			current_mission = bombing_missions [index];
			mission_icon_s.sprite = bomb_icon;
		}
		if (type == "recover") {
			current_mission = recovery_missions [index];
			mission_icon_s.sprite = recover_icon;
		}

		mission_t = type;
		current_mission.SetActive (true);
		// assign_stuff reads mission_t, so mission_t has to be assigned first.
		assign_stuff ();
		AS.Play ();
		enable_all ();

	}

	/// <summary>
	/// Builds the objective text from mission_t and the live counters. For example, shooting with
	/// thugs_to_kill 4 shows "Eliminate 4 threats", and driving with 30 seconds shows " --( 30
	/// )--".
	/// </summary>
	public void assign_stuff()
	{
				if (mission_t == "shooting") {
					mission_icon_s.sprite = shoot_icon;
					mission_txt.text = "Eliminate " + thugs_to_kill + " threats";
				}
					
				if (mission_t == "driving") {
					mission_icon_s.sprite = drive_icon;
					mission_txt.text = " --( " + seconds_to_end + " )--";
				}
							
				if (mission_t == "bombing") {
					mission_icon_s.sprite = bomb_icon;
					mission_txt.text = "plant the bomb";
				}
			
				if (mission_t == "recover") {
					mission_icon_s.sprite = recover_icon;
					mission_txt.text = "steal the package";
				}
		mission_rewardtxt.text = string.Empty + mission_reward;
	}


	/// <summary>
	/// Also hides both result banners and brings back the vehicle select button; enable_all leaves
	/// the banners as they are.
	/// </summary>
	public void disable_all()
	{
		window_ob.SetActive (false);
		desc_obj.SetActive (false);
		abort_btn.SetActive (false);
		mission_icon.SetActive (false);
		mission_comp.SetActive (false);
		mission_failed.SetActive (false);
		vehicle_select_btn.SetActive (true);
	}

	public void enable_all()
	{
		window_ob.SetActive (true);
		desc_obj.SetActive (true);
		abort_btn.SetActive (true);
		mission_icon.SetActive (true);
		vehicle_select_btn.SetActive (false);
	}

	public void abort_mission()
	{ 
		GoogleAnalytics.Instance.LogEvent ("Mission : "+mission_t+" "+(mission_index+1), " ABORTED ", string.Empty, 0);
		inMission = false;
		timed = false;
		AS.Stop ();
		GameObject.Find ("SF").GetComponent<sound_effect> ().Play_sound ("abort_mission");
		mission_becons.SetActive(true);
		disable_in = 0.3f;
		// With missions_markers true, the mission object is switched off 0.3 s later, while the
		// beacons come back at once.
		missions_markers = true;
		disable_all ();
	} 

	public void mission_comp_fun()
	{
		GoogleAnalytics.Instance.LogEvent ("Mission : "+mission_t+" "+(mission_index+1), " COMPLETE ", string.Empty, 0);
		// The marker is marked and the completion key saved before the reward is added and the
		// game saved.
		change_sprites ();
		inMission = false;
		GameObject.Find ("SF").GetComponent<sound_effect> ().Play_sound ("add_money");
		DS.money = DS.money + mission_reward;
		DS.save_game ();
		mission_comp.SetActive (true);
		StartCoroutine (finish_mission (5f));
	}

	public void mission_failed_fun()
	{
		GoogleAnalytics.Instance.LogEvent ("Mission : "+mission_t+" "+(mission_index+1), " FAILED ", string.Empty, 0);
        // The mission object is turned off first; a pending restart turns it straight back on with
        // no banner or sound.
        current_mission.SetActive(false);

        if (restart)
        {
            restart = false;
            current_mission.SetActive(true);
        }
        else
        {
            inMission = false;
            GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("abort_mission");
            mission_failed.SetActive(true);
            StartCoroutine(finish_mission(3f));
        }

      
	}

	public void get_progress(string type)
	{
		// A "thug" report only counts during a shooting mission. Completion fires when the count
		// lands exactly on 0, so a count of 3 needs three reports.
		if (type == "thug" && mission_t == "shooting") {
			thugs_to_kill--;
			mission_txt.text = "Eliminate " + thugs_to_kill + " Thugs";
			if (thugs_to_kill == 0) {
				mission_comp_fun ();
			}
		} 
		// "reached" completes a mission of any type and stops the driving countdown.
		if (type == "reached") {
			mission_comp_fun ();
			timed = false;
			mission_txt.text = " --( REACHED )--";
		}
	}

	/// <summary>
	/// Waits secs, then switches the mission object off. A pending restart switches it back on;
	/// otherwise the HUD closes, the music stops and the beacons return, and a bombing mission also
	/// plays an explosion.
	/// </summary>
	IEnumerator finish_mission(float secs)
	{
		yield return new WaitForSeconds (secs);
        current_mission.SetActive(false);
        if (restart)
        {
            restart = false;
            current_mission.SetActive(true);
            
        }
        else
        {
            disable_all();
            AS.Stop();
            mission_becons.SetActive(true);
            if (mission_t == "bombing")
            {
                GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("explosion");
            }
            GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("abort_mission");
        }
	}


	public void restart_mission()
	{
        // The player is switched to walking first, so the teleport in special_restart moves the
        // player and not a vehicle.
        string state = GameObject.Find("Game_Manager").GetComponent<Game_Manager>().state;
        if(state == "driving")
        {
            Debug.Log("Switch to walking");
            GameObject.Find("Game_Manager").GetComponent<Game_Manager>().switch_to_walking(true);
        }
        // Only an ended mission has a finish_mission pending for the flag to stop.
        if (!inMission)
        {
            restart = true;
        }
        special_restart();
        // Every fifth restart forces an ad. The counter goes 1, 2, 3, 4, and on 5 it resets to 0
        // and shows the ad.
        if (PlayerPrefs.GetInt("restarts") == 0)
        {
            PlayerPrefs.SetInt("restarts", 1);
        }
        else
        {
            PlayerPrefs.SetInt("restarts", PlayerPrefs.GetInt("restarts") + 1);
            if (PlayerPrefs.GetInt("restarts") == 5)
            {
                PlayerPrefs.SetInt("restarts", 0);
                GameObject.Find("Intermission").GetComponent<Mid_game_Ad>().force_show_ad();
            }
            
        }
        
	}

	/// <summary>
	/// Counters come back from the values MissionControl kept from the last show_mission, since a
	/// running mission has decremented them. The player is then placed on the marker for mission_t
	/// and mission_index, and the same mission is accepted again.
	/// </summary>
	public void special_restart()
	{
		disable_all ();
		AS.Stop ();
		thugs_to_kill = MC.thugs;
		seconds_to_end = MC.mission_tim;
		inMission = true;
		GameObject player = GameObject.Find ("Player");
		// The shooting marker at mission_index is the default position, so shooting_markers needs
		// that index even for other types.
		GameObject place_to_start = shooting_markers [mission_index].gameObject;
		if(mission_t == "shooting")
		{
			place_to_start = shooting_markers [mission_index].gameObject;
		}
		if (mission_t == "driving") {
			place_to_start = driving_markers [mission_index].gameObject;
		}
		if (mission_t == "bombing") {
			place_to_start = bombing_markers [mission_index].gameObject;

		}
		if (mission_t == "recover") {
			place_to_start = recovery_markers [mission_index].gameObject;
		}
		player.transform.position = place_to_start.transform.position;
		accept_mission ();

	}
		
	void Update () {
		if (timed) {
			// The display truncates before the decrement, so 12.7 s left shows " --( 12 )--".
			// timed is cleared on timeout, so mission_failed_fun runs once.
			mission_txt.text = " --( " + (int)seconds_to_end + " )--";
			seconds_to_end -= Time.deltaTime;
			if (seconds_to_end <= 0) {
				mission_txt.text = " --( TIME OUT )--";
				timed = false;
				mission_failed_fun ();
			}
		}
		if (disable_in >0) {
			disable_in -= Time.deltaTime;
			// Acts once, on the frame the timer crosses zero.
			if (disable_in <= 0) {
				if (missions_markers) {
					current_mission.SetActive (false);
				} else {
					mission_becons.SetActive (false);
				}
			}
		}
	}

	public void change_sprites()
	{
		if (mission_t == "shooting") {
			// 8 is the same marker type that assign_starters applies to saved completions.
			shooting_markers [mission_index].type = 8;
		}

		if (mission_t == "driving") {
			driving_markers [mission_index].type = 8;
		}

		if (mission_t == "bombing") {
			bombing_markers [mission_index].type = 8;
		}

		if (mission_t == "recover") {
			recovery_markers [mission_index].type = 8;
		}
		// Stores, for example, "driving_2" = 1 so that assign_starters marks this marker on the
		// next Start.
		PlayerPrefs.SetInt (mission_t + "_" + mission_index, 1);
    }

	public void assign_starters()
	{
		// Only indexes 0 to 4 are checked, so each marker array needs at least five entries.
		for (int k = 0; k < 5; k++) {

			if(PlayerPrefs.GetInt("shooting_"+k) == 1)
			{
				shooting_markers [k].type = 8;
			}

			if(PlayerPrefs.GetInt("driving_"+k) == 1)
			{
				driving_markers [k].type = 8;
			}

			if(PlayerPrefs.GetInt("bombing_"+k) == 1)
			{
				bombing_markers [k].type = 8;
			}
			if(PlayerPrefs.GetInt("recover_"+k) == 1)
			{
				recovery_markers [k].type = 8;
			}
		}
	}
}
