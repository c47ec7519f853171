/*
 * Spawns GO at Pos only once per application run; the static IsInstantiated flag skips every later
 * Awake, in any scene.
 */
using UnityEngine;

public class Instantiate_Environment : MonoBehaviour {

    public GameObject GO;
    public Transform Pos;
    public static bool IsInstantiated;

    void Awake() {
        if (!IsInstantiated)
        {
            IsInstantiated = true;
            Instantiate(GO, Pos.position, Pos.rotation);
        }
    }

}
