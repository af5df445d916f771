/*
 * Pressing the up arrow destroys this object one second later; every press starts another timer.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DestroyStart : MonoBehaviour
{
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			StartCoroutine(StartDestroy());
		}
	}

	public virtual IEnumerator StartDestroy()
	{
		yield return new WaitForSeconds(1);
		
		Destroy(gameObject);
	}
}
