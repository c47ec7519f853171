/*
 * Copies this object's world position into F every frame for other code to read.
 */
using UnityEngine;


public class Get_Position : MonoBehaviour {

    public Vector3 F;

    void Update()
    {
        F = transform.position;
    }
}
