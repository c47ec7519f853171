/*
 * From its first Start on, keeps this GameObject alive across scene loads.
 */
using UnityEngine;

public class DontDestroy_OnLOad : MonoBehaviour {

	void Start () {
        DontDestroyOnLoad(gameObject);
	}
}
