/*
 * Moves and turns this object along a spline every physics step. The parameter is accumulated time
 * plus an offset, wrapped into 0..1 by the chosen wrap mode.
 */
using UnityEngine;

public class SplineAnimator : MonoBehaviour {
	
	public Spline spline;
	public float offSet;
	public float passedTime;
	public float speed = 1;
	public WrapMode wrapMode = WrapMode.Once;

	void FixedUpdate () {
		passedTime += Time.deltaTime * speed;
		
		transform.position = spline.GetPositionOnSpline(WrapValue(passedTime + offSet, 0, 1, wrapMode));
		transform.rotation = spline.GetOrientationOnSpline(WrapValue(passedTime + offSet, 0, 1, wrapMode));
	}
	
	/// <summary>
	/// With start 0 and end 1, Loop maps 1.25 to 0.25 and PingPong maps it to 0.75, while Once and
	/// ClampForever hold it at 1.
	/// </summary>
	float WrapValue(float v, float start, float end, WrapMode wMode) {
		switch (wMode) {
		case WrapMode.Once:
		case WrapMode.ClampForever:
			return Mathf.Clamp (v, start, end);
		case WrapMode.Default:
		case WrapMode.Loop:
			return Mathf.Repeat (v, end-start)+start;
		case WrapMode.PingPong:
			return Mathf.PingPong(v, end-start)+start;
		default:
			return v;
		}
	}
}
