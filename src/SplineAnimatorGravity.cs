/*
 * Pulls the rigidbody toward the nearest spline point each physics step; dividing by the cubed
 * distance makes the force fall with the distance squared.
 */
using UnityEngine;

public class SplineAnimatorGravity : MonoBehaviour {
	public Spline spline;
	public float gravityConstant = 9.81f;
	public int iterations = 5;

	void FixedUpdate () {
		if(GetComponent<Rigidbody>() == null || spline == null) return;
		
		Vector3 direction = spline.GetShortestConnection(this.GetComponent<Rigidbody>().position, iterations);
		GetComponent<Rigidbody>().AddForce(direction*(Mathf.Pow(direction.magnitude, -3)*gravityConstant*GetComponent<Rigidbody>().mass));
	}
}
