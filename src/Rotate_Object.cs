/*
 * Spins the object around Y at Speed degrees per second and keeps its starting X and Z angles.
 */
using UnityEngine;

public class Rotate_Object : MonoBehaviour {

    public float Speed;
    Vector3 MyRotation;
    void Start () {
        MyRotation = transform.eulerAngles;

	}
	
	// Update is called once per frame
	void Update () {
        MyRotation.y += Speed * Time.deltaTime;
        transform.eulerAngles = MyRotation;
	}
}
