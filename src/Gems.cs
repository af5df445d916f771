/*
 * A collectible that destroys itself four seconds after its first Update, or earlier when the
 * player touches it, leaving particle and sound objects behind.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Gems : MonoBehaviour {

	public GameObject GemsParticle;
	public GameObject GemsSound;

	public virtual void Update () {
		StartCoroutine( GemsDestroy ());
	}

	public virtual IEnumerator GemsDestroy () {

		yield return new WaitForSeconds ( 4 );
		Destroy (gameObject);
	}
	


	public virtual void OnTriggerEnter ( Collider other) {
		
		//If the player Captures the objects do the following..
		if ( other.tag == "Player" )
			OldGems ();
	}

	/// <summary>
	/// The effects are spawned before the gem is destroyed, so they outlive it.
	/// </summary>
	public virtual void OldGems () {
		Instantiate ( GemsParticle, transform.position, transform.rotation );
		Instantiate ( GemsSound, transform.position, transform.rotation );

		Destroy ( gameObject );
	}
}
