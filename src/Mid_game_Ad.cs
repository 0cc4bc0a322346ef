using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Interstitial timer during play: counts down to_wait seconds, shows 3-2-1, then pauses the game
/// with timeScale 0 until Continue is pressed.
/// </summary>
public class Mid_game_Ad : MonoBehaviour {

    public static Mid_game_Ad Instance;

    public Text num_txt;
    public Text num_txt2;
    public GameObject loading_txt;
    public GameObject back_g;
    public GameObject inter_txt;

    public Mission_selector MS;
    public bool counting_down;
    public bool showing_ads;
    public Joystick J1;
    public Joystick J2;

    public Loading_wait LW;

    public GameObject continue_btn;
    public GameObject bigad;

    public GameObject title_image;

    private float waiting;
    public float to_wait = 120;
    public GameObject AdMobSquarePlaceholder;

    // Use this for initialization
    void Start () 
    {
        // The Continue button animates with timeScale 0, so it must use unscaled time.
        continue_btn.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        // The singleton is set in Start, so other scripts cannot use Instance before that.
        Instance = this;
        bigad.SetActive(false);
        DataSave.Instance.limit_preclose = false;
	    waiting = to_wait;
        num_txt.text = string.Empty;
        num_txt2.text = string.Empty;
        GetComponent<Image>().enabled = false;
        loading_txt.SetActive(false);
        back_g.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(showing_ads)
        {
            // The countdown is frozen while an ad is up; reset_loader clears this flag.
            return;
        }

        // The final 15 seconds only run outside missions. Inside one, the timer is held at 15 and
        // the counter is hidden.
        counting_down = !MS.inMission;


        if (waiting < 15f)
        { 
            if(!counting_down)
            {
                waiting = 15f;
                num_txt.text = string.Empty;
                num_txt2.text = string.Empty;
                back_g.SetActive(false);
                return;
            }

            waiting -= Time.deltaTime;
        }
        else
        {
           waiting -= Time.deltaTime; 
        }

        // These checks cascade: at 2.5 s both the "3" and the "2" branches run, and the later one
        // wins.
        if(waiting <= 4)
        {
            num_txt.text = "3";
            num_txt2.text = "3";
            back_g.SetActive(true);
        }
        if (waiting <= 3)
        {
            num_txt.text = "2";
            num_txt2.text = "2";
        }
        if (waiting <= 2)
        {
            num_txt.text = "1";
            num_txt2.text = "1";
        }

        // From 1 s down, the ad overlay is shown each frame until the timer reaches 0.
        if (waiting <= 1)
        {
            DataSave.Instance.limit_preclose = true;
            num_txt.text = string.Empty;
            num_txt2.text = string.Empty;
            back_g.SetActive(false);
            GetComponent<Image>().enabled = true;
            loading_txt.SetActive(true);
            bigad.SetActive(true);

            AdMobSquarePlaceholder.SetActive(true);
        }

        if (waiting <= 0)
        {
            // Pauses gameplay and releases both joysticks so no input stays held over the pause;
            // the timer restarts at to_wait.
            Time.timeScale = 0;
            J1.reset();
            J2.reset();
            show_continue_btn();

            waiting = to_wait;
        }
	}

    /// <summary>
    /// Skips the countdown: pauses and shows the ad overlay and Continue button at once.
    /// </summary>
    public void show_pre_mission_ad()
    {
        Time.timeScale = 0;
        show_continue_btn();
        DataSave.Instance.limit_preclose = true;
        num_txt.text = string.Empty;
        num_txt2.text = string.Empty;
        back_g.SetActive(false);
        GetComponent<Image>().enabled = true;
        loading_txt.SetActive(true);
        bigad.SetActive(true);

        AdMobSquarePlaceholder.SetActive(true);

        J1.reset();
        J2.reset();

        waiting = to_wait;
    }

    public void show_continue_btn()
    {
        continue_btn.GetComponent<Animator>().SetBool("idle", false);
        continue_btn.GetComponent<Animator>().SetBool("show", true);
    }

    public void press_continue()
    {
        continue_btn.GetComponent<Animator>().SetBool("show", false);
        continue_btn.GetComponent<Animator>().SetBool("idle", true);
        show_ads();
    }

    /// <summary>
    /// Shows the overlay and starts loading the ad right away, with no Continue step.
    /// </summary>
    public void force_show_ad()
    {
        DataSave.Instance.limit_preclose = true;
        num_txt.text = string.Empty;
        num_txt2.text = string.Empty;
        back_g.SetActive(false);
        bigad.SetActive(true);

        AdMobSquarePlaceholder.SetActive(true);

        GetComponent<Image>().enabled = true;
        loading_txt.SetActive(true);
        show_ads();
        waiting = to_wait;
    }

    public void show_ads()
    { 
        // Game time stays paused until the loader animation calls reset_loader through
        // Loading_wait.
        LW.ANI.SetTrigger("loading");
        Time.timeScale = 0;
        showing_ads = true;
        AdMob_Manager.Instance.HideBanner(false);
        AdMob_Manager.Instance.LoadBanner(GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom);
        AdMob_Manager.Instance.LoadInterstitial(true);
    }

    /// <summary>
    /// Undoes the pause and overlay; it must run after every show_ads or the game stays frozen.
    /// </summary>
    public void reset_loader()
    { 
        
        Time.timeScale = 1;

        GetComponent<Image>().enabled = false;
        loading_txt.SetActive(false);
        showing_ads = false;
        bigad.SetActive(false);

        AdMobSquarePlaceholder.SetActive(false);
        DataSave.Instance.limit_preclose = false;

        AdMob_Manager.Instance.LoadBanner(GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom, true);
    }
}
