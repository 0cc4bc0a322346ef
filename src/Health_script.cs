using UnityEngine;

/// <summary>
/// Shared health for peds, thugs and cars. The flags are not exclusive: every flag that is set
/// applies its own subtraction, so two flags halve the hits needed.
/// </summary>
public class Health_script : MonoBehaviour
{

    public bool ped;
    public bool thug;
    public bool car;

    public GameObject car_to_replace;

    /// <summary>
    /// Hits keep subtracting below zero, so the death branch can run again on each later hit.
    /// </summary>
    public int health = 100;

    public string target_index;
    public GameObject target_sprite;

    // Use this for initialization
    void Start()
    {
        hide_target();
    }

    public void take_damage(int amount)
    {
        if (ped)
        {
            // Peds get scared on every hit, including the hit that kills them.
            GetComponent<ped_control>().get_scared();
            health = health - amount;
            if (health <= 0)
            {
                GetComponent<ped_control>().die();
                // Death is reported to the auto-target system so it stops offering this object as
                // a target.
                Auto_target_system.Instance.remove_enemy(this.gameObject);
            }
        }
        if (thug)
        {
            health = health - amount;
            GetComponent<Thug_script>().alert_to_player = true;
            if (health <= 0)
            {
                GetComponent<Thug_script>().kill_thug();
            }
        }
        if (car)
        {
            health = health - amount;
            if (health <= 0)
            {
                // The replacement (e.g. a wreck) is spawned at the same pose before this car is
                // hidden; the car is deactivated, not destroyed.
                Instantiate(car_to_replace, transform.position, transform.rotation);
                Auto_target_system.Instance.remove_enemy(this.gameObject);
                this.gameObject.SetActive(false);
            }
        }
    }

    public void show_target()
    {
        // Objects without a target marker are allowed; showing and hiding then do nothing.
        if(target_sprite != null)
        {
            target_sprite.SetActive(true);
        }
    }

    public void hide_target()
    {
        if (target_sprite != null)
        {
            target_sprite.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
