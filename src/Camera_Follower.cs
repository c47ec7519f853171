/*
 * Smoothly trails Target each frame, easing position and yaw toward it, and pitch at 30% of the
 * rotation rate; nothing moves while Target is unset.
 */
using UnityEngine;

public class Camera_Follower : MonoBehaviour
{
    public Transform Target;
    public float Speed_Movement;
    public float Speed_Rotation;

    public bool isTrailer;

    void Update()
    {
        if (Target)
        {
            transform.position = Vector3.Lerp(transform.position, Target.position, Speed_Movement * Time.deltaTime);

            Vector3 Dir = transform.eulerAngles;
            Dir.y = Mathf.LerpAngle(Dir.y, Target.eulerAngles.y, Speed_Rotation * Time.deltaTime);

            if (isTrailer)
            {
                // The trailer view pitches toward 90 degrees instead of matching the target's
                // pitch.
                Dir.x = Mathf.LerpAngle(Dir.x, 90, Speed_Rotation * 0.3f * Time.deltaTime);
            }
            else
            {
                Dir.x = Mathf.LerpAngle(Dir.x, Target.eulerAngles.x, Speed_Rotation * 0.3f * Time.deltaTime);
            }

            transform.eulerAngles = Dir;
        }
    }
}
