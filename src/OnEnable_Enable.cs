/*
 * Defines OnEnable and OnDisable handlers, and neither body does anything.
 */
using UnityEngine;

public class OnEnable_Enable : MonoBehaviour {

	void OnEnable () {
	
	}

	void OnDisable () {
	
	}
}
