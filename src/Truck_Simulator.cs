/*
 * Drives a wheeled vehicle from the arrow keys or from public input methods, turning flags into
 * wheel torque and steering every frame. Awake tunes the wheel colliders, caches components from
 * the main camera and builds three camera anchors chosen by the object's name. OnEnable hands the
 * camera, input and fuel handling to this vehicle and disables whichever vehicle the follow camera
 * last tracked. The accelerate, brake and turn methods only set flags and light colours, and
 * Update turns those flags into wheel forces. Start_Now enables the vehicle after a delay, and
 * OnDisable makes it kinematic and releases input.
 */
using UnityEngine;

public class Truck_Simulator : MonoBehaviour
{

    public WheelCollider WC_FL, WC_FR, WC_RL, WC_RR;
    public bool isAccelerate = false;
    public bool isBrake = false;
    public bool isLeft = false;
    public bool isRight = false;
    /// <summary>
    /// Steering target in degrees; left steers toward its negative.
    /// </summary>
    public float Turn_Angle;
    /// <summary>
    /// Degrees per second that the steer angle moves toward its target.
    /// </summary>
    public float Turn_Speed;
    /// <summary>
    /// Awake scales this by 20, or by 24 after the upgrade purchase, so the inspector value is only
    /// a base.
    /// </summary>
    public float Engine_Torque;
    public float Brake_Force;
    public Transform COG;
    public float Speed;
    public AudioSource Reverse_Sound, Engine_Sound, Start_Engine;
    public Renderer Indicator_L, Indicator_R, Break_Light_L, Break_Light_R;
    private Camera_Follower CF;
    public float StartAfter;
    public Color Col_Red_ON;
    public Color Col_Red_OFF;
    public Color Col_Indicator_ON;
    public Color Col_Indicator_OFF;
    /// <summary>
    /// The transform the follow camera tracks; its local pose is copied from Cam_1, Cam_2 or Cam_3
    /// as the camera mode changes.
    /// </summary>
    public Transform Cam_Position;
    private Fuel_Manager FM;
    /// <summary>
    /// Cleared for two seconds after a damaging hit, so one crash costs health only once.
    /// </summary>
    public bool Collision_Detection;
    private Health_Manager HM;
    /// <summary>
    /// Camera mode 0 to 3; OnEnable starts it at -1 so the first cycle lands on 0.
    /// </summary>
    public int Current_Cam;
    public Transform Cam_1, Cam_2, Cam_3;


