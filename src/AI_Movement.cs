/*
 * Drives a traffic car along a spline through its SplineAnimator, turning the inspector Max_Speed
 * into animator speed by multiplying it by 0.001. Each frame, Update casts up to two forward rays.
 * A hit on a player or AI vehicle sounds the horn once, eases speed toward zero at brake_speed per
 * second and lights the brake lamps. With no hit, speed eases back toward cruising, and the
 * steering angle read from Wheel_FL is eased and written to both Wheel_FL and Wheel_RL. The
 * indicators blink through pairs of Invoke calls that reschedule each other while the side's flag
 * stays set.
 */
using UnityEngine;

public class AI_Movement : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake; its speed is the value that all the braking and cruising code eases.
    /// </summary>
    SplineAnimator SA;
    public float Max_Speed;
    public Transform Ray_Pos_1;
    public Transform Ray_Pos_2;
    public float Ray_Length;
    RaycastHit RH;
    public float brake_speed;
    public Renderer Indicator_FL;
    public Renderer Indicator_FR;
    public Renderer Indicator_RL;
    public Renderer Indicator_RR;
    public Renderer Breaklight_L;
    public Renderer Breaklight_R;

    public Color Col_Indicator_ON;
    public Color Col_Indicator_OFF;

    public Color Col_Red_ON;
    public Color Col_Red_OFF;

    /// <summary>
    /// These flags keep the blink loops alive: each OFF step reschedules ON only while its side's
    /// flag is true.
    /// </summary>
    public bool Is_Left_Side;
    public bool Is_Right_Side;

    public float Blink_Delay;

    /// <summary>
    /// Latches on the first vehicle hit so the horn starts once per alert; Disable_Horn clears it.
    /// </summary>
    public bool New_Alert;
    public AudioSource Horn_Sound;

    public Transform Wheel_FL;
    public Transform Wheel_RL;

    void Awake()
    {
        SA = GetComponent<SplineAnimator>();
        // Example: a Max_Speed of 50 gives an animator speed of 0.05.
        SA.speed = Max_Speed * 0.001f;

        // The OFF steps also start a blink loop if a side flag was already ticked in the
        // inspector.
        Indicator_Left_OFF();
        Indicator_Right_OFF();

        Breaklight_L.material.color = Col_Red_OFF;
        Breaklight_R.material.color = Col_Red_OFF;
    }

    void Indicator_Left_ON()
    {
        Indicator_FL.material.color = Col_Indicator_ON;
        Indicator_RL.material.color = Col_Indicator_ON;
        Invoke("Indicator_Left_OFF", Blink_Delay);
    }

    void Indicator_Left_OFF()
    {
        Indicator_FL.material.color = Col_Indicator_OFF;
        Indicator_RL.material.color = Col_Indicator_OFF;

        if (Is_Left_Side)
        {
            Invoke("Indicator_Left_ON", Blink_Delay);
        }
    }

    void Indicator_Right_ON()
    {
        Indicator_FR.material.color = Col_Indicator_ON;
        Indicator_RR.material.color = Col_Indicator_ON;
        Invoke("Indicator_Right_OFF", Blink_Delay);
    }

    void Indicator_Right_OFF()
    {
        Indicator_FR.material.color = Col_Indicator_OFF;
        Indicator_RR.material.color = Col_Indicator_OFF;

        if (Is_Right_Side)
        {
            Invoke("Indicator_Right_ON", Blink_Delay);
        }
    }

    public void Stat_Blink_Left()
    {
        Is_Left_Side = true;
        Indicator_Left_ON();
    }

    public void Stop_Blink_Left()
    {
        // The lamps go dark at the next OFF step, which then no longer schedules ON.
        Is_Left_Side = false;
    }

    public void Start_Blink_Right()
    {
        Is_Right_Side = true;
        Indicator_Right_ON();
    }

    public void Stop_Blink_Right()
    {
        Is_Right_Side = false;
    }

    void Update()
    {
        // Ray_Pos_2 is tried only when this ray hits nothing. If this ray hits any other collider,
        // speed and lamps stay unchanged for this frame.
        if (Physics.Raycast(Ray_Pos_1.position, Ray_Pos_1.forward, out RH, Ray_Length))
        {
            if (RH.collider.tag == "Player_Vehicle" || RH.collider.tag == "AI_Vehicle")
            {
                if (!New_Alert)
                {
                    New_Alert = true;
                    if (!Horn_Sound.isPlaying)
                    {
                        Horn_Sound.Play();
                    }
                }

                // MoveTowards never passes zero. With a brake_speed of 0.05, a speed of 0.05 stops
                // in one second.
                SA.speed = Mathf.MoveTowards(SA.speed, 0, brake_speed * Time.deltaTime);
                Breaklight_L.material.color = Col_Red_ON;
                Breaklight_R.material.color = Col_Red_ON;
            }
        }
        else
        if (Physics.Raycast(Ray_Pos_2.position, Ray_Pos_2.forward, out RH, Ray_Length))
        {
            if (RH.collider.tag == "Player_Vehicle" || RH.collider.tag == "AI_Vehicle")
            {
                if (!New_Alert)
                {
                    New_Alert = true;
                    if (!Horn_Sound.isPlaying)
                    {
                        Horn_Sound.Play();
                    }
                }

                SA.speed = Mathf.MoveTowards(SA.speed, 0, brake_speed * Time.deltaTime);
                Breaklight_L.material.color = Col_Red_ON;
                Breaklight_R.material.color = Col_Red_ON;
            }
        }
        else
        {
            // Invoke is issued on each clear frame while the flag is set, so the first call clears
            // the flag 1.8 s after the road cleared. Until then, a new hit does not replay the
            // horn.
            if (New_Alert)
            {
                Invoke("Disable_Horn", 1.8f);
                Horn_Sound.Stop();
            }

            Vector3 Dir = Wheel_FL.localEulerAngles;

            // While the right indicator is on, the car cruises at 60% speed (0.03 for a Max_Speed
            // of 50) and the wheels turn toward 40 degrees at 4 degrees per second. Otherwise the
            // wheels straighten at 13 degrees per second. Recovery runs at a fifth of brake_speed.
            if (Is_Right_Side)
            {
                Dir.y = Mathf.MoveTowards(Dir.y, 40, 4 * Time.deltaTime);
                SA.speed = Mathf.MoveTowards(SA.speed, Max_Speed * 0.0006f, brake_speed * 0.2f * Time.deltaTime);
            }
            else
            {
                Dir.y = Mathf.MoveTowards(Dir.y, 0, 13 * Time.deltaTime);
                SA.speed = Mathf.MoveTowards(SA.speed, Max_Speed * 0.001f, brake_speed * 0.2f * Time.deltaTime);
            }
            
            Wheel_FL.localEulerAngles = Dir;
            Wheel_RL.localEulerAngles = Dir;

            Breaklight_L.material.color = Col_Red_OFF;
		    Breaklight_R.material.color = Col_Red_OFF;
        }
    }

    void Disable_Horn()
    {
        New_Alert = false;
    }

}
