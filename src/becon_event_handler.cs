/*
 * Drives the one popup window that beacons share. show_msg fills the texts and records the beacon
 * and its place name. confirm then acts on that place: it opens a menu, sells a health item, or
 * buys or opens an investment. deny and hide_msg clear the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class becon_event_handler : MonoBehaviour {

	public GameObject window_bg;
	public GameObject description_txt;
	public GameObject place_txt;
	public GameObject enter_btn;
	public GameObject no_btn;

	public Inventory_script inv_s;

	public DataSave DS;

	public Text desc_t;
	public Text pla_t;


	public Gameplay_menu_control GMC;


	/// <summary>
	/// Set by show_msg and cleared by hide_msg. The Investment branch of confirm reads it, so it
	/// relies on a beacon having opened the window first.
	/// </summary>
	Becon_setup respond_to;
	string sc;

	// Use this for initialization
	void Start () {
		DS = GameObject.Find ("DataSave").GetComponent<DataSave> ();
		window_bg.SetActive (false);
		description_txt.SetActive (false);
		place_txt.SetActive (false);
		enter_btn.SetActive (false);
		no_btn.SetActive (false);
	}



	/// <summary>
	/// The place string is both the heading text and the key that confirm later matches.
	/// </summary>
	public void show_msg(Becon_setup cur_becon, string place , string description){

		desc_t.text = description;
		pla_t.text = place;

		respond_to = cur_becon;





		sc = place;

		window_bg.SetActive (true);
		description_txt.SetActive (true);
		place_txt.SetActive (true);
		enter_btn.SetActive (true);
		no_btn.SetActive (true);
	}


	public void hide_msg(){

		desc_t.text = string.Empty;
		pla_t.text = string.Empty;

		respond_to = null;

		window_bg.SetActive (false);
		description_txt.SetActive (false);
		place_txt.SetActive (false);
		enter_btn.SetActive (false);
		no_btn.SetActive (false);
	}


	public void confirm(){

		GameObject.Find ("SF").GetComponent<sound_effect> ().Play_sound ("add_money");

		if (sc == "Headquarters") {
			GMC.change_menu ("home");
		}

		if (sc == "Shop") {
			GMC.change_menu ("garage");
		}

		if (sc == "Garage") {
			GMC.change_menu ("garage");
		}

		if (sc == "Hospital") {

			// There is room when the list is below capacity or still holds an "empty" slot.
			if (inv_s.list_of_items.Count < inv_s.list_capacity || inv_s.list_of_items.Contains ("empty")) {
				
				// A health item costs 100, and the game is saved straight after the purchase.
				if (DS.money >= 100) {
					DS.money -= 100;
					inv_s.add_item ("health");
					GameObject.Find ("SF").GetComponent<sound_effect> ().Play_sound ("add_money");
					DS.save_game ();
					hide_msg ();
				} else {
					GameObject.Find ("SF").GetComponent<sound_effect> ().Play_sound ("abort_mission");
					inv_s.show_no_money ();
				}
			} else {
			
				GameObject.Find ("SF").GetComponent<sound_effect> ().Play_sound ("abort_mission");
				inv_s.show_no_space ();
			}
		}




		if (sc == "Investment") {

			//PLACE INVESTMENT
			if(respond_to.active_investment){
				if (GMC.current_scene != "pro") {
					GMC.pro_switch ();
				}
				hide_msg ();

			} else if (DS.money >= respond_to.investment_price) {

				// For example, price 500 with money 700 leaves 200. The flag is then set, the
				// beacon refreshes, the game saves and the window closes.
				DS.money -= respond_to.investment_price;

				if (respond_to.investment_num == 1) {
					DS.p1 = 1;
				}

				if (respond_to.investment_num == 2) {
					DS.p2 = 1;
				}

				if (respond_to.investment_num == 3) {
					DS.p3 = 1;
				}

				if (respond_to.investment_num == 4) {
					DS.p4 = 1;
				}

				if (respond_to.investment_num == 5) {
					DS.p5 = 1;
				}

				if (respond_to.investment_num == 6) {
					DS.p6 = 1;
				}
					

	
				respond_to.accept_investment ();

				DS.save_game ();

				hide_msg ();


			} else {
				inv_s.show_no_money ();
			}

		}

	
	}


	public void deny(){
		GameObject.Find ("SF").GetComponent<sound_effect> ().Play_sound ("abort_mission");
		hide_msg ();
	}


	// Update is called once per frame
	void Update () {
		
	}
}
