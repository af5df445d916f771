/*
 * Spawns a BirdEnemy at this spawner's position once game time passes 10 seconds, then every
 * BirdRate seconds, until a trigger tagged "End Game" destroys the spawner.
 */
using UnityEngine;

[System.Serializable]
public class BirdsController : MonoBehaviour
{
	public GameObject BirdEnemy;
	public float BirdRate;
	private float NextBird;
	
	public BirdsController() {
		BirdRate = 1;
		NextBird = 10;
	}
	
	public virtual void Update ()
	{
		BirdCreate();
	}
	
	public virtual void BirdCreate ()
	{
		if (Time.time > NextBird)
		{
			NextBird = Time.time + BirdRate;
			
			Instantiate(BirdEnemy, transform.position, transform.rotation);
		}
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == "End Game")
		{
			Destroy(gameObject);
		}
	}
}
