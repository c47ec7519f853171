/*
 * Drives a four-wheel vehicle from the arrow keys or from public input methods. While this
 * component is enabled, it also takes over the main camera, the input panel, the fuel meter and
 * the handbrake image. Awake tunes the wheels, builds three camera anchors and caches managers
 * found on the main camera. OnEnable then takes control from whichever vehicle the camera follower
 * was tracking, and OnDisable hands control back and sets the handbrake. Update turns the
 * isAccelerate, isBrake, isLeft and isRight flags into wheel torque and eased steering each frame.
 * Indicator blinking, the collision cooldown and the orbit camera run on Invoke timers.
 */
using UnityEngine;
using UnityEngine.UI;

public class Excavator_Movement : MonoBehaviour {
	public WheelCollider WC_FL;
	public WheelCollider WC_FR;
	public WheelCollider WC_RL;
	public WheelCollider WC_RR;
	public bool isAccelerate;
	public bool isBrake;
	public bool isLeft;
	public bool isRight;
	public float Turn_Angle;
	public float Turn_Speed;
	public float Engine_Torque;
	public float Brake_Force;
	public Transform COG;
	public float Speed;
	public AudioSource Reverse_Sound;
	public AudioSource Engine_Sound;
	public AudioSource Start_Engine;
	public Renderer Indicator_L;
	public Renderer Indicator_R;
	public Renderer Break_Light_L;
	public Renderer Break_Light_R;
	public Color Col_Red_ON;
	public Color Col_Red_OFF;
	public Color Col_Indicator_ON;
	public Color Col_Indicator_OFF;

	public Transform Cam_Position;
	Camera_Follower CF;
	public float StartAfter;
	Fuel_Manager FM;
	public bool Collision_Detection;
	Health_Manager HM;

	public Image Im_HandBrake;
	public Color Col_HB_ON;
	public Color Col_HB_OFF;
	public GameObject HandPicker;

	public int Current_Cam;
	public Transform Cam_1;
	public Transform Cam_2;
	public Transform Cam_3;

