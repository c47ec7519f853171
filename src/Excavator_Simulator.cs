/*
 * Moves the excavator's arm, turret and wrist from three scrollbars, where a value of 0.5 means
 * rest. Bars that are not assigned are taken from the main camera's Input_Control. Each frame, any
 * bar away from centre sets its part's working flag, keeps the start and loop sounds playing, and
 * moves the part. The Release methods recentre a bar. When the other two parts are idle, they also
 * stop those sounds and play the end clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class Excavator_Simulator : MonoBehaviour {
	public Scrollbar S_Arm;
	public Scrollbar S_Body;
	public Scrollbar S_Wrist;
	public Transform Max_Arm;
	public Transform Min_Arm;
	public Transform Max_Wrist;
	public Transform Min_Wrist;
	public Transform Part_Arm;
	public Transform Part_Body;
	public Transform Part_Wrist;
	public float Arm_Speed;
	public float Wrist_Speed;
	public float Body_Speed;
	public AudioSource Sound_Start;
	public AudioSource Sound_End;
	public AudioSource Sound_InMove;
	public bool IsArmWorking;
	public bool IsBodyWorking;
	public bool IsWristWorking;
	void OnEnable(){
		if (!S_Arm) {
			S_Arm = Camera.main.GetComponent<Input_Control> ().S_Arm;
			S_Body = Camera.main.GetComponent<Input_Control> ().S_Body;
			S_Wrist = Camera.main.GetComponent<Input_Control> ().S_Wrist;
		}
	}
	void OnStart(){
		if (!S_Arm) {
			S_Arm = Camera.main.GetComponent<Input_Control> ().S_Arm;
			S_Body = Camera.main.GetComponent<Input_Control> ().S_Body;
			S_Wrist = Camera.main.GetComponent<Input_Control> ().S_Wrist;
		}
	}
	void Update () {
		// Only exactly 0.5 counts as rest, and that is the value the Release methods write.
		if (S_Arm.value != 0.5f) {
			if (!IsArmWorking) {
				if (!Sound_Start.isPlaying) {
					Sound_Start.Play ();
				}
			}
			IsArmWorking = true;
			if (!Sound_InMove.isPlaying) {
				Sound_InMove.Play ();
			}
			if (Sound_End.isPlaying) {
				Sound_End.Stop ();
			}
			Vector3 A = Part_Arm.localEulerAngles;
			if (S_Arm.value > 0.5f) {
				// Speed scales with distance from centre: a bar value of 0.75 gives half of
				// Arm_Speed in degrees per second. MoveTowardsAngle stops at the limit angle and
				// handles the 0/360 wrap.
				A.x = Mathf.MoveTowardsAngle (A.x, Max_Arm.localEulerAngles.x, (S_Arm.value - 0.5f) * 2 * Arm_Speed * Time.deltaTime);
			} else {
				A.x = Mathf.MoveTowardsAngle (A.x, Min_Arm.localEulerAngles.x, (0.5f - S_Arm.value) * 2 * Arm_Speed * Time.deltaTime);
			}
			Part_Arm.localEulerAngles = A;
		}
		if (S_Body.value != 0.5f) {
			if (!IsBodyWorking) {
				if (!Sound_Start.isPlaying) {
					Sound_Start.Play ();
				}
			}
			IsBodyWorking = true;
			if (!Sound_InMove.isPlaying) {
				Sound_InMove.Play ();
			}
			if (Sound_End.isPlaying) {
				Sound_End.Stop ();
			}
			float Body = 0;
			if (S_Body.value > 0.5f) {
				Body = (S_Body.value - 0.5f) * 2;
			} else {
				Body = -(0.5f - S_Body.value) * 2;
			}
			// Turret rotation is unbounded and uses Body_Speed.
			Part_Body.localEulerAngles = new Vector3 (Part_Body.localEulerAngles.x, Part_Body.localEulerAngles.y + Body * Body_Speed * Time.deltaTime, Part_Body.localEulerAngles.z);
		}
		if (S_Wrist.value != 0.5f) {
			if (!IsWristWorking) {
				if(!Sound_Start.isPlaying){
					Sound_Start.Play();
				}
			}
			IsWristWorking = true;
			if (!Sound_InMove.isPlaying) {
				Sound_InMove.Play ();
			}
			if (Sound_End.isPlaying) {
				Sound_End.Stop ();
			}
			Vector3 A = Part_Wrist.localEulerAngles;
			if (S_Wrist.value > 0.5f) {
				// The upper half of the wrist bar heads toward Min_Wrist, the opposite of how the
				// arm maps its bar.
				A.x = Mathf.MoveTowardsAngle (A.x, Min_Wrist.localEulerAngles.x, (S_Wrist.value - 0.5f) * 2 * Wrist_Speed * Time.deltaTime);
			} else {
				A.x = Mathf.MoveTowardsAngle (A.x, Max_Wrist.localEulerAngles.x, (0.5f - S_Wrist.value) * 2 * Wrist_Speed * Time.deltaTime);
			}
			Part_Wrist.localEulerAngles = A;
		}
	}
	/// <summary>
	/// Called in this order, the first release that finds the other working flags cleared is the
	/// one that stops the shared sounds.
	/// </summary>
	void OnDisable(){
		Release_Arm ();
		Release_Body ();
		Release_Wrist ();
	}
	public void Release_Arm(){
		S_Arm.value = 0.5f;
		// The end clip plays only if this part was actually moving before the release.
		if (!IsBodyWorking && !IsWristWorking) {
			if (Sound_Start.isPlaying) {
				Sound_Start.Stop ();
			}
			if (Sound_InMove.isPlaying) {
				Sound_InMove.Stop ();
			}
			if (IsArmWorking&&!Sound_End.isPlaying) {
				Sound_End.Play ();
			}
		}
		IsArmWorking = false;
	}
	public void Release_Body(){
		S_Body.value = 0.5f;
		if (!IsArmWorking && !IsWristWorking) {
			if (Sound_Start.isPlaying) {
				Sound_Start.Stop ();
			}
			if (Sound_InMove.isPlaying) {
				Sound_InMove.Stop ();
			}
			if (IsBodyWorking&&!Sound_End.isPlaying) {
				Sound_End.Play ();
			}
		}
		IsBodyWorking = false;
	}
	public void Release_Wrist(){
		S_Wrist.value = 0.5f;
		if (!IsBodyWorking && !IsArmWorking) {
			if (Sound_Start.isPlaying) {
				Sound_Start.Stop ();
			}
			if (Sound_InMove.isPlaying) {
				Sound_InMove.Stop ();
			}
			if (IsWristWorking&&!Sound_End.isPlaying) {
				Sound_End.Play ();
			}
		}
		IsWristWorking = false;
	}
}
