using UnityEngine;

[System.Serializable]
public class BallonPushUp : MonoBehaviour
{
	public Transform TextDead;
	
	public BallonPushUp() { }

	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == "DestroyOldBoyUp")
		{
			BallPushUp();
		}
	}

	public virtual void BallPushUp()
	{
		// Same death sequence as BallPush, but no balloon explosion is spawned.
		Instantiate(TextDead);

		Destroy(GetComponent(typeof(OldBoyControl)) as OldBoyControl);
		
		Destroy(GetComponent(typeof(BallonPush)) as BallonPush);
		
		Destroy(GetComponent(typeof(OldBoyLifes)) as OldBoyLifes);
		
		// Destroy is deferred to frame end, so the steps below still run.
		Destroy(GetComponent(typeof(BallonPushUp)) as BallonPushUp);
		
		Destroy(GetComponent(typeof(OldBoyGuiLife)) as OldBoyGuiLife);
		
		Destroy(GetComponent(typeof(ScoreGemGui)) as ScoreGemGui);
		
		animation.CrossFade("dead");
		
		((Rigidbody)transform.GetComponent(typeof(Rigidbody))).useGravity = true;
		
		// Find gives one object per name, so at most one clone of each colour is removed.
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
