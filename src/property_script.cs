using UnityEngine;
using System.Collections;

/// <summary>
/// A bought property: shows as owned and pays its earning into the save at a steady interval.
/// </summary>
public class property_script : MonoBehaviour {

	public GameObject owned_ob;
	public float interval = 10;
	bool active;

	// A property owned in the save is owned again when the scene starts, without charging.
	void Start() {
		Becon_setup BS = GetComponent<Becon_setup>();
		DataSave DS = DataSave.Instance;
		int[] owned = { 0, DS.p1, DS.p2, DS.p3, DS.p4, DS.p5, DS.p6 };
		if (BS.investment_num >= 1 && BS.investment_num <= 6 && owned[BS.investment_num] == 1) {
			BS.active_investment = true;
			activate();
		}
	}

	public void activate() {
		if (active) {
			return;
		}
		active = true;
		if (owned_ob != null) {
			owned_ob.SetActive(true);
		}
		StartCoroutine(pay());
	}

	IEnumerator pay() {
		int earning = GetComponent<Becon_setup>().investment_earning;
		while (true) {
			yield return new WaitForSeconds(interval);
			DataSave.Instance.money += earning;
			DataSave.Instance.save_game();
		}
	}
}
