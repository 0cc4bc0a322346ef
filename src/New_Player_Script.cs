/*
 * Moves the player forward along its own axis while walking and drives a chase camera around
 * Game_Manager.Cam_Target. Each frame it damps the camera yaw and height toward the target, using
 * walking or driving distances and heights chosen from Game_Manager.state. When the "Ver" and
 * "Hor" axes are idle, the camera is placed behind the target. When they have input, the script
 * flags other_cam_on on the MouseOrbit and stops placing the camera. After input stops, a 3 s
 * delay runs before following resumes, and force_follow_cam shortens it.
 */
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;
public class New_Player_Script : MonoBehaviour
{
    public static New_Player_Script Instance;
	public float speed = 2f;
	public float turn_speed = 2f;


	float xMove = 0f;
	float yMove = 0f;

	float h;
	float v;
	float h2;
	public float walkDistance;
	public float driveDistance;
	public float height;
	public float driveHeight;

	public float rotationDamping;
	public float rotationDamping2;
	public float heightDamping;
	public float Yoffset;
	public float Yoffset_driving;

	public Transform CAM;

	public bool controls_mode1;
	public bool controls_mode2;


	Quaternion rot;
	private float xAngle;
	private float yAngle;

	public MouseOrbit MO;
	public Transform cam_pivot;

	/// <summary>
	/// Countdown that starts when look input stops; d_t goes back to delay_timer once it expires.
	/// </summary>
	bool delay_counting;
	private float delay_timer = 3f;
	private float d_t;


	void Start () {
		Instance = this;
		xAngle = CAM.eulerAngles.y;

		yAngle =  CAM.eulerAngles.x;
		d_t = delay_timer;

	}

	
	void Update () {
		h = CrossPlatformInputManager.GetAxis ("lookH");
		v = CnControls.CnInputManager.GetAxis ("Vertical");
		h2 = CnControls.CnInputManager.GetAxis ("Horizontal");

		xMove = CnControls.CnInputManager.GetAxis ("Vertical");
		yMove = CnControls.CnInputManager.GetAxis ("Horizontal");


		float wantedRotationAngle = Mathf.Abs(Game_Manager.Instance.Cam_Target().eulerAngles.y);

		float wantedHeight = Game_Manager.Instance.Cam_Target().position.y + height;

		if (Game_Manager.Instance.state == "walking") {
			wantedHeight = Game_Manager.Instance.Cam_Target().position.y + height;
		} else {
			wantedHeight = Game_Manager.Instance.Cam_Target().position.y + driveHeight;
		}
		float currentRotationAngle = Mathf.Abs(CAM.eulerAngles.y);
		float currentHeight = CAM.position.y;

		float rot_damp = 0;
		if (Game_Manager.Instance.state == "walking") {
			rot_damp = rotationDamping;
		} else {
			rot_damp = rotationDamping2;
		}

		// The damping rate is scaled by deltaTime, so each frame covers a fraction of the gap. For
		// example, damping 3 at 60 fps moves the yaw 5% of the way.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rot_damp* Time.deltaTime);

		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		float distanceto = walkDistance;
		if (Game_Manager.Instance.state == "walking") {
			distanceto = walkDistance;
		} else {
			distanceto = driveDistance;
		}

		if (Game_Manager.Instance.state == "walking") {
			// There is no translation while both melee and melee_attacking are set. In a weapon
			// stance, speed is halved. Unarmed, a forward input above 0.1 moves at full speed and
			// anything lower, backward included, at a third. CC.blocked stops all of these.
			if (!(Player_Movement.Instance.ANI.ANI.GetBool ("melee_attacking") && Player_Movement.Instance.ANI.ANI.GetBool ("melee"))) {
				if (Player_Movement.Instance.ANI.ANI.GetBool ("melee") || Player_Movement.Instance.ANI.ANI.GetBool ("pistol") || Player_Movement.Instance.ANI.ANI.GetBool ("Shooting")) {
					if (!Player_Movement.Instance.CC.blocked) {
						transform.Translate (Vector3.forward * v * (speed / 2) * Time.deltaTime);
					}
				} else {
					if (!Player_Movement.Instance.CC.blocked) {
						if (v > .1f) {
							transform.Translate (Vector3.forward * v * speed * Time.deltaTime);
						} else {
							transform.Translate (Vector3.forward * v * speed / 3 * Time.deltaTime);
						}
					}
				}
			}
		}

		currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);	


		// Look input counts as idle only when the two axes sum to exactly zero.
		if (Mathf.Abs(CnControls.CnInputManager.GetAxis ("Ver") + CnControls.CnInputManager.GetAxis ("Hor")) == 0) {
			if (delay_counting) {
				d_t -= Time.deltaTime;
				if (d_t <= 0) {
					delay_counting = false;
					d_t = delay_timer;
				}
			}
			if (!delay_counting) {
				MO.other_cam_on = false;
				// Starts at the target, steps back distanceto along the damped yaw, swaps in the
				// damped height, and aims at the target raised by Yoffset. For example,
				// walkDistance 5 with yaw 90 puts the camera 5 units along −x from the target.
				CAM.position = Game_Manager.Instance.Cam_Target ().position;
				CAM.position -= currentRotation * Vector3.forward * distanceto;
				CAM.position = new Vector3 (CAM.position.x, currentHeight, CAM.position.z);
				CAM.LookAt (new Vector3 (Game_Manager.Instance.Cam_Target ().position.x, Game_Manager.Instance.Cam_Target ().position.y + Yoffset, Game_Manager.Instance.Cam_Target ().position.z));
			}
		} else {
			MO.other_cam_on = true;
			delay_counting = true;
		}
	}

	/// <summary>
	/// Only has an effect while delay_counting is set, so following resumes about 0.1 s into idle
	/// look input.
	/// </summary>
	public void force_follow_cam()
	{
		d_t = 0.1f;
	}
}
