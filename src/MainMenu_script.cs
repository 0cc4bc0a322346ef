using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu: moves between panels, starts or continues a game, and passes shop buttons to
/// branding_script.
/// </summary>
public class MainMenu_script : MonoBehaviour {

    [HideInInspector]
    public branding_script BS;

    public DataSave DS;

    public GameObject menu_off;
    public GameObject play_menu;
    public GameObject shop_menu;
    public GameObject setting_menu;

    public GameObject cont_btn;
    public GameObject cont_btn2;

    private string current_scene;

    public Text money_txt;

    // Use this for initialization
    void Start () 
    {
	    DS = GameObject.Find("DataSave").GetComponent<DataSave>();
        // The save is loaded before the money text is drawn by change_screens("menu").
        DS.load_game();

        BS = GameObject.Find("Branding").GetComponent<branding_script>();

        change_screens("menu");

        // FST 0 means no game has been started, so Continue swaps to the alternate button;
        // continue_game also returns early in that case.
        if(PlayerPrefs.GetInt("FST") == 0)
        { 
            cont_btn.SetActive(false);
            cont_btn2.SetActive(true);
        }
        else
        {
            cont_btn.SetActive(true);
            cont_btn2.SetActive(false);
        }
    }

    /// <summary>
    /// Every change logs a screen view, hides all panels, then shows one. An unknown name leaves
    /// every panel hidden.
    /// </summary>
    public void change_screens(string SC)
    {
        GoogleAnalytics.Instance.LogScreen("MenuScene_" + SC);

        disable_all();
        current_scene = SC;

        if (SC == "none")
        {
            // "none" and "menu" show the banner, while the settings and shop panels hide it.
            menu_off.SetActive(true);
            GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
            AdMob_Manager.Instance.ShowBanner(false);
        }
        if (SC == "menu")
        {
            money_txt.text = string.Empty + DataSave.Instance.money;  
            play_menu.SetActive(true);
            GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
            AdMob_Manager.Instance.ShowBanner(false);
        }
        if (SC == "settings")
        {
            setting_menu.SetActive(true);
            GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
            AdMob_Manager.Instance.HideBanner(true);
        }

        if (SC == "shop")
        { 
            shop_menu.SetActive(true);
            GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
            AdMob_Manager.Instance.HideBanner(true);
        }
    }

    private void disable_all()
    {
        menu_off.SetActive(false);
        play_menu.SetActive(false);
        shop_menu.SetActive(false);
        setting_menu.SetActive(false);
    }

    public void start_btn()
    {
        // Pressing the same button twice toggles back to "none".
        if (current_scene != "menu")
        { 
            change_screens("menu");
        }
        else
        { 
            change_screens("none");
        }
    }

    public void setting_btn()
    {
        if (current_scene != "settings")
        {
            change_screens("settings");
        }
        else
        {
            change_screens("none");
        }
    }

    public void more_btn()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        BS.call_more_games();
    }

    public void back_btn()
    {
        change_screens("menu");
    }

    public void self_adv1()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        // Only plays a sound and logs; no action is tied to these buttons.
        Debug.Log("Self Adv");
    }

    public void self_adv2()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        Debug.Log("Self Adv2");
    }

    public void special_offer1()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        BS.buy_special_pack1();
    }

    public void special_offer2()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        BS.buy_special_pack2();
    }

    public void shop_btn()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        change_screens("shop");
    }

    public void hide_shop_btn()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        change_screens("menu");
    }

    public void new_game()
    {
        // The first-time flags are set before the save reset; the same flags are stored in both
        // PlayerPrefs and DataSave.
        PlayerPrefs.SetInt("FST", 1);
        DataSave.Instance.first_time = 1;

        // Marks an ad as shown for this session; the loading screen clears the flag only when it
        // leads to the menu.
        PlayerPrefs.SetInt("Ad shown", 1);
        PlayerPrefs.SetInt("limit_preclose", 1);
        AdMob_Manager.Instance.LoadInterstitial(true);
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        // Saves are reset and read back first, then the starting 200 money is set and saved, so
        // the reset does not wipe it.
        DS.reset_saves();
        DS.load_game();
        DS.money = 200;
        DS.save_game();

        // Goes through the loading scene, not directly to gameplay.
        Application.LoadLevel("loadlvls");
    }

    public void continue_game()
    {
        if (PlayerPrefs.GetInt("FST") == 0)
        {
            return;
        }
        


        PlayerPrefs.SetInt("Ad shown", 1);
        AdMob_Manager.Instance.LoadInterstitial(true);
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        Application.LoadLevel("loadlvls");
    }

    public void offer1()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        BS.buy_pack1();
    }

    public void offer2()
    { 
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        BS.buy_pack2();
    }

    public void offer3()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        BS.buy_pack3();
    }

    public void offer4()
    { 
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        BS.buy_pack4();
    }

    public void offer5()
    {
        GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("btn");
        BS.buy_pack5();
    }
}
