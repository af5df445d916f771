/*
 * A play button that highlights on hover. A click triggers FlyBoy, plays a sound and loads the
 * OldBoyDream scene two seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuPlay : MonoBehaviour {

	public Transform SoundPlay;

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

    public virtual IEnumerator OnMouseDown() {
		// Calls any FlyBoy method, such as OldBoyStartFly's, on components of this object and its
		// children.
		gameObject.BroadcastMessage("FlyBoy");

		Instantiate (SoundPlay);

		yield return new WaitForSeconds (2);

		Destroy ( GetComponent (typeof (MenuPlay)));
		Application.LoadLevel ("OldBoyDream");
    }
}
