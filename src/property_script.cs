using UnityEngine;
using System.Collections;

/// <summary>
/// A bought property: shows as owned and pays its earning into the save at a steady interval.
/// </summary>
public class property_script : MonoBehaviour {

	public GameObject owned_ob;
	public float interval = 10;
	bool active;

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