    private void OnEnable()
    {
        // The MF invert flag on Game_Manager is cleared only for vehicles whose name contains
        // Dumpster and is set for every other vehicle.
        if (name.Contains("Dumpster"))
        {
            Camera.main.GetComponent<Game_Manager>().MF.invert = false;
        }
        else
        {
            Camera.main.GetComponent<Game_Manager>().MF.invert = true;
        }
        //Add Destination to Navigation Arrow
        Camera.main.GetComponent<Navigation_Arrow>().Destination_Target = this.transform;
        //Set Camera Position
        Cam_Position.localPosition = Cam_1.localPosition;
        Cam_Position.localEulerAngles = Cam_1.localEulerAngles;
        // Cycle_Camera increments before choosing, so -1 becomes mode 0, which enables the follow
        // camera on the first anchor.
        Current_Cam = -1;
        Cycle_Camera();

        Camera.main.GetComponent<Camera_Positions>().Camera_Angle = Current_Cam;

        FM.enabled = true;
        Start_Engine.Play();
        // The engine loop starts 1.4 seconds after the start-up sound; OnDisable cancels this call
        // if the vehicle is switched off sooner.
        Invoke("Start_Engine_Sound", 1.4f);
        // The vehicle only takes part in physics while enabled; OnDisable sets it back to
        // kinematic.
        GetComponent<Rigidbody>().isKinematic = false;
        // CF.Target still points at the previous vehicle's camera anchor here. The vehicle above it
        // (an excavator's anchor may hang under its turret) gets disabled. This must run before
        // CF.Target is reassigned below.
        if (CF.Target && CF.Target.parent.GetComponent<Truck_Simulator>())
        {
            CF.Target.parent.GetComponent<Truck_Simulator>().enabled = false;
        }
        else if (CF.Target && CF.Target.GetComponentInParent<Excavator_Movement>())
        {
            CF.Target.GetComponentInParent<Excavator_Movement>().enabled = false;
        }
        GetComponent<OnEnable_Enable>().enabled = true;

        // Input_Control is given this vehicle so that its on-screen controls can call the public
        // drive methods.
        Camera.main.GetComponent<Input_Control>().OnEnable_Truck(this);
        CF.Target = Cam_Position;
    }
    private void Start_Engine_Sound()
    {
        Engine_Sound.Play();
    }
    private void OnDisable()
    {
        // Without this, a vehicle disabled within 1.4 seconds of enabling would still start its
        // engine loop.
        CancelInvoke("Start_Engine_Sound");
        Current_Cam = 0;
        GetComponent<OnEnable_Enable>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        // Both are checked because Unity can disable the component while objects are being
        // destroyed, when these may already be gone.
        if (Engine_Sound)
        {
            Engine_Sound.Stop();
        }
        if (Camera.main)
        {
            Camera.main.GetComponent<Input_Control>().OnDisable_Truck();
        }
    }
    void Awake()
    {
        // Runs once per instance, so a mass of 7000 becomes 2000.
        GetComponent<Rigidbody>().mass /= 3.5f;
        // WheelFrictionCurve is a struct, so the copies are edited and then assigned back; the
        // front-left curves serve as the template for all four wheels.
        WheelFrictionCurve FL_Forward = WC_FL.forwardFriction;
        WheelFrictionCurve FL_Sideway = WC_FL.sidewaysFriction;
        FL_Forward.extremumSlip = 0.1f;
        FL_Forward.stiffness = 5.0f;
        FL_Sideway.extremumSlip = 0.1f;
        FL_Sideway.stiffness = 5.0f;
        WC_FL.mass = 20;
        WC_FL.forwardFriction = FL_Forward;
        WC_FL.sidewaysFriction = FL_Sideway;
        WC_FR.mass = 20;
        WC_FR.forwardFriction = FL_Forward;
        WC_FR.sidewaysFriction = FL_Sideway;
        WC_RL.mass = 20;
        WC_RL.forwardFriction = FL_Forward;
        WC_RL.sidewaysFriction = FL_Sideway;
        WC_RR.mass = 20;
        WC_RR.forwardFriction = FL_Forward;
        WC_RR.sidewaysFriction = FL_Sideway;

        // JointSpring is also a struct; only the damper changes, and the spring and target
        // position of the front-left wheel are reused for every wheel.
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
        // Cached here because OnEnable, which Unity calls right after Awake, uses CF and FM.
        CF = Camera.main.GetComponent<Camera_Follower>();
        FM = Camera.main.GetComponent<Fuel_Manager>();
        HM = Camera.main.GetComponent<Health_Manager>();

        //CAMERA POSITION
        if (name.Contains("Dumpster"))
        {
            GameObject Cam_Pos = new GameObject();
            Cam_Pos.transform.SetParent(transform);
            Cam_Pos.name = "Cam_Position_1";
            Cam_Pos.transform.localPosition = Camera.main.GetComponent<Camera_Positions>().Dumpster_1.localPosition;
            Cam_Pos.transform.localEulerAngles = Camera.main.GetComponent<Camera_Positions>().Dumpster_1.localEulerAngles;
            Cam_1 = Cam_Pos.transform;

            GameObject Cam_Pos_2 = new GameObject();
            Cam_Pos_2.transform.SetParent(transform);
            Cam_Pos_2.name = "Cam_Position_3";
            Cam_Pos_2.transform.localPosition = Camera.main.GetComponent<Camera_Positions>().Dumpster_2.localPosition;
            Cam_Pos_2.transform.localEulerAngles = Camera.main.GetComponent<Camera_Positions>().Dumpster_2.localEulerAngles;
            Cam_2 = Cam_Pos_2.transform;

            GameObject Cam_Pos_3 = new GameObject();
            Cam_Pos_3.transform.SetParent(transform);
            Cam_Pos_3.name = "Cam_Position_2";
            Cam_Pos_3.transform.localPosition = Camera.main.GetComponent<Camera_Positions>().Dumpster_3.localPosition;
            Cam_Pos_3.transform.localEulerAngles = Camera.main.GetComponent<Camera_Positions>().Dumpster_3.localEulerAngles;
            Cam_3 = Cam_Pos_3.transform;

        }
        else if (name.Contains("Doser"))
        {
            GameObject Cam_Pos = new GameObject();
            Cam_Pos.transform.SetParent(transform);
            Cam_Pos.name = "Cam_Position_1";
            Cam_Pos.transform.localPosition = Camera.main.GetComponent<Camera_Positions>().Doser_1.localPosition;
            Cam_Pos.transform.localEulerAngles = Camera.main.GetComponent<Camera_Positions>().Doser_1.localEulerAngles;
            Cam_1 = Cam_Pos.transform;

            GameObject Cam_Pos_2 = new GameObject();
            Cam_Pos_2.transform.SetParent(transform);
            Cam_Pos_2.name = "Cam_Position_3";
            Cam_Pos_2.transform.localPosition = Camera.main.GetComponent<Camera_Positions>().Doser_2.localPosition;
            Cam_Pos_2.transform.localEulerAngles = Camera.main.GetComponent<Camera_Positions>().Doser_2.localEulerAngles;
            Cam_2 = Cam_Pos_2.transform;

            GameObject Cam_Pos_3 = new GameObject();
            Cam_Pos_3.transform.SetParent(transform);
            Cam_Pos_3.name = "Cam_Position_2";
            Cam_Pos_3.transform.localPosition = Camera.main.GetComponent<Camera_Positions>().Doser_3.localPosition;
            Cam_Pos_3.transform.localEulerAngles = Camera.main.GetComponent<Camera_Positions>().Doser_3.localEulerAngles;
            Cam_3 = Cam_Pos_3.transform;
        }
        else if (name.Contains("Forklift"))
        {
            GameObject Cam_Pos = new GameObject();
            Cam_Pos.transform.SetParent(transform);
            Cam_Pos.name = "Cam_Position_1";
            Cam_Pos.transform.localPosition = Camera.main.GetComponent<Camera_Positions>().Forklift_1.localPosition;
            Cam_Pos.transform.localEulerAngles = Camera.main.GetComponent<Camera_Positions>().Forklift_1.localEulerAngles;
            Cam_1 = Cam_Pos.transform;

            GameObject Cam_Pos_2 = new GameObject();
            Cam_Pos_2.transform.SetParent(transform);
            Cam_Pos_2.name = "Cam_Position_3";
            Cam_Pos_2.transform.localPosition = Camera.main.GetComponent<Camera_Positions>().Forklift_2.localPosition;
            Cam_Pos_2.transform.localEulerAngles = Camera.main.GetComponent<Camera_Positions>().Forklift_2.localEulerAngles;
            Cam_2 = Cam_Pos_2.transform;

            GameObject Cam_Pos_3 = new GameObject();
            Cam_Pos_3.transform.SetParent(transform);
            Cam_Pos_3.name = "Cam_Position_2";
            Cam_Pos_3.transform.localPosition = Camera.main.GetComponent<Camera_Positions>().Forklift_3.localPosition;
            Cam_Pos_3.transform.localEulerAngles = Camera.main.GetComponent<Camera_Positions>().Forklift_3.localEulerAngles;
            Cam_3 = Cam_Pos_3.transform;
        }

        // All lights start off; the drive and turn methods change them later.
        Indicator_L.material.color = Col_Indicator_OFF;
        Indicator_R.material.color = Col_Indicator_OFF;
        Break_Light_L.material.color = Col_Red_OFF;
        Break_Light_R.material.color = Col_Red_OFF;
        Collision_Detection = true;

        // An upgrade flag of 1 multiplies the torque by 24, and any other value by 20; for
        // example, a base of 50 becomes 1200 or 1000.
        if (PlayerPrefs.GetInt("Purchase_Upgrade_Vehicle", 0) == 1)
        {
            Engine_Torque *= 24;
        }
        else
        {
            Engine_Torque *= 20;

        }

        // Unity calls OnEnable itself after Awake for an enabled vehicle. A disabled one becomes
        // kinematic with its engine sound stopped here.
        if (!this.enabled)
            OnDisable();
    }
    /// <summary>
    /// The delayed Ignition enables the component, which makes Unity call OnEnable and take over
    /// the camera and input.
    /// </summary>
    public void Start_Now()
    {
        Invoke("Ignition", StartAfter);

    }
    void Start()
    {
        // Set in Start, after Awake has reduced the mass, so the custom centre of mass applies
        // from the first physics step.
        GetComponent<Rigidbody>().centerOfMass = COG.localPosition;
    }

