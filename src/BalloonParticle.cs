/*
 * Spawns the ParticleBall prefab at this object's position and rotation on each frame the down
 * arrow is pressed.
 */
using UnityEngine;

[System.Serializable]
public class BalloonParticle : MonoBehaviour
{
	public Transform ParticleBall;
	
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			ParticleBalloons();
		}
	}

	public virtual void ParticleBalloons()
	{
		Instantiate(ParticleBall, transform.position, transform.rotation);
	}
}
