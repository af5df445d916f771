/*
 * A menu button that highlights while hovered. Half a second after a click, it spawns five Line
 * prefabs and then removes its own script, so later clicks do nothing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuGuide : MonoBehaviour {

	public Transform Line1;
	public Transform Line2;
	public Transform Line3;
	public Transform Line4;
	public Transform Line5;

	public Color mouseOverColor = Color.white;
	private Color originalColor;
	
	public virtual void Start () {
		// The color is read from the shared material so it can be restored on mouse exit.
		originalColor = renderer.sharedMaterial.color;
	}

	public virtual void OnMouseEnter () {
		renderer.material.color = mouseOverColor;
	}
	
	public virtual void OnMouseExit () {
		renderer.material.color = originalColor;
	}

    public virtual IEnumerator OnMouseDown() {

		yield return new WaitForSeconds (0.5f);

		Instantiate (Line1);
		Instantiate (Line2);
		Instantiate (Line3);
		Instantiate (Line4);
		Instantiate (Line5);

		Destroy ( GetComponent (typeof (MenuGuide)));
    }
}
