/*
 * Simulates a balloon string as a chain of jointed segments hanging from the player's hand and
 * draws it with a LineRenderer. Awake anchors the chain to the hand and stacks it upward. Update
 * lets the player change the length, spreads it over the joints and draws a curve that CubicBezier
 * smooths through the first four segments.
 */
using UnityEngine;

[System.Serializable]
public class BalloonString : MonoBehaviour
{
	public Transform[] segements;
	public int res;
	public LineRenderer @string;
	public float stringLength;
	/// <summary>
	/// x and t2 are static, so all instances share them as loop counter and scratch value.
	/// </summary>
	[System.NonSerialized]
	public static int x;
	[System.NonSerialized]
	public static float t2;
	public SoftJointLimit linearLimit;
	
	public BalloonString() {
		res = 5;
		stringLength = 4;
	}
	
	public virtual void Awake()
	{
		segements[0] = GameObject.FindWithTag("Player Hand").transform;
		
		x = 1;
		while (x < segements.Length)
		{
			segements[x].position = segements[0].position;
			
			x++;
		}
		((ConfigurableJoint)segements[1].GetComponent(typeof(ConfigurableJoint))).connectedBody = segements[0].rigidbody;
		x = 1;
		while (x < segements.Length)
		{
			segements[x].position = segements[0].position + new Vector3(0, linearLimit.limit * x, 0);
			
			x++;
		}
	}

	public virtual void Update()
	{
		stringLength += Input.GetAxis("StringAdjust") * 0.2f;
		
		stringLength = Mathf.Clamp(stringLength, 0.5f, 30);
		
		@string.SetVertexCount(res);
		
		float point = 0;
		
		while (point < res)
		{
			// t = point/(res-1). With res 5 that gives 0, 0.25, 0.5, 0.75 and 1, so the line ends on
			// segments 0 and 3. At least four segments are needed.
			@string.SetPosition((int)point,
                                CubicBezier(point / (res - 1), segements[0].position,
                                            segements[1].position, segements[2].position,
                                            segements[3].position));
			
			point += 1;
		}
		
		x = 1;
		while (x < segements.Length)
		{
			Component joint = segements[x].GetComponent("ConfigurableJoint");
			
			// The total length is split evenly over the joints: length 4 with five segments gives
			// each joint a limit of 1.
			linearLimit.limit = stringLength / (segements.Length - 1);
			((ConfigurableJoint)joint).linearLimit = linearLimit;
			
			x++;
		}
	}

	public static Vector3 CubicBezier(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
	{
		t = Mathf.Clamp01(t);
		
		t2 = 1 - t;
		
		// Bernstein form of a cubic Bezier; at t 0.5 the weights are 0.125, 0.375, 0.375 and
		// 0.125.
		return Mathf.Pow(t2, 3) * p0 + 3 * Mathf.Pow(t2, 2) * t * p1 +
			3 * t2 * Mathf.Pow(t, 2) * p2 + Mathf.Pow(t, 3) * p3;
	}
}
