/*
 * Pulses a UI Image between Min_Col and Max_Col once Start_Blink is called, and shows Col_Blank
 * while idle or stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class Blink_Script : MonoBehaviour
{

    public Color Max_Col;
    public Color Min_Col;
    public Color Col_Blank;
    public bool Start_On_Start;
    Image Im;
    public float Speed;
    bool Activate;
    public int Dir;

    void Start()
    {
        // Update stays off until Start_Blink enables it, which Start itself does when
        // Start_On_Start is set.
        this.enabled = false;

        Im = GetComponent<Image>();
        Im.color = Col_Blank;

        if (Start_On_Start)
        {
            Start_Blink();
        }
    }

    void Update()
    {
        if (Activate)
        {
            if (Dir == 0)
            {
                Im.color = Color.Lerp(Im.color, Max_Col, Speed * Time.deltaTime);
                // Lerp only approaches its target, so the direction flips when alpha comes within
                // 0.05 of it.
                if (Im.color.a >= Max_Col.a - 0.05f)
                {
                    Dir = 1;
                }
            }
            else
            {
                Im.color = Color.Lerp(Im.color, Min_Col, Speed * Time.deltaTime);
                if (Im.color.a <= Min_Col.a + 0.05f)
                {
                    Dir = 0;
                }
            }
        }
    }

    public void Start_Blink()
    {
        Dir = 0;
        this.enabled = true;
        // Starting from Min_Col with Dir set to 0 makes every blink begin by brightening.
        Im.color = Min_Col;
        Activate = true;
    }

    public void Stop_Blink()
    {
        this.enabled = false;
        Activate = false;
        Im.color = Col_Blank;
    }

}
