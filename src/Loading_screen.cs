using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down two seconds while sliding the bar, then optionally loads an interstitial and changes
/// scene.
/// </summary>
public class Loading_screen : MonoBehaviour
{
    public bool use_ads;
    public branding_script BS;

    public bool start_loading;

    private float TimeRemaining = 2.0f;
    public Transform loading_bar;
    private float to_load = 220f;

    public string go_to;

    // Use this for initialization
    void Start()
    {
        if (go_to == "menu")
        {
            // Reaching the menu clears the "Ad shown" flag, so the next session can show an ad.
            PlayerPrefs.SetInt("Ad shown", 0);
        }
        PlayerPrefs.SetInt("limit_preclose", 0);
        GoogleAnalytics.Instance.LogScreen("Loading scene");
        BS = GameObject.Find("Branding").GetComponent<branding_script>();
        IAS_Manager.Instance.reset_banners();
        
    }

    // Update is called once per frame
    void Update()
    {
        if(start_loading)
        {
            TimeRemaining -= Time.deltaTime;
            // Bar x moves from 220 to 0: after 1 s of 2, it is 220 * (1/2) = 110.
            loading_bar.localPosition = new Vector3(to_load * (TimeRemaining / 2f), 0f, 0f);

            if (TimeRemaining <= 0)
            {
                start_loading = false;
                move_to_scene();
            }
        }

    }
    


    public void move_to_scene()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("add_money");
        if (use_ads)
        {
            // The interstitial is requested just before the level load starts.
            AdMob_Manager.Instance.LoadInterstitial(true);
        }

        Application.LoadLevel(go_to);
    }
}
