using UnityEngine;

/// <summary>
/// Garage screen: shows which of the nine cars are unlocked and spawns the chosen one, but only
/// when its save flag is exactly 1.
/// </summary>
public class Headquarters_menu : MonoBehaviour
{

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
    public Cars_container CC;
    public Gameplay_menu_control GMC;

    // Use this for initialization
    void Start()
    {
        // Replaces any DataSave assigned in the Inspector, so the scene must hold an object named
        // "DataSave" or Start throws.
        DS = GameObject.Find("DataSave").GetComponent<DataSave>();
    }

    /// <summary>
    /// Called from UI buttons with num from 1 to 9; any other value, or a car whose flag is not 1,
    /// does nothing at all, with no sound and no menu change.
    /// </summary>
    public void select_car(int num)
    {
        if (num == 1)
        {
            if (DS.car1 == 1)
            {
                // The car is spawned before the menu closes, so the "none" menu state already has
                // a vehicle to show.
                CC.spawn_car(num);
                GMC.change_menu("none");
                // Looks up "SF" by name on every pick; the scene needs an object of that name with
                // a sound_effect component.
                GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("confirm_kill");
            }
        }
        if (num == 2)
        {
            if (DS.car2 == 1)
            {
                CC.spawn_car(num);
                GMC.change_menu("none");
                GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("confirm_kill");
            }
        }
        if (num == 3)
        {
            if (DS.car3 == 1)
            {
                CC.spawn_car(num);
                GMC.change_menu("none");
                GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("confirm_kill");
            }
        }
        if (num == 4)
        {
            if (DS.car4 == 1)
            {
                CC.spawn_car(num);
                GMC.change_menu("none");
                GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("confirm_kill");
            }
        }
        if (num == 5)
        {
            if (DS.car5 == 1)
            {
                CC.spawn_car(num);
                GMC.change_menu("none");
                GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("confirm_kill");
            }
        }
        if (num == 6)
        {
            if (DS.car6 == 1)
            {
                CC.spawn_car(num);
                GMC.change_menu("none");
                GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("confirm_kill");
            }
        }
        if (num == 7)
        {
            if (DS.car7 == 1)
            {
                CC.spawn_car(num);
                GMC.change_menu("none");
                GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("confirm_kill");
            }
        }
        if (num == 8)
        {
            if (DS.car8 == 1)
            {
                CC.spawn_car(num);
                GMC.change_menu("none");
                GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("confirm_kill");
            }
        }
        if (num == 9)
        {
            if (DS.car9 == 1)
            {
                CC.spawn_car(num);
                GMC.change_menu("none");
                GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("confirm_kill");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Only the value 1 counts as unlocked; 0 or any other value shows the locked marker.
        if (DS.car1 == 1)
        {
            car1_yes.SetActive(true);
            car1_no.SetActive(false);
        }
        else
        {
            car1_yes.SetActive(false);
            car1_no.SetActive(true);
        }
        if (DS.car2 == 1)
        {
            car2_yes.SetActive(true);
            car2_no.SetActive(false);
        }
        else
        {
            car2_yes.SetActive(false);
            car2_no.SetActive(true);
        }
        if (DS.car3 == 1)
        {
            car3_yes.SetActive(true);
            car3_no.SetActive(false);
        }
        else
        {
            car3_yes.SetActive(false);
            car3_no.SetActive(true);
        }
        if (DS.car4 == 1)
        {
            car4_yes.SetActive(true);
            car4_no.SetActive(false);
        }
        else
        {
            car4_yes.SetActive(false);
            car4_no.SetActive(true);
        }
        if (DS.car5 == 1)
        {
            car5_yes.SetActive(true);
            car5_no.SetActive(false);
        }
        else
        {
            car5_yes.SetActive(false);
            car5_no.SetActive(true);
        }
        if (DS.car6 == 1)
        {
            car6_yes.SetActive(true);
            car6_no.SetActive(false);
        }
        else
        {
            car6_yes.SetActive(false);
            car6_no.SetActive(true);
        }
        if (DS.car7 == 1)
        {
            car7_yes.SetActive(true);
            car7_no.SetActive(false);
        }
        else
        {
            car7_yes.SetActive(false);
            car7_no.SetActive(true);
        }
        if (DS.car8 == 1)
        {
            car8_yes.SetActive(true);
            car8_no.SetActive(false);
        }
        else
        {
            car8_yes.SetActive(false);
            car8_no.SetActive(true);
        }
        if (DS.car9 == 1)
        {
            car9_yes.SetActive(true);
            car9_no.SetActive(false);
        }
        else
        {
            car9_yes.SetActive(false);
            car9_no.SetActive(true);
        }
    }
}