	void OnEnable(){
		// Depends on FM and CF being fetched in Awake.
		Camera.main.GetComponent<Game_Manager> ().MF.invert = false;
		Camera.main.GetComponent<Navigation_Arrow> ().Destination_Target = transform;
		Current_Cam = 1;
		// The anchor starts on Cam_2 to match Current_Cam 1, which Cycle_Camera also maps to
		// Cam_2.
		Cam_Position.localPosition = Cam_2.localPosition;
		Cam_Position.localEulerAngles = Cam_2.localEulerAngles;
		Camera.main.GetComponent<Camera_Positions> ().Camera_Angle = Current_Cam;
		Collision_Detection = true;
		FM.enabled = true;
		HandBrakes_OFF ();
		Start_Engine.Play ();
		// The engine loop starts 1.4 seconds after the start-up clip. OnDisable cancels this
		// timer, so a quick disable does not leave the loop playing.
		Invoke ("Ignition", 1.4f);
		// The camera target still points at the previous vehicle's camera holder, so the driving
		// script above it (under the turret in the turret view) is switched off before the target
		// is replaced.
		if (CF.Target && CF.Target.parent.GetComponent<Truck_Simulator> ()) {
			CF.Target.parent.GetComponent<Truck_Simulator> ().enabled = false;
		} else if (CF.Target && CF.Target.GetComponentInParent<Excavator_Movement> ()) {
			CF.Target.GetComponentInParent<Excavator_Movement> ().enabled = false;	
		}
		GetComponent<OnEnable_Enable> ().enabled = true;
		GetComponent<Excavator_Simulator> ().enabled = true;
		Camera.main.GetComponent<Input_Control> ().OnEnable_Excavator (this, GetComponent<Excavator_Simulator>());
		HandPicker = Camera.main.GetComponent<Input_Control> ().Handbrakes;
		// This is assigned only after the handover check above, so that check still sees the
		// previous target.
		CF.Target = Cam_Position;
		if (Camera.main.GetComponent<UI_Manager> ().Level_Number == 1) {
			// The flag is saved straight away, so each level's instruction panel appears only the
			// first time, even across sessions.
			if (PlayerPrefs.GetInt ("Shown_Instruction_1", 0) == 0) {
				Camera.main.GetComponent<Game_Manager> ().Instruction1.SetActive (true);
				PlayerPrefs.SetInt("Shown_Instruction_1",1);
				PlayerPrefs.Save();
			}
		} else if (Camera.main.GetComponent<UI_Manager> ().Level_Number == 2) {
			if (PlayerPrefs.GetInt ("Shown_Instruction_2", 0) == 0) {
				Camera.main.GetComponent<Game_Manager> ().Instruction2.SetActive (true);
				PlayerPrefs.SetInt("Shown_Instruction_2",1);
				PlayerPrefs.Save();
			}
		}
	}
	void Ignition(){
		Engine_Sound.Play ();
	}
	void OnDisable(){
		CancelInvoke ("Ignition");
		Current_Cam = 0;
		HandBrakes_ON ();
		GetComponent<OnEnable_Enable> ().enabled = false;
		GetComponent<Excavator_Simulator> ().enabled=false;
		if (Engine_Sound) {
			Engine_Sound.Stop ();
		}
		if (Camera.main) {
			Camera.main.GetComponent<Input_Control> ().OnDisable_Excavator ();
		}
	}
	void Awake(){
		// The mass is divided on every Awake: an Inspector mass of 3500 becomes 1000.
		GetComponent<Rigidbody>().mass /= 3.5f;
		// WheelFrictionCurve is a struct, so the front-left copy is edited and then assigned to
		// all four wheels, which gives them identical grip.
		WheelFrictionCurve FL_Forward = WC_FL.forwardFriction;
		WheelFrictionCurve FL_Sideway = WC_FL.sidewaysFriction;
		FL_Forward.extremumSlip = 0.1f;
		FL_Forward.stiffness = 5.0f;
		FL_Sideway.extremumSlip = 0.1f;
		FL_Sideway.stiffness = 5.0f;
		WC_FL.mass = 20.0f;
		WC_FL.forwardFriction = FL_Forward;
		WC_FL.sidewaysFriction = FL_Sideway;
		WC_FR.mass = 20.0f;
		WC_FR.forwardFriction = FL_Forward;
		WC_FR.sidewaysFriction = FL_Sideway;
		WC_RL.mass = 20.0f;
		WC_RL.forwardFriction = FL_Forward;
		WC_RL.sidewaysFriction = FL_Sideway;
		WC_RR.mass = 20.0f;
		WC_RR.forwardFriction = FL_Forward;
		WC_RR.sidewaysFriction = FL_Sideway;
		// The spring is also a struct copied from the front-left wheel; only its damper changes
		// before it is shared.
		JointSpring WC_Spring = WC_FL.suspensionSpring;
		WC_Spring.damper = 400.0f;
		WC_FL.suspensionSpring = WC_Spring;
		WC_FR.suspensionSpring = WC_Spring;
		WC_RL.suspensionSpring = WC_Spring;
		WC_RR.suspensionSpring = WC_Spring;
		WC_FL.suspensionDistance = 0.05f;
		WC_FR.suspensionDistance = 0.05f;
		WC_RL.suspensionDistance = 0.05f;
		WC_RR.suspensionDistance = 0.05f;
		// Cam_1 and Cam_2 hang under the chassis, while Cam_3 hangs under the turret so it turns
		// with Part_Body. Each anchor copies its local pose from a Camera_Positions template.
		GameObject Cam_Holder = new GameObject ();
		Cam_Holder.transform.SetParent (transform);
		Cam_Holder.name ="Cam_Position_1";
		Cam_Holder.transform.localPosition = Camera.main.GetComponent<Camera_Positions> ().Excavator_1.localPosition;
		Cam_Holder.transform.localEulerAngles = Camera.main.GetComponent<Camera_Positions> ().Excavator_1.localEulerAngles;
		Cam_1 = Cam_Holder.transform;
		GameObject Cam_Holder1 = new GameObject ();
		Cam_Holder1.transform.SetParent (transform);
		Cam_Holder1.name ="Cam_Position_3";
		Cam_Holder1.transform.localPosition = Camera.main.GetComponent<Camera_Positions> ().Excavator_2.localPosition;
		Cam_Holder1.transform.localEulerAngles = Camera.main.GetComponent<Camera_Positions> ().Excavator_2.localEulerAngles;
		Cam_2 = Cam_Holder1.transform;
		GameObject Cam_Holder2 = new GameObject ();
		// This needs an Excavator_Simulator on the same object with Part_Body assigned.
		Cam_Holder2.transform.SetParent (GetComponent<Excavator_Simulator> ().Part_Body);
		Cam_Holder2.name ="Cam_Position_2";
		Cam_Holder2.transform.localPosition = Camera.main.GetComponent<Camera_Positions> ().Excavator_3.localPosition;
		Cam_Holder2.transform.localEulerAngles = Camera.main.GetComponent<Camera_Positions> ().Excavator_3.localEulerAngles;
		Cam_3 = Cam_Holder2.transform;
		Engine_Sound.volume = 1.0f;
		Start_Engine.volume = 1.0f;
		// Yaw stays locked while driving straight; Turn_Left and Turn_Right free it, and
		// Go_Streight locks it again.
		GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotationY;
		FM = Camera.main.GetComponent<Fuel_Manager> ();
		CF = Camera.main.GetComponent<Camera_Follower> ();
		HM = Camera.main.GetComponent<Health_Manager> ();
		Indicator_L.material.color = Col_Indicator_OFF;
		Indicator_R.material.color = Col_Indicator_OFF;
		Break_Light_L.material.color = Col_Red_OFF;
		Break_Light_R.material.color = Col_Red_OFF;
		// Unity calls OnEnable itself after Awake for an enabled component, so only a disabled one
		// is brought here into its parked sound, handbrake and input state.
		if (!enabled) {
			OnDisable ();
		}
		Collision_Detection = true;
		// Im_HandBrake is looked up after the OnDisable call above. The null check in
		// HandBrakes_ON lets that earlier call run while the image may still be unset.
		Im_HandBrake = Camera.main.GetComponent<Input_Control> ().Handbrakes.GetComponent<Image> ();
		Im_HandBrake.gameObject.SetActive (false);
		// The torque is scaled once per Awake: an Inspector value of 10 becomes 250 with the
		// upgrade and 220 without it.
		if (PlayerPrefs.GetInt ("Purchase_Upgrade_Vehicle", 0) == 1) {
			Engine_Torque *= 25;
		} else {
			Engine_Torque *= 22;
		}
	}
	public void Start_Now(){
		// After StartAfter seconds, Enable_Excavator sets enabled, and Unity then runs OnEnable.
		Invoke ("Enable_Excavator", StartAfter);
	}
	void Start () {
		// COG's local position is used directly as the Rigidbody's local centre of mass, so COG is
		// expected to sit directly under this object.
		GetComponent<Rigidbody>().centerOfMass = COG.localPosition;
	}
	void Enable_Excavator(){
		enabled = true;
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp (KeyCode.Space)) {
			Cycle_Camera ();
		}

