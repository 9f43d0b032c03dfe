/*
 * At Awake, places starAmount randomly scaled star copies within galaxyRadius of the world origin
 * and parents them to this object. The selection gizmo draws that radius.
 */
using UnityEngine;

public class StarField : MonoBehaviour {

	public GameObject star;
	public float galaxyRadius = 10;
	public int starAmount = 100;

	void Awake () {
		for (int i = 0; i < starAmount; i++) {
			CreateStar();
		}
	}

	private void CreateStar () {
		float scale = Random.Range(0.3f, 1f);
		GameObject temp = (GameObject)Instantiate(star);
		// The position is set before parenting, so stars land around the world origin rather than
		// around this object.
		temp.transform.position = Random.insideUnitCircle * galaxyRadius;
		temp.transform.localScale = new Vector3(scale, scale, 1);
		temp.transform.parent = this.transform;

	}
	
	void OnDrawGizmosSelected() {
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(Vector3.zero, galaxyRadius);
	}
}
