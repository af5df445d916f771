/*
 * Drives one enemy bird: it flies along its local left each frame, and once within BirdDistance of
 * the player's EnemyTarget it eases its height toward that target. A looping coroutine replays
 * random cries, a KillObjects trigger removes it quietly, and leaving the player's trigger spawns
 * a hit particle and a sound object before it is destroyed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BirdEnemy : MonoBehaviour
{
	public Transform target;
	public float BirdDistance;
	public float BirdSpeed;
	public float smoothTime;
	public GameObject BirdParticle;
	public GameObject BirdSoundDead;
	public AudioClip[] BirdSound;
	public float audioStepLength;
	private float yVelocity;
	
	public BirdEnemy() 
	{
		BirdDistance = 10;
		BirdSpeed = 1;
		audioStepLength = 0.2f;
		yVelocity = 5;
	}
	
	public virtual void Start ()
	{
		target = transform.Find("/OldBoy/FredBody/EnemyTarget");
	}
	
	public virtual void Awake ()
	{
		StartCoroutine(PlayBirdSound());
	}
	
	public virtual void Update ()
	{
		BirdStatus();
	}
	
	public virtual void BirdStatus ()
	{
		float distance = (target.position - transform.position).magnitude;
		
		transform.Translate(Vector3.left * Time.deltaTime * BirdSpeed);
		
		animation.CrossFade("flyup");
		
		if (distance < BirdDistance)
		{
			BirdAttack();
		}
	}
	
	public virtual void BirdAttack ()
	{
		// yVelocity carries over between frames so SmoothDamp reaches the target height in about
		// smoothTime seconds; flydown is crossfaded after flyup, so it wins on attack frames.
		float height = Mathf.SmoothDamp(transform.position.y, target.position.y, ref yVelocity, smoothTime);
		
		transform.position = new Vector3(transform.position.x, height, transform.position.z);
		
		animation.CrossFade("flydown");
	}
	
	public virtual IEnumerator PlayBirdSound ()
	{
		while (true)
		{
			// Random.Range with ints excludes the upper bound, so the index always lies inside
			// BirdSound.
			audio.clip = BirdSound[Random.Range(0, BirdSound.Length)];
			audio.Play();
			yield return new WaitForSeconds(audioStepLength);
		}
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.tag == "KillObjects")
		{
			BirdKill();
		}
	}
	
	public virtual void OnTriggerExit (Collider other)
	{
		if (other.tag == "Player")
		{
			BirdImpact();
		}
	}
	
	public virtual void BirdKill ()
	{
		Destroy(gameObject);
	}
	
	public virtual void BirdImpact ()
	{
		Vector3 position = transform.TransformPoint(Vector3.left * 3f);
		
		Instantiate(BirdParticle, position, BirdParticle.transform.rotation);
		
		Instantiate(BirdSoundDead, transform.position, transform.rotation);
		
		Destroy(gameObject);
	}
}
