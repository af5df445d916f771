/*
 * Spawns the Gems prefab at this object's position and rotation every GemsRate seconds.
 */
using UnityEngine;

[System.Serializable]
public class GemController : MonoBehaviour {

	public GameObject Gems;
	public float GemsRate = 1;
	float NextGems;

	public virtual void Update () {
		GemsCreate ();
	}

	public virtual void GemsCreate () {
		// NextGems starts at zero, so the first gem spawns immediately.
		if (Time.time > NextGems) {
			NextGems = Time.time + GemsRate;
			Instantiate (Gems, transform.position, transform.rotation);
		}
	}
}
