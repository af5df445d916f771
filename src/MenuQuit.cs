/*
 * A quit button that highlights on hover. When clicked, it spawns SoundQuit and quits one second
 * later so the sound can start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuQuit : MonoBehaviour {

	public Transform SoundQuit;


	public Color mouseOverColor = Color.white;
	private Color originalColor;
	
	public virtual void Start () {
		originalColor = renderer.sharedMaterial.color;
	}

	public virtual void OnMouseEnter () {
		renderer.material.color = mouseOverColor;
	}
	
	public virtual void OnMouseExit () {
		renderer.material.color = originalColor;
	}

    /// <summary>
    /// Unity runs an OnMouseDown that returns IEnumerator as a coroutine.
    /// </summary>
    public virtual IEnumerator OnMouseDown() {
		Instantiate (SoundQuit);

		yield return new WaitForSeconds (1);
		Application.Quit ();
    }
}
