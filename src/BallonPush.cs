/*
 * Ends the player character's run when its trigger meets an object tagged "DestroyOldBoy": it
 * spawns the death text and a balloon explosion, strips control, life, GUI and score components,
 * plays "dead" and lets gravity pull the body down.
 */
using UnityEngine;

[System.Serializable]
public class BallonPush : MonoBehaviour
{
	public Transform TextDead;
	
	public Transform BallsExplode;

	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == "DestroyOldBoy")
		{
			BallPush();
		}
	}

	public virtual void BallPush()
	{
		Instantiate(TextDead);
		
		Instantiate(BallsExplode, transform.position, transform.rotation);
		
		// Destroy takes effect at the end of the frame, so removing these components, this one
		// included, does not stop the rest of BallPush.
		Destroy(GetComponent(typeof(OldBoyControl)));
		
		Destroy(GetComponent(typeof(BallonPush)));
		
		Destroy(GetComponent(typeof(OldBoyLifes)));
		
		Destroy(GetComponent(typeof(BallonPushUp)));
		
		Destroy(GetComponent(typeof(OldBoyGuiLife)));
		
		Destroy(GetComponent(typeof(ScoreGemGui)));
		
		animation.CrossFade("dead");
		
		rigidbody.useGravity = true;
		
		// GameObject.Find returns one object per name, so each call removes a single balloon clone
		// of that colour.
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
