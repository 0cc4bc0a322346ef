using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Slot inventory. Items fill the first "empty" slot or are appended, and removing one leaves an
/// "empty" marker so later slot indices do not shift.
/// </summary>
public class Inventory_script : MonoBehaviour
{

    public List<string> list_of_items = new List<string>();
    /// <summary>
    /// list_capacity is not checked in add_item; callers must call show_no_space instead of adding
    /// when full.
    /// </summary>
    public int list_capacity = 6;

    public Image[] items_images;
    public Sprite[] inv_sprites;

    public Game_Manager GM;

    public GameObject no_money;
    public string no_money_notice;
    public string no_space_notice;
    public Text notice_txt;

    // Use this for initialization
    void Start()
    {
    }



    public void add_item(string item)
    {
        // items_images needs at least as many entries as the list, or update_UI goes out of range.
        int free = list_of_items.IndexOf("empty");
        if (free >= 0)
        {
            list_of_items[free] = item;
        }
        else
        {
            list_of_items.Add(item);
        }
        update_UI();
    }

    public void remove_item(int item)
    {
        // Slots are never shortened: slot 2 stays at index 2 with the text "empty".
        list_of_items[item] = "empty";
        update_UI();
    }

    public void show_no_money()
    {
        no_money.SetActive(true);
        notice_txt.text = string.Empty + no_money_notice;
    }

    public void hide_no_money()
    {
        no_money.SetActive(false);
    }

    /// <summary>
    /// Uses the same panel as the no-money notice and only swaps its text, so hide_no_money closes
    /// both.
    /// </summary>
    public void show_no_space()
    {
        no_money.SetActive(true);
        notice_txt.text = string.Empty + no_space_notice;
    }




    public void update_UI()
    {
        // Unknown item names leave the slot's sprite unchanged. inv_sprites must follow this
        // order: health, key, bomb, documents, stolens, empty.
        for (int a = 0; a < list_of_items.Count; a++)
        {
            if (list_of_items[a] == "health")
            {
                items_images[a].sprite = inv_sprites[0];
            }
            if (list_of_items[a] == "key")
            {
                items_images[a].sprite = inv_sprites[1];
            }
            if (list_of_items[a] == "bomb")
            {
                items_images[a].sprite = inv_sprites[2];
            }
            if (list_of_items[a] == "documents")
            {
                items_images[a].sprite = inv_sprites[3];
            }
            if (list_of_items[a] == "stolens")
            {
                items_images[a].sprite = inv_sprites[4];
            }
            if (list_of_items[a] == "empty")
            {
                items_images[a].sprite = inv_sprites[5];
            }
        }
    }

    public void use_item(int num)
    {
        // Only "health" has an effect; using any other item keeps it in its slot.
        if(list_of_items[num] =="health" )
        {
            // Sets health to a fixed 160 instead of adding, so the full heal is the same however
            // hurt the player is.
            GM.health = 160;
            remove_item(num);
        }

    }



    // Update is called once per frame
    void Update()
    {

    }

}
