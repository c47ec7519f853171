/*
 * Bobs the object up and down around its starting position, following a sine of accumulated time
 * scaled by yOffset.
 */
using UnityEngine;

public class YAnimator : MonoBehaviour {
	
	public float passedTime;
	public float yOffset;
	public float speed;
	Vector3 normalPosition;

	void Start () {
		normalPosition = transform.position;
	}

	void Update () {
		passedTime += Time.deltaTime * speed;
		transform.position = normalPosition + Vector3.up * yOffset * Mathf.Sin(passedTime);
	}
}
