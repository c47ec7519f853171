/*
 * Turns this object to face Target every frame.
 */
using UnityEngine;

public class Cam_LookAt : MonoBehaviour
{

    public Transform Target;

    void Update()
    {
        transform.LookAt(Target);
    }
}
