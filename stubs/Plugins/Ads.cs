// Stands in for the AdMob, IAS and Google Analytics services: prints what they are asked, never pays or rewards.
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
		readonly string name;
		AdSize(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	/// <summary>
	/// Only Bottom is defined in this stub, while the Google Mobile Ads AdPosition also has Top,
	/// the corners and Center.
	/// </summary>
	public enum AdPosition { Bottom }
}

public class AdMob_Manager {
	public static readonly AdMob_Manager Instance = new AdMob_Manager();

	public void LoadInterstitial(bool a, bool b = true) { Debug.Log("ads: interstitial"); }
	public void ShowBanner(bool a) { Debug.Log("ads: show banner"); }
	public void HideBanner(bool a) { Debug.Log("ads: hide banner"); }
	public void LoadBanner(GoogleMobileAds.Api.AdSize size, GoogleMobileAds.Api.AdPosition position, bool b = false) {
		Debug.Log("ads: load banner " + size + " " + position);
	}
}

public class IAS_Manager {
	public static readonly IAS_Manager Instance = new IAS_Manager();

	public void reset_banners() { Debug.Log("ads: reset banners"); }
}

public class GoogleAnalytics {
	public static readonly GoogleAnalytics Instance = new GoogleAnalytics();

	public void LogScreen(string name) { Debug.Log("analytics: screen " + name); }
	public void LogEvent(string category, string action, string label, long value) {
		Debug.Log("analytics: event " + category + " " + action + " " + label + " " + value);
	}
}
