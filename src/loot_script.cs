using UnityEngine;

/// <summary>
/// Pickup that applies its type once when the Player enters, and is always destroyed afterwards,
/// even when the type is unknown.
/// </summary>
public class loot_script : MonoBehaviour {

    public string type;
    public DataSave DS;
	// Use this for initialization
	void Start () 
    {
        DS = GameObject.Find("DataSave").GetComponent<DataSave>();
	}
	
	// Update is called once per frame
	void Update () {

	}

	//using the onTiggerEnter function and tag system to check if the other object (player) is triggering it
	void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<Transform>().tag == "Player")
		{
            if(type == "money")
            {
                GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("add_money");
                // Money is saved straight away so a pickup is not lost if the app closes.
                DS.money = DS.money + 50;
                DS.save_game();
            }
            if (type == "health")
            {
                // Heal sets a fixed 160 and is not saved, unlike money.
                GameObject.Find("Game_Manager").GetComponent<Game_Manager>().health = 160;
                GameObject.Find("SF").GetComponent<sound_effect>().Play_sound("confirm_kill");
            }

            Destroy(gameObject);
        }
    }


}
