/*
 * Moves this object to the scene root as soon as it awakes.
 */
using UnityEngine;

public class NullParent : MonoBehaviour {

	void Awake()
	{
		transform.SetParent(null);

	}
	
}
