/*
 * Spins this wheel about local X each frame in step with the spline animator's speed, scaled by
 * Multiplier.
 */
using UnityEngine;

public class AI_Wheel_Rotate : MonoBehaviour
{
    public SplineAnimator SA;
    public float Multiplier = 1;

    void Update()
    {
        transform.Rotate(SA.speed * 40000 * Time.deltaTime * Multiplier, 0, 0);
    }

}
