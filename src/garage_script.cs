/*
 * Runs the car shop. select_car checks whether a car from 1 to 7 is unowned and affordable, then
 * either opens the confirm panel, remembering price and number in current_p and current_c, or
 * opens the no-money panel. confirm_order charges that price, sets the matching owned-flag on
 * DataSave to 1 and saves, while deny_order and close_window only close their panels. Update
 * redraws the two state objects and the price label of cars 1 to 7 from those flags and prices
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class garage_script : MonoBehaviour {
	public GameObject car1_yes;
	public GameObject car1_no;
	
	public GameObject car2_yes;
	public GameObject car2_no;
	
	public GameObject car3_yes;
	public GameObject car3_no;
	
	public GameObject car4_yes;
	public GameObject car4_no;
	
	public GameObject car5_yes;
	public GameObject car5_no;
	
	public GameObject car6_yes;
	public GameObject car6_no;

	public GameObject car7_yes;
	public GameObject car7_no;

	public GameObject car8_yes;
	public GameObject car8_no;

	public GameObject car9_yes;
	public GameObject car9_no;

	
	public DataSave DS;
	public Gameplay_menu_control GMC;

	//Price List
	public int car1_price;
	public int car2_price;
	public int car3_price;
	public int car4_price;
	public int car5_price;
	public int car6_price;
	public int car7_price;
	public int car8_price;
	public int car9_price;

	//String Size
	public Text car1_label;
	public Text car2_label;
	public Text car3_label;
	public Text car4_label;
	public Text car5_label;
	public Text car6_label;
	public Text car7_label;
	public Text car8_label;
	public Text car9_label;

	//Confirm Purchase
	public GameObject confirm_msg;

	//No Cash
	public GameObject no_money;

	//Purchase number
	public int current_p;

	//Car Number
	public int current_c;

	public Cars_container CC;

	// Use this for initialization
	void Start () {
		DS = GameObject.Find("DataSave").GetComponent<DataSave>();
	}
	
	/// <summary>
	/// Only owned-flags 1 to 7 are checked; numbers 8 and 9 do nothing. They are read from w1 to w7.
	/// </summary>
	public void select_car(int num) {
		// A car whose flag is already 1 matches no branch, so selecting an owned car does nothing;
		// money equal to the price is enough to buy.
		if(num == 1 && DS.w1 != 1 ) {
			//purchase
			if(DS.money >= car1_price) {
				confirm_msg.SetActive(true);
				current_p = car1_price;
				current_c = num;
			
			} else {
				no_money.SetActive(true);
			}
		}

		if(num == 2 && DS.w2 != 1 ) {
			//purchase
			if(DS.money >= car2_price) {
				confirm_msg.SetActive(true);
				current_p = car2_price;
				current_c = num;
			
			} else {
				no_money.SetActive(true);
			}
		}

		// Example: with car3_price 500, money 700 and w3 0, this opens confirm_msg and stores 500
		// and 3; with money 400 it opens no_money instead.
		if(num == 3 && DS.w3 != 1 ) {
			//purchase
			if(DS.money >= car3_price) {
				confirm_msg.SetActive(true);
				current_p = car3_price;
				current_c = num;
			
			} else {
				no_money.SetActive(true);
			}
		}

		if(num == 4 && DS.w4 != 1 ) {
			//purchase
			if(DS.money >= car4_price) {
				confirm_msg.SetActive(true);
				current_p = car4_price;
				current_c = num;
			
			} else {
				no_money.SetActive(true);
			}
		}

		if(num == 5 && DS.w5 != 1 ) {
			//purchase
			if(DS.money >= car5_price) {
				confirm_msg.SetActive(true);
				current_p = car5_price;
				current_c = num;
			
			} else {
				no_money.SetActive(true);
			}
		}

		if(num == 6 && DS.w6 != 1 ) {
			//purchase
			if(DS.money >= car6_price) {
				confirm_msg.SetActive(true);
				current_p = car6_price;
				current_c = num;
			
			} else {
				no_money.SetActive(true);
			}
		}

		if(num == 7 && DS.w7 != 1 ) {
			//purchase
			if(DS.money >= car7_price) {
				confirm_msg.SetActive(true);
				current_p = car7_price;
				current_c = num;
			
			} else {
				no_money.SetActive(true);
			}
		}
	}

	public void direct_spawn(int N) {
		// Returns to plain gameplay, which hides the garage panel and sets timeScale back to 1.
		GMC.change_menu("none");
		GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("confirm_kill");
	}

	public void confirm_order() {
		// Money isn't checked again here; the amount was approved in select_car, so this must
		// follow a select_car call that opened confirm_msg. In the car 3 example, money 700 - 500
		// leaves 200, and w3 becomes 1.
		DS.money -= current_p;
		if(current_c == 1) {
			DS.w1 = 1;
		}
		
		if(current_c == 2) {
			DS.w2 = 1;
		}

		if(current_c == 3) {
			DS.w3 = 1;
		}

		if(current_c == 4) {
			DS.w4 = 1;
		}

		if(current_c == 5) {
			DS.w5 = 1;
		}

		if(current_c == 6) {
			DS.w6 = 1;
		}

		if(current_c == 7) {
			DS.w7 = 1;
		}


		confirm_msg.SetActive(false);
		// Saving after the flag change stores the lower balance and the new ownership together.
		DS.save_game();
		GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("add_money");
	}
	public void deny_order() {
		GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("close_mission");
		confirm_msg.SetActive(false);
	}

	public void close_window() {
		GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("close_mission");
		no_money.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		//Car1
		if(DS.w1 != 1) {
			// The _yes object shows while the car is unowned and the _no object once its flag is
			// 1, so after a purchase the swap appears on the next frame.
			car1_yes.SetActive(true);
			car1_no.SetActive(false);
		} else {
			car1_yes.SetActive(false);
			car1_no.SetActive(true);
		}
		
		//Car2
		if(DS.w2 != 1) {
			car2_yes.SetActive(true);
			car2_no.SetActive(false);
		} else {
			car2_yes.SetActive(false);
			car2_no.SetActive(true);
		}

		//Car3
		if(DS.w3 != 1) {
			car3_yes.SetActive(true);
			car3_no.SetActive(false);
		} else {
			car3_yes.SetActive(false);
			car3_no.SetActive(true);
		}

		//Car4
		if(DS.w4 != 1) {
			car4_yes.SetActive(true);
			car4_no.SetActive(false);
		} else {
			car4_yes.SetActive(false);
			car4_no.SetActive(true);
		}

		//Car5
		if(DS.w5 != 1) {
			car5_yes.SetActive(true);
			car5_no.SetActive(false);
		} else {
			car5_yes.SetActive(false);
			car5_no.SetActive(true);
		}

		//Car6
		if(DS.w6 != 1) {
			car6_yes.SetActive(true);
			car6_no.SetActive(false);
		} else {
			car6_yes.SetActive(false);
			car6_no.SetActive(true);
		}

		//Car7
		if(DS.w7 != 1) {
			car7_yes.SetActive(true);
			car7_no.SetActive(false);
		} else {
			car7_yes.SetActive(false);
			car7_no.SetActive(true);
		}



		// Labels are rewritten every frame, so a price changed at runtime shows at once.
		car1_label.text = "" + car1_price;
		car2_label.text = "" + car2_price;
		car3_label.text = "" + car3_price;
		car4_label.text = "" + car4_price;
		car5_label.text = "" + car5_price;
		car6_label.text = "" + car6_price;
		car7_label.text = "" + car7_price;
	}
}
