/*
 * A pickup that lasts about five seconds; when the player's trigger touches it, it spawns a
 * particle and a sound object and removes itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class OldObjectLife : MonoBehaviour
{
	public GameObject LifeParticle;
	
	public GameObject LifeSound;
	
	public virtual void Update()
	{
		// A new timer starts each frame; the first destroys the object five seconds after its
		// first Update.
		StartCoroutine(LifeDestroy());
	}

	public virtual IEnumerator LifeDestroy()
	{
		yield return new WaitForSeconds(5);
		
		Destroy(gameObject);
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player")
		{
			LifeBoy();
		}
	}

	public virtual void LifeBoy()
	{
		Instantiate(LifeParticle, transform.position, transform.rotation);
		
		Instantiate(LifeSound, transform.position, transform.rotation);
		
		Destroy(gameObject);
	}
}