    private void Ignition()
    {
        this.enabled = true;
    }
    void Update()
    {
        //Change Camera
        if (Input.GetKeyUp(KeyCode.Space))
        {
            Cycle_Camera();
        }

        //Engine Sound
        if (Engine_Sound.isPlaying)
        {
            // This uses the Speed from the previous frame. A Speed of 20 gives pitch 1.5, and
            // reversing at -20 gives 0.5.
            Engine_Sound.pitch = 1 + (Speed * 0.025f);
        }


        // Twice the velocity magnitude in metres per second, so 10 m/s reads as 20; negative while
        // moving backwards, which plays the reverse sound below.
        Vector3 Velocity = GetComponent<Rigidbody>().velocity;
        Speed = Velocity.magnitude * 2 * Mathf.Sign(Vector3.Dot(Velocity, transform.forward));
        // The fuel manager always receives the unsigned speed.
        if (Speed >= 0)
        {
            FM.Current_Speed = Speed;
        }
        else
        {
            FM.Current_Speed = -Speed;
        }

        //Keyboard Controls
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            Apply_Accelerate();
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            Apply_Brake();
        }
        if (Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.UpArrow))
        {
            No_Force();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            Turn_Right();
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            Turn_Left();
        }

        if (Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.LeftArrow))
        {
            Go_Streight();
        }

        // All four wheels are driven. The brake flag applies reverse motor torque at half strength
        // instead of brake torque, and brakeTorque is zeroed in every branch.
        if (isAccelerate)
        {
            WC_FL.brakeTorque = 0;
            WC_FR.brakeTorque = 0;
            WC_RL.brakeTorque = 0;
            WC_RR.brakeTorque = 0;

            WC_RL.motorTorque = Engine_Torque;
            WC_RR.motorTorque = Engine_Torque;
            WC_FL.motorTorque = Engine_Torque;
            WC_FR.motorTorque = Engine_Torque;
        }
        else
        {
            if (isBrake)
            {
                WC_FL.brakeTorque = 0;
                WC_FR.brakeTorque = 0;
                WC_RL.brakeTorque = 0;
                WC_RR.brakeTorque = 0;
                WC_RL.motorTorque = -Engine_Torque * 0.5f;
                WC_RR.motorTorque = -Engine_Torque * 0.5f;
                WC_FL.motorTorque = -Engine_Torque * 0.5f;
                WC_FR.motorTorque = -Engine_Torque * 0.5f;
            }
            else
            {
                WC_FL.brakeTorque = 0;
                WC_FR.brakeTorque = 0;
                WC_RL.brakeTorque = 0;
                WC_RR.brakeTorque = 0;
                WC_RL.motorTorque = 0;
                WC_RR.motorTorque = 0;
                WC_FL.motorTorque = 0;
                WC_FR.motorTorque = 0;
            }
        }

        // Left wins if both flags are set. With a Turn_Speed of 60 and a frame of 0.02 s, the
        // angle moves 1.2 degrees per frame, and it eases back to 0 when neither flag is set.
        if (isLeft)
        {
            WC_FL.steerAngle = Mathf.MoveTowards(WC_FL.steerAngle, -Turn_Angle, Turn_Speed * Time.deltaTime);
            WC_FR.steerAngle = Mathf.MoveTowards(WC_FR.steerAngle, -Turn_Angle, Turn_Speed * Time.deltaTime);
        }
        else
        {
            if (isRight)
            {
                WC_FL.steerAngle = Mathf.MoveTowards(WC_FL.steerAngle, Turn_Angle, Turn_Speed * Time.deltaTime);
                WC_FR.steerAngle = Mathf.MoveTowards(WC_FR.steerAngle, Turn_Angle, Turn_Speed * Time.deltaTime);
            }
            else
            {
                WC_FL.steerAngle = Mathf.MoveTowards(WC_FL.steerAngle, 0, Turn_Speed * Time.deltaTime);
                WC_FR.steerAngle = Mathf.MoveTowards(WC_FR.steerAngle, 0, Turn_Speed * Time.deltaTime);
            }
        }


        //Reverse Sound
        if (Speed < -1)
        {
            if (Reverse_Sound.isPlaying == false)
            {
                Reverse_Sound.Play();
            }
        }
        else
        {
            if (Reverse_Sound.isPlaying)
            {
                Reverse_Sound.Stop();
            }
        }
    }
    /// <summary>
    /// Accelerate and brake exclude each other, and the brake lights are lit only while braking.
    /// </summary>
    public void Apply_Accelerate()
    {
        isBrake = false;
        isAccelerate = true;
        Break_Light_L.material.color = Col_Red_OFF;
        Break_Light_R.material.color = Col_Red_OFF;
    }
    public void No_Force()
    {
        isAccelerate = false;
        isBrake = false;
        Break_Light_L.material.color = Col_Red_OFF;
        Break_Light_R.material.color = Col_Red_OFF;
    }
    public void Apply_Brake()
    {
        isBrake = true;
        isAccelerate = false;
        Break_Light_L.material.color = Col_Red_ON;
        Break_Light_R.material.color = Col_Red_ON;
    }
    /// <summary>
    /// The turn methods set exclusive steering flags and start that side's indicator blinking.
    /// </summary>
    public void Turn_Left()
    {
        isLeft = true;
        isRight = false;
        Indicator_Left_ON();
    }
    public void Turn_Right()
    {
        isLeft = false;
        isRight = true;
        Indicator_Right_ON();
    }
    public void Go_Streight()
    {
        isLeft = false;
        isRight = false;
        Indicator_Left_OFF();
        Indicator_Right_OFF();

    }

    /// <summary>
    /// The ON and OFF steps schedule each other every 0.6 s, so the light blinks with a 1.2 s
    /// period while the flag stays set.
    /// </summary>
    private void Indicator_Left_ON()
    {
        Indicator_L.material.color = Col_Indicator_ON;
        Indicator_R.material.color = Col_Indicator_OFF;
        Invoke("Indicator_Left_OFF", 0.6f);
    }
    /// <summary>
    /// Once Go_Streight clears the flag, no further ON is scheduled and the light stays off.
    /// </summary>
    private void Indicator_Left_OFF()
    {
        if (isLeft)
        {

            Invoke("Indicator_Left_ON", 0.6f);
        }
        Indicator_L.material.color = Col_Indicator_OFF;
    }
    private void Indicator_Right_ON()
    {
        Indicator_L.material.color = Col_Indicator_OFF;
        Indicator_R.material.color = Col_Indicator_ON;
        Invoke("Indicator_Right_OFF", 0.6f);
    }
    private void Indicator_Right_OFF()
    {
        if (isRight)
        {

            Invoke("Indicator_Right_ON", 0.6f);
        }
        Indicator_R.material.color = Col_Indicator_OFF;
    }

    /// <summary>
    /// Only objects tagged Props or AI_Vehicle cost health, at most once every two seconds.
    /// </summary>
    void OnCollisionEnter(Collision C)
    {
        if ((C.gameObject.tag == "Props" || C.gameObject.tag == "AI_Vehicle"))
        {
            if (Collision_Detection)
            {
                HM.Decrease_Health();
                Collision_Detection = false;
                Invoke("Enable_Collision", 2);

            }
        }
    }
    private void Enable_Collision()
    {
        Collision_Detection = true;
    }

    /// <summary>
    /// The modes run in the order 0, 1, 2, 3 and then wrap to 0. Modes 0 to 2 use the follow camera
    /// on an anchor, and mode 3 switches to the look-at camera with random viewpoints.
    /// </summary>
    public void Cycle_Camera()
    {
        Current_Cam++;
        if (Current_Cam == 4)
        {
            Current_Cam = 0;
        }

        Camera.main.GetComponent<Camera_Positions>().Camera_Angle = Current_Cam;

        if (Current_Cam == 0)
        {
            Camera.main.GetComponent<Cam_LookAt>().enabled = false;
            Camera.main.GetComponent<Camera_Follower>().enabled = true;
            Cam_Position.localPosition = Cam_1.localPosition;
            Cam_Position.localEulerAngles = Cam_1.localEulerAngles;
        }
        else if (Current_Cam == 1)
        {
            Camera.main.GetComponent<Cam_LookAt>().enabled = false;
            Camera.main.GetComponent<Camera_Follower>().enabled = true;
            Cam_Position.localPosition = Cam_2.localPosition;
            Cam_Position.localEulerAngles = Cam_2.localEulerAngles;
        }
        else if (Current_Cam == 2)
        {
            Camera.main.GetComponent<Cam_LookAt>().enabled = false;
            Camera.main.GetComponent<Camera_Follower>().enabled = true;
            Cam_Position.localPosition = Cam_3.localPosition;
            Cam_Position.localEulerAngles = Cam_3.localEulerAngles;
        }
        else if (Current_Cam == 3)
        {
            Camera.main.GetComponent<Cam_LookAt>().enabled = true;
            Camera.main.GetComponent<Camera_Follower>().enabled = false;
            Camera.main.GetComponent<Cam_LookAt>().Target = this.transform;
            Set_Random_Pos();
        }
    }

    /// <summary>
    /// Moves the position storage to the vehicle and places the camera at one of its eight points
    /// (indices 0 to 7). It reschedules itself every 5 to 9 whole seconds and stops once the mode
    /// is no longer 3.
    /// </summary>
    private void Set_Random_Pos()
    {
        if (Current_Cam == 3)
        {
            Camera.main.GetComponent<Camera_Positions>().Pos_Storage.transform.position = this.transform.position;
            Camera.main.transform.position = Camera.main.GetComponent<Camera_Positions>().Pos_Storage.GetComponent<Positions_Array>().Pos[Random.Range(0, 8)].position;
            Invoke("Set_Random_Pos", Random.Range(5, 10));
        }
    }


}
