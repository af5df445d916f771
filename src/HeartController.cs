/*
 * Spawns a Hearts object every HeartRate seconds; NextHeart starts at zero, so the first one
 * spawns on the first frame after time zero.
 */
using UnityEngine;

[System.Serializable]
public class HeartController : MonoBehaviour
{
	public GameObject Hearts;
	public float HeartRate;
	private float NextHeart;
	
	public HeartController()
	{
		HeartRate = 1;
	}

	public virtual void Update()
	{
		HeartCreate();
	}

	public virtual void HeartCreate()
	{
		if (Time.time > NextHeart)
		{
			NextHeart = Time.time + HeartRate;
			
			Instantiate(Hearts, transform.position, transform.rotation);
		}
	}
}
