/*
 * A trigger beacon that reacts to the "Player" tag. On entry it routes by becon_type: "Mission"
 * goes to MissionControl, "Investment" shows the owned or unowned text, and any other type goes to
 * the shared becon_event_handler window. Sounds play through the "SF" object on entry and exit.
 * becon_event_handler calls accept_investment after a purchase, which marks the beacon active,
 * refreshes its text and activates the property_script found in Start.
 */
using UnityEngine;

public class Becon_setup : MonoBehaviour {


	/// <summary>
	/// Compared against "Mission" and "Investment". Any other value is passed on as the place name
	/// that the event handler's confirm matches.
	/// </summary>
	public string becon_type;
	public int mission_index;
	public string desc;
	public string desc2;
	public int reward;
	public int thugs_to_kill;
	public float seconds_left;
	public string mode;

	public becon_event_handler BEH;

	public MissionControl MC;


	/// <summary>
	/// Values 1 to 6 select DS.p1 to DS.p6. For any other value, change_info shows nothing.
	/// </summary>
	public int investment_num;
	public int investment_price;
	public int investment_earning;

	public DataSave DS;


	public bool active_investment = false;

	public property_script PRS;


	// Use this for initialization
	void Start () {
		PRS = GetComponent<property_script> ();
		DS = GameObject.Find ("DataSave").GetComponent<DataSave> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	void OnTriggerEnter(Collider other){

		if (other.transform.tag == "Player") {


			if (becon_type == "Mission") {
				MC.show_mission (mode, desc, reward, thugs_to_kill, seconds_left,mission_index);
			} else if (becon_type == "Investment"){
				change_info ();
			} else {
				// The beacon passes itself so that the handler's confirm can call back into
				// accept_investment.
				BEH.show_msg (GetComponent<Becon_setup> (), becon_type, desc);
			}

            GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("open_mission");

		}
	}


	void OnTriggerExit(Collider other){
		if (other.transform.tag == "Player") {

			if (becon_type == "Mission") {
				MC.hide_msg ();
			} else {
				BEH.hide_msg ();
			}

            GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("close_mission");
        }
	}


	public void accept_investment(){

		active_investment = true;

		change_info ();

		PRS.activate ();

	}



	/// <summary>
	/// Shows desc2 when the matching DataSave flag is 1, and desc otherwise. For example,
	/// investment_num 3 with DS.p3 == 1 shows desc2.
	/// </summary>
	public void change_info(){

		if (becon_type == "Investment") {
			if (investment_num == 1) {

				if (DS.p1 == 1) {
					BEH.show_msg (GetComponent<Becon_setup> (), becon_type, desc2);
				} else {
					BEH.show_msg (GetComponent<Becon_setup> (), becon_type, desc);
				}
			}

			if (investment_num == 2) {

				if (DS.p2 == 1) {
					BEH.show_msg (GetComponent<Becon_setup> (), becon_type, desc2);
				} else {
					BEH.show_msg (GetComponent<Becon_setup> (), becon_type, desc);
				}
			}


			if (investment_num == 3) {

				if (DS.p3 == 1) {
					BEH.show_msg (GetComponent<Becon_setup> (), becon_type, desc2);
				} else {
					BEH.show_msg (GetComponent<Becon_setup> (), becon_type, desc);
				}
			}


			if (investment_num == 4) {

				if (DS.p4 == 1) {
					BEH.show_msg (GetComponent<Becon_setup> (), becon_type, desc2);
				} else {
					BEH.show_msg (GetComponent<Becon_setup> (), becon_type, desc);
				}
			}


			if (investment_num == 5) {

				if (DS.p5 == 1) {
					BEH.show_msg (GetComponent<Becon_setup> (), becon_type, desc2);
				} else {
					BEH.show_msg (GetComponent<Becon_setup> (), becon_type, desc);
				}
			}



			if (investment_num == 6) {

				if (DS.p6 == 1) {
					BEH.show_msg (GetComponent<Becon_setup> (), becon_type, desc2);
				} else {
					BEH.show_msg (GetComponent<Becon_setup> (), becon_type, desc);
				}
			}



		}
	}
}