		if (Engine_Sound.isPlaying) {
			// The pitch uses the Speed from the previous frame, because Speed is recomputed below.
			// At Speed 20 the pitch is 1.5; in reverse it falls below 1.
			Engine_Sound.pitch = 1.0f + Speed * 0.025f;
		}
		// Negative while the excavator moves backwards, which plays the reverse sound below.
		Vector3 Velocity = GetComponent<Rigidbody> ().velocity;
		// The velocity magnitude is doubled: moving backwards at 5 m/s gives a Speed of -10.
		Speed = Velocity.magnitude * 2 * Mathf.Sign (Vector3.Dot (Velocity, transform.forward));
		// The fuel manager receives the unsigned value, so reversing burns fuel as well.
		if (Speed >= 0) {
			FM.Current_Speed = Speed;
		} else {
			FM.Current_Speed = -Speed;
		}
		if (Input.GetKeyDown (KeyCode.UpArrow)) {
			Apply_Accelerate ();
		}			
		if (Input.GetKeyDown (KeyCode.DownArrow)) {
			Apply_Brake ();
		}
		// Releasing either pedal key clears both flags. Holding Up while releasing Down therefore
		// stops driving until Up is pressed again.
		if (Input.GetKeyUp (KeyCode.DownArrow)|| Input.GetKeyUp (KeyCode.UpArrow)) {
			No_Force ();
		}
		if (Input.GetKeyDown (KeyCode.RightArrow)) {
			Turn_Right ();
		}
		if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			Turn_Left ();
		}
		if (Input.GetKeyUp (KeyCode.RightArrow)|| Input.GetKeyUp (KeyCode.LeftArrow)) {
			Go_Streight ();
		}
		// Brake torque is cleared in every branch. isBrake drives all four wheels backwards at 80
		// percent: with a torque of 220, each wheel gets -176.
		if (isAccelerate) {
			WC_FL.brakeTorque = 0;
			WC_FR.brakeTorque = 0;
			WC_RL.brakeTorque = 0;
			WC_RR.brakeTorque = 0;
			WC_RL.motorTorque = Engine_Torque;
			WC_RR.motorTorque = Engine_Torque;
			WC_FL.motorTorque = Engine_Torque;
			WC_FR.motorTorque = Engine_Torque;
		} else if (isBrake) {
			WC_FL.brakeTorque = 0;
			WC_FR.brakeTorque = 0;
			WC_RL.brakeTorque = 0;
			WC_RR.brakeTorque = 0;
			WC_RL.motorTorque = -Engine_Torque*0.8f;
			WC_RR.motorTorque = -Engine_Torque*0.8f;
			WC_FL.motorTorque = -Engine_Torque*0.8f;
			WC_FR.motorTorque = -Engine_Torque*0.8f;
		} else {
			WC_FL.brakeTorque = 0;
			WC_FR.brakeTorque = 0;
			WC_RL.brakeTorque = 0;
			WC_RR.brakeTorque = 0;
			WC_RL.motorTorque = 0;
			WC_RR.motorTorque = 0;
			WC_FL.motorTorque = 0;
			WC_FR.motorTorque = 0; 
		}
		// The front wheels ease toward plus or minus Turn_Angle at Turn_Speed degrees per second,
		// and return to 0 when no turn is held. With Turn_Angle 30 and Turn_Speed 60, full lock
		// takes half a second.
		if (isLeft) {
			WC_FL.steerAngle = Mathf.MoveTowards (WC_FL.steerAngle, -Turn_Angle, Turn_Speed * Time.deltaTime);
			WC_FR.steerAngle = Mathf.MoveTowards (WC_FR.steerAngle, -Turn_Angle, Turn_Speed * Time.deltaTime);
		} else if (isRight) {
			WC_FL.steerAngle = Mathf.MoveTowards (WC_FL.steerAngle, Turn_Angle, Turn_Speed * Time.deltaTime);
			WC_FR.steerAngle = Mathf.MoveTowards (WC_FR.steerAngle, Turn_Angle, Turn_Speed * Time.deltaTime);
		} else {
			WC_FL.steerAngle = Mathf.MoveTowards (WC_FL.steerAngle, 0.0f, Turn_Speed * Time.deltaTime);
			WC_FR.steerAngle = Mathf.MoveTowards (WC_FR.steerAngle, 0.0f, Turn_Speed * Time.deltaTime);
		}

		// The -0.3 threshold keeps slight backward drift from starting the reverse sound.
		if (Speed < -0.3f) {
			if (!Reverse_Sound.isPlaying) {
				Reverse_Sound.Play ();
			}
		} else if (Reverse_Sound.isPlaying) {
			Reverse_Sound.Stop ();
		}
	}
	public void Apply_Accelerate(){
		isBrake = false;
		isAccelerate = true;
		Break_Light_L.material.color = Col_Red_OFF;
		Break_Light_R.material.color = Col_Red_OFF;
	}
	public void No_Force(){
		isAccelerate = false;
		isBrake = false;
		Break_Light_L.material.color = Col_Red_OFF;
		Break_Light_R.material.color = Col_Red_OFF;
	}
	public void Apply_Brake(){
		isBrake = true;
		isAccelerate = false;
		Break_Light_L.material.color = Col_Red_ON;
		Break_Light_R.material.color = Col_Red_ON;
	}
	public void Turn_Left(){
		GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
		isLeft = true;
		isRight = false;
		Indicator_Left_ON ();
	}
	public void Turn_Right(){
		GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
		isLeft = false;
		isRight = true;
		Indicator_Right_ON ();
	}
	public void Go_Streight(){
		GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotationY;
		isLeft = false;
		isRight = false;
		Indicator_Left_OFF ();
		Indicator_Right_OFF ();
	}
	/// <summary>
	/// The ON and OFF methods reschedule each other every 0.6 seconds while isLeft holds. Once
	/// isLeft clears, the next OFF call darkens the lamp and ends the chain.
	/// </summary>
	void Indicator_Left_ON(){
		Indicator_L.material.color = Col_Indicator_ON;
		Indicator_R.material.color = Col_Indicator_OFF;
		Invoke ("Indicator_Left_OFF", 0.6f);
	}
	void Indicator_Left_OFF(){
		if(isLeft){
			Invoke("Indicator_Left_ON",0.6f);
		}
		Indicator_L.material.color = Col_Indicator_OFF;
	}
	void Indicator_Right_ON(){
		Indicator_L.material.color = Col_Indicator_OFF;
		Indicator_R.material.color = Col_Indicator_ON;
		Invoke ("Indicator_Right_OFF", 0.6f);
	}
	void Indicator_Right_OFF(){
		if(isRight){
			Invoke("Indicator_Right_ON",0.6f);
		}
		Indicator_R.material.color = Col_Indicator_OFF;
	}
	void OnCollisionEnter(Collision C){
		// Hitting a Props or AI_Vehicle object lowers health once. Further hits are then ignored
		// until Enable_Collision runs 2 seconds later.
		if (C.gameObject.tag == "Props" || C.gameObject.tag == "AI_Vehicle") {
			if (Collision_Detection) {					
				HM.Decrease_Health ();
				Collision_Detection = false;
				Invoke ("Enable_Collision", 2.0f);
			}
		}
	}
	void Enable_Collision(){
		Collision_Detection = true;	
	}
	public void Change_HB(){
		// isKinematic serves as the handbrake state: a kinematic body ignores wheel torque and
		// stays where it is.
		if (GetComponent<Rigidbody> ().isKinematic) {
			HandBrakes_OFF ();
		} else {
			HandBrakes_ON ();	
		}
	}
	void HandBrakes_ON(){
		GetComponent<Rigidbody> ().isKinematic = true;
		if (Im_HandBrake) {
			Im_HandBrake.color = Col_HB_ON;
		}
	}
	void HandBrakes_OFF(){
		GetComponent<Rigidbody> ().isKinematic = false;
		if (Im_HandBrake) {
			Im_HandBrake.color = Col_HB_OFF;
		}
	}
	public void Cycle_Camera(){
		Current_Cam++;
		// Current_Cam cycles through 0, 1, 2 and 3, then wraps to 0. Views 0 to 2 place the anchor
		// for Camera_Follower, and view 3 hands the camera to Cam_LookAt.
		if (Current_Cam == 4) {
			Current_Cam = 0;
		}
		Camera.main.GetComponent<Camera_Positions> ().Camera_Angle = Current_Cam;
		if (Current_Cam == 0) {
			Camera.main.GetComponent<Cam_LookAt> ().enabled = false;
			Camera.main.GetComponent<Camera_Follower> ().enabled = true;
			Cam_Position.SetParent (transform);
			Cam_Position.localPosition = Cam_1.localPosition;
			Cam_Position.localEulerAngles = Cam_1.localEulerAngles;
		} else if (Current_Cam == 1) {
			Camera.main.GetComponent<Cam_LookAt> ().enabled = false;
			Camera.main.GetComponent<Camera_Follower> ().enabled = true;
			Cam_Position.SetParent (transform);
			Cam_Position.localPosition = Cam_2.localPosition;
			Cam_Position.localEulerAngles = Cam_2.localEulerAngles;
		} else if (Current_Cam == 2) {
			// The anchor is reparented to the turret before the world position is copied, so this
			// view rotates with Part_Body.
			Cam_Position.SetParent (GetComponent<Excavator_Simulator>().Part_Body);
			Camera.main.GetComponent<Cam_LookAt> ().enabled = false;
			Camera.main.GetComponent<Camera_Follower> ().enabled = true;
			Cam_Position.position = Cam_3.position;
			Cam_Position.localEulerAngles = Cam_3.localEulerAngles;
		} else if (Current_Cam == 3) {
			Cam_Position.SetParent (transform);
			Camera.main.GetComponent<Cam_LookAt> ().enabled = true;
			Camera.main.GetComponent<Camera_Follower> ().enabled = false;
			Camera.main.GetComponent<Cam_LookAt>().Target = transform;
			Set_Random_Pos ();
		}
	}
	void Set_Random_Pos(){
		if (Current_Cam == 3) {
			Camera.main.GetComponent<Camera_Positions> ().Pos_Storage.transform.position = transform.position;
			// Pos_Storage is moved onto the vehicle first, so its Pos entries surround it. The
			// integer Random.Range excludes 8, so one of Pos[0] to Pos[7] is chosen.
			Camera.main.transform.position = Camera.main.GetComponent<Camera_Positions> ().Pos_Storage.GetComponent<Positions_Array> ().Pos [Random.Range (0, 8)].position;
			// The timer re-arms every 5 to 9 whole seconds. It stops at the first tick after
			// Current_Cam leaves 3.
			Invoke ("Set_Random_Pos", Random.Range (5, 10));
		}
	}
}
