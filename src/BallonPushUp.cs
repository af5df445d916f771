/*
 * Runs the same death sequence as BallonPush when hit by "DestroyOldBoyUp", but spawns no
 * explosion; each script destroys the other, so whichever fires first disables both.
 */
using UnityEngine;

[System.Serializable]
public class BallonPushUp : MonoBehaviour
{
	public Transform TextDead;
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == "DestroyOldBoyUp")
		{
			BallPushUp();
		}
	}

	public virtual void BallPushUp()
	{
		Instantiate(TextDead);

		Destroy(GetComponent(typeof(OldBoyControl)));
		
		Destroy(GetComponent(typeof(BallonPush)));
		
		Destroy(GetComponent(typeof(OldBoyLifes)));
		
		Destroy(GetComponent(typeof(BallonPushUp)));
		
		Destroy(GetComponent(typeof(OldBoyGuiLife)));
		
		Destroy(GetComponent(typeof(ScoreGemGui)));
		
		animation.CrossFade("dead");
		
		// With gravity on, the body, no longer controlled, falls while the "dead" animation plays.
		rigidbody.useGravity = true;
		
		// Find returns a single match, so one clone per colour is removed per call.
		Destroy(GameObject.Find("BallonsBlack(Clone)"));
		Destroy(GameObject.Find("BallonsBlue(Clone)"));
		Destroy(GameObject.Find("BallonsGreen(Clone)"));
		Destroy(GameObject.Find("BallonsGrey(Clone)"));
		Destroy(GameObject.Find("BallonsOrange(Clone)"));
		Destroy(GameObject.Find("BallonsRed(Clone)"));
		Destroy(GameObject.Find("BallonsRoyal(Clone)"));
		Destroy(GameObject.Find("BallonsViolet(Clone)"));
		Destroy(GameObject.Find("BallonsWhite(Clone)"));
		Destroy(GameObject.Find("BallonsYellow(Clone)"));
	}
}
