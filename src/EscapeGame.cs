/*
 * While Escape is held, loads the "OldBoyStart" scene each frame.
 */
using UnityEngine;

[System.Serializable]
public class EscapeGame : MonoBehaviour
{
	public virtual void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("OldBoyStart");
		}
	}
}
