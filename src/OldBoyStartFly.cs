/*
 * FlyBoy crossfades to the up animation and launches the object with a gravity-free Rigidbody.
 */
using UnityEngine;

[System.Serializable]
public class OldBoyStartFly : MonoBehaviour {
	
	public float speed = 10f;

	public float BalloonFly = 10f;
	public float BalloonFlyHight = 10f;

	public virtual void FlyBoy () {
		animation.CrossFade ("up");
		// With speed 10 the clip plays at twice normal speed.
		animation["up"].speed = speed  * 0.2f;

		gameObject.AddComponent ("Rigidbody");
		rigidbody.useGravity = false;
		rigidbody.velocity = new Vector3 (BalloonFly, BalloonFlyHight, 0);
	}
}
