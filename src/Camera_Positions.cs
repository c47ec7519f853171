/*
 * Holds scene references for camera spots, three per machine type, plus a storage object and an
 * angle index; it has no behaviour of its own.
 */
using UnityEngine;

public class Camera_Positions : MonoBehaviour
{

    public Transform Excavator_1;
    public Transform Excavator_2;
    public Transform Excavator_3;

    public Transform Dumpster_1;
    public Transform Dumpster_2;
    public Transform Dumpster_3;

    public Transform Doser_1;
    public Transform Doser_2;
    public Transform Doser_3;

    public Transform Forklift_1;
    public Transform Forklift_2;
    public Transform Forklift_3;

    public GameObject Pos_Storage;

    public int Camera_Angle;
    
}
