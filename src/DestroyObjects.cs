/*
 * Destroys its own object once it leaves a trigger tagged KillObjects.
 */
using UnityEngine;

[System.Serializable]
public class DestroyObjects : MonoBehaviour {

	public virtual void OnTriggerExit (Collider other) {
		
		if (other.tag == "KillObjects")
			KillImpact ();

	}
	
	public virtual void KillImpact () {		
		Destroy ( gameObject );
	}
}
