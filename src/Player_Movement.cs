/*
 * Handles the player on foot. It reads stick and fire input into animator flags, drains health in
 * water and regenerates it outside, takes damage from fast rigidbodies, and switches a ragdoll on
 * the Biped's child bodies. RagdollPartData stores each body's starting local pose for
 * SetRagdollActive; TouchData holds a touch's finger id, start position and the object it hit.
 * Health changes and deaths go through the Game_Manager. die and drown set dead, which stops input
 * handling, health changes and collision damage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;

public class TouchData
{
    public TouchData(Touch NewTouch, GameObject HitObj)
    {
        initialTouchPos = NewTouch.position;
        touchIndex = NewTouch.fingerId;
        initialTouchObj = HitObj;
    }
    public Vector2 initialTouchPos { get; set; }
    public GameObject initialTouchObj { get; set; }
    public int touchIndex { get; set; }
}

public class RagdollPartData
{
    public Vector3 Position;
    public Quaternion Rotation;

    public RagdollPartData(Vector3 InPosition, Quaternion InRotation)
    {
        Position = InPosition;
        Rotation = InRotation;
    }
}

public class Player_Movement : MonoBehaviour {
    public static Player_Movement Instance;
	public float speed;
	public float turn_speed;

	public bool freeze;
	public bool shooting;

	public RCCUIController shooting_btn;
	public gun_control GC;
	public GameObject police_model1;
	public Animation_control ANI;
	public Game_Manager GM;

	public GameObject player_disable;
	public collider_check CC;

	bool dead;

    float dist_to_ground;

    bool consume_health;
    float consume_rate = 1;
    float regen_rate = .5f;
    float h;
    public float v;
    float h2;
    bool IsRagdollActive;
    float CarDamageCooldown;
    /// <summary>
    /// Entries line up with the order of Biped.GetComponentsInChildren, so the body count and order
    /// must not change after the first capture.
    /// </summary>
    List<RagdollPartData> RagdollPart = new List<RagdollPartData>();

    public Transform Biped;

    /// <summary>
    /// The first enable records each body's local pose. Every later call, on or off, snaps the
    /// bodies back to those poses before switching physics. With the ragdoll on, bodies collide and
    /// are non-kinematic; off reverses both. The call from Awake finds the list empty, so it only
    /// makes the bodies kinematic.
    /// </summary>
    public void SetRagdollActive(bool WantRagdoll)
    {
        IsRagdollActive = WantRagdoll;

        Rigidbody[] RigidBodies = Biped.GetComponentsInChildren<Rigidbody>();

        bool FirstTime = false;
        if (WantRagdoll && RagdollPart.Count <= 0)
        {
            FirstTime = true;
        }

        for (int BodyIndex = 0; BodyIndex < RigidBodies.Length; ++BodyIndex)
        {
            Rigidbody thisBody = RigidBodies[BodyIndex];
            if (WantRagdoll && FirstTime)
            {
                RagdollPart.Add(new RagdollPartData(thisBody.transform.localPosition, thisBody.transform.localRotation));
            }
            else if (RagdollPart.Count > 0)
            {
                thisBody.transform.localPosition = RagdollPart[BodyIndex].Position;
                thisBody.transform.localRotation = RagdollPart[BodyIndex].Rotation;
            }

            thisBody.detectCollisions = WantRagdoll;
            thisBody.isKinematic = !WantRagdoll;           
        }
    }

    private void Awake()
    {
        Instance = this;
        SetRagdollActive(false);
    }

    void Start()
    {

		dist_to_ground = GetComponent<CapsuleCollider>().bounds.extents.y;
		GM = GameObject.Find ("Game_Manager").GetComponent<Game_Manager>();
    }

	void Update () {
        // The cooldown keeps running even while dead or frozen and is clamped at 0.
        if (CarDamageCooldown > 0)
        {
            CarDamageCooldown = CarDamageCooldown - Time.deltaTime <= 0 ? 0 : CarDamageCooldown - Time.deltaTime;
        }			
		if (dead || freeze) {
			return;
		}
		// In water the player loses 2 health each second and is killed by drowning at 0 or below.
		// Out of water, 1 health returns every 0.5 s while below 160, so 150 reaches 160 in 5 s.
		if (consume_health) {
			consume_rate -= Time.deltaTime;
			if (consume_rate <= 0) {
				consume_rate = 1;
				GM.health -= 2;
				if (GM.health <= 0) {
					GM.kill_player ("drown", true);
				}
			}
		} else {
			// Resetting here makes the next entry into water wait a full second before the first
			// loss.
			consume_rate = 1;
			if (GM.health < 160) {
				regen_rate -= Time.deltaTime;
				if (regen_rate <= 0) {
					GM.health += 1;
					regen_rate = .5f;
				}
			}
		}
			

		h = CrossPlatformInputManager.GetAxis ("lookH");
        v = CnControls.CnInputManager.GetAxis ("Vertical");
		h2 = CnControls.CnInputManager.GetAxis ("Horizontal");
			
		shooting = shooting_btn.pressing;
		GC.currently_shooting = shooting;

		// While reloading, both firing flags are forced off even if the button is held.
		if (!GC.reloading_bool) {
			ANI.set_bool ("Shooting", shooting);
			ANI.set_bool ("melee_attacking", shooting);
		} else {
			ANI.set_bool ("Shooting", false);
			ANI.set_bool ("melee_attacking", false);
		}
		// Horizontal input adds a tenth, so v 0.5 with h2 1 gives Forward 0.6.
		ANI.set_value ("Forward", v + (h2/10));
	}


    IEnumerator UnRagdollAfterTime()
    {
        yield return new WaitForSeconds(2);
        SetRagdollActive(false);
    }
void OnCollisionEnter (Collision other)
	{
		if (dead) {
			return;
		}

        Rigidbody parentRigidBody = other.gameObject.GetComponent<Rigidbody>();
        if (parentRigidBody)
        {
            // Damage is speed × 4 rounded, so a body at 5 m/s deals 20. Hits count at most once
            // per 2 s and never while ragdolled.
            if (parentRigidBody.velocity.magnitude > 3 && CarDamageCooldown <= 0 && !IsRagdollActive)
            {
                GM.hit_player(Mathf.RoundToInt(parentRigidBody.velocity.magnitude * 4));

                // Only a traffic car stops after the hit; other bodies just deal the damage.
                if (other.gameObject.GetComponent<TSSimpleCar>())
                {
                    StartCoroutine(other.gameObject.GetComponent<TSSimpleCar>().HitPlayerStopSeconds());
                }
                CarDamageCooldown = 2;
            }
            
        }
        // Checked even when the rigidbody branch has already dealt damage.
        if (other.transform.tag == "Maplimit") {
			GM.kill_player ("else", true);
		}
	}

    public bool IsGrounded
    {
        get
        {
            // The ray is as long as the collider's half-height, measured down from the transform's
            // position.
            return Physics.Raycast(transform.position, -Vector3.up, dist_to_ground);
        }
    }

    void OnCollisionExit(Collision other)
	{
		// Water is recognised by the object name "water". OnCollisionStay sets the flags on each
		// contact frame, and leaving the contact clears them.
		if (other.transform.name == "water") {
			ANI.ANI.SetBool ("swim", false);
			consume_health = false;
		}
	}

	void OnCollisionStay(Collision other)
	{
		if (other.transform.name == "water") {
			ANI.ANI.SetBool ("swim", true);
			consume_health = true;
		}
	}

	public void die()
	{
		unregister_axes ();
		ANI.ANI.SetTrigger ("dead");
		dead = true;
	}

	public void drown()
	{
		unregister_axes ();
		ANI.ANI.SetTrigger ("drown");
		dead = true;
	}

	public void unregister_axes()
	{
		// Removing these virtual axes stops the dead player from receiving look and move input.
		CrossPlatformInputManager.UnRegisterVirtualAxis("lookV");
		CrossPlatformInputManager.UnRegisterVirtualAxis("lookH");
		CrossPlatformInputManager.UnRegisterVirtualAxis("moveV");
		CrossPlatformInputManager.UnRegisterVirtualAxis("moveH");
	}
}
