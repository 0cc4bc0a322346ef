/*
 * Shows a mission offer panel and passes the accepted offer on to Mission_selector. show_mission
 * picks the type icon, stores the offer's mode, reward, target count, time and index, and turns
 * the panel on. accept_mission copies those stored values into Mission_selector, starts it, and
 * then hides the panel. deny_mission only plays a sound and hides the panel.
 * Mission_selector.special_restart reads thugs and mission_tim to reset the counters of a
 * restarted mission.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionControl : MonoBehaviour {

	public Image Mission_type;
	public Sprite mission_type1;
	public Sprite mission_type2;
	public Sprite mission_type3;
	public Sprite mission_type4;
	public Text reward_t;

	public GameObject window_s;
	public GameObject des_s;
	public GameObject enter_s;
	public GameObject deny_s;
	public GameObject mission_image;
	public Mission_selector MS;
	string mission_mode;
	int mission_reward;
	public int thugs;
	public float mission_tim;
	int mission_index;

	void Start () {
		window_s.SetActive (false);
		des_s.SetActive (false);
		enter_s.SetActive (false);
		deny_s.SetActive (false);
		mission_image.SetActive (false);
	}

	public void show_mission(string mode, string description, int reward, int thugs_to_kill, float mission_time, int index )
	{
		// Modes are matched exactly; a mode outside these four keeps whatever sprite the icon
		// already had.
		if (mode == "shooting") {
			Mission_type.sprite = mission_type1;
		} 
		if (mode == "driving") {
			Mission_type.sprite = mission_type2;
		}
		if (mode == "bombing") {
			Mission_type.sprite = mission_type3;
		}
		if (mode == "recover") {
			Mission_type.sprite = mission_type4;
		}
			
		mission_index = index;
		mission_mode = mode;
		mission_reward = reward;
		thugs = thugs_to_kill;
		mission_tim = mission_time;
		window_s.SetActive (true);
		des_s.SetActive (true);
		enter_s.SetActive (true);
		deny_s.SetActive (true);
		mission_image.SetActive (true);
		// Concatenating with string.Empty turns a null description into an empty text.
		des_s.GetComponent<Text> ().text = string.Empty + description;
		reward_t.text = string.Empty + reward;

	}

	public void hide_msg()
	{
		window_s.SetActive (false);
		des_s.SetActive (false);
		enter_s.SetActive (false);
		deny_s.SetActive (false);
		mission_image.SetActive (false);

	}

	public void accept_mission()
	{
		GameObject.Find ("SF").GetComponent<sound_effect>().Play_sound("add_money");
		// These fields must be set before Mission_selector.accept_mission runs, because it reads
		// mission_type and mission_index to choose the mission object.
		MS.mission_index = mission_index;
		MS.mission_type = mission_mode;
		MS.mission_reward = mission_reward;
		MS.thugs_to_kill = thugs;
		MS.seconds_to_end = mission_tim;
		MS.accept_mission ();
		hide_msg ();
	}

	public void deny_mission()
	{
		GameObject.Find ("SF").GetComponent<sound_effect> ().Play_sound ("abort_mission");
		hide_msg ();
	}
	void Update () {
		
	}
}
