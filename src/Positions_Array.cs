/*
 * Holds a list of Transforms named Pos, assigned in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class Positions_Array : MonoBehaviour {

	public List<Transform> Pos;
	
}
