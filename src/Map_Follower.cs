/*
 * Each frame, places this camera Height above the Navigation_Arrow's current destination, looking
 * straight down. The camera takes the target's yaw, turned 180 degrees when invert is set. It does
 * nothing while there is no destination, and Start fixes its orthographic size at 600.
 */
using UnityEngine;

public class Map_Follower : MonoBehaviour {

    public float Height;
    Transform Target;
    Navigation_Arrow NA;
    public bool invert;

    void Start() {
        NA = Camera.main.GetComponent<Navigation_Arrow>();
        GetComponent<Camera>().orthographicSize = 600;
    }

    void Update() {

        Target = NA.Destination_Target;
         
        if (Target) {
            Vector3 Pos = Target.position;
            Pos.y = Target.position.y + Height;
            transform.position = Pos;

            Vector3 Rot = Target.eulerAngles;
            Rot.x = 90;
            if (invert)
            {
                Rot.y = Target.eulerAngles.y + 180;
            }
            transform.eulerAngles = Rot;
        }
    }
}
