/*
 * A trigger zone that turns the right indicator of an entering AI vehicle on or off, depending on
 * IS. The vehicle needs an AI_Movement component, and its left indicator is not touched here.
 */
using UnityEngine;

public class Change_AI_Indicators : MonoBehaviour
{

    public enum Indicator_Status { ON, OFF }
    public Indicator_Status IS;

    public void OnTriggerEnter(Collider C)
    {
        if (C.gameObject.tag == "AI_Vehicle")
        {
            if (IS == Indicator_Status.ON)
            {
                C.gameObject.GetComponent<AI_Movement>().Start_Blink_Right();
            }
            else
            {
                C.gameObject.GetComponent<AI_Movement>().Stop_Blink_Right();
            }
        }
    }
    
}
