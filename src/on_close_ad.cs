/*
 * Keeps a daily ad flag. Closing sets ad_shown and stores the day of the year; show_ad clears
 * ad_shown once the day changes.
 */
using UnityEngine;
using System;

public class on_close_ad : MonoBehaviour {

	void Start () {
	
	}

	public void show_ad()
	{
		if (DateTime.Now.DayOfYear != PlayerPrefs.GetInt ("day_seen")) {
			PlayerPrefs.SetInt ("ad_shown", 0);
		}
	}

	public void close_ad()
	{
		PlayerPrefs.SetInt ("ad_shown", 1);
		PlayerPrefs.SetInt ("day_seen", DateTime.Now.DayOfYear);
	}

	void Update () {
	
	}
}
