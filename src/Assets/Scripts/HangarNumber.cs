/*
 * Text label showing a hangar's available craft count. Awake copies the sorting layer of the
 * sibling Inner sprite, takes the hangar's color, and registers this label on the parent Hangar.
 */
using UnityEngine;

public class HangarNumber : MonoBehaviour
{
	public int sortingOrder;
	private Hangar hangar;
	private TextMesh txt;

	void Awake () {
		GetComponent<Renderer>().sortingLayerName = transform.parent.Find ("Inner").GetComponent<SpriteRenderer>().sortingLayerName;
		GetComponent<Renderer>().sortingOrder = sortingOrder;
		hangar = GetComponentInParent<Hangar> ();
		hangar.hangarNumber = this;
		txt = GetComponent<TextMesh> ();
		txt.color = hangar.hangarColor;
	}

	public void Set(int nr) {
		txt.text = nr.ToString ();
	}
}
