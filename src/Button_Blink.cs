/*
 * Pulses this object's scale by easing it toward a target that toggles between one and Max_Scale
 * every Interval seconds.
 */
using UnityEngine;

public class Button_Blink : MonoBehaviour
{
    public float Max_Scale;
    public float Interval;
    public float Speed;

    Vector3 Target_Scale;

    void Start()
    {
        Invoke("Change_Target", Interval);
        Target_Scale = Vector3.one * Max_Scale;

    }

    void Change_Target()
    {
        // Start sets Max_Scale as the first target, so the first toggle shrinks the object back to
        // one.
        if (Target_Scale == Vector3.one)
        {
            Target_Scale = Vector3.one * Max_Scale;
        }
        else
        {
            Target_Scale = Vector3.one;
        }

        Invoke("Change_Target", Interval);
    }

    void Update()
    {
        transform.localScale = Vector3.Lerp(transform.localScale, Target_Scale, Speed * Time.deltaTime);
    }
}
