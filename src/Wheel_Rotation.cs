/*
 * Spins the wheel mesh about X to match the collider; rpm times 6 gives degrees per second.
 */
using UnityEngine;

public class Wheel_Rotation : MonoBehaviour
{
    public WheelCollider Relevent_WC;
    public float Multiplier = -1;

    void Update()
    {
        transform.Rotate(Relevent_WC.rpm * 6.0f * Multiplier * Time.deltaTime, 0, 0);
    }
}
