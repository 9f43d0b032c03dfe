using UnityEngine;
using System.Collections.Generic;

public class DrawIndicator : MonoBehaviour
{
	private List<GameObject> arrows = new List<GameObject> ();
	
	private Camera gameCamera;
	private Transform gameT;
	private float verticalExtent;
	private float horizontalExtent;
	private float extraSize = 0.3f;
	
	void Awake ()
	{
		gameCamera = Camera.main;
		gameT = gameCamera.transform;
	}
	
	// Use this for initialization
	void Start ()
	{
		verticalExtent = gameCamera.orthographicSize;
		horizontalExtent = verticalExtent * GetComponent <Camera> ().aspect;
	}
	
	private void ClearPool ()
	{
		foreach (GameObject arrow in arrows) {
			TrashMan.despawn (arrow);
		}
		arrows.Clear ();
	}
	
	void Update ()
	{
		ClearPool ();
		
		if (gameCamera.orthographicSize != verticalExtent) {
			verticalExtent = gameCamera.orthographicSize;
			horizontalExtent = verticalExtent * GetComponent <Camera> ().aspect;
		}
		
		//Bereken het midden van het scherm
		Vector3 middelVanScherm = new Vector3 (Screen.width, Screen.height, 0) / 2;
		
		//Loop door alle vijanden heen
		foreach (Transform craft in GameManager.current.enemyCrafts) {
			//Is deze vijand in het beeld zichtbaar
			if (!InsideScreen (craft.position)) {
				//Bereken de richting van het midden van het scherm naar de positie van de vijand
				Vector3 richting = gameCamera.WorldToScreenPoint (craft.position);
				richting -= middelVanScherm;
				
				//Bereken de hoek tussen die richting en de Z as.
				float hoek = Mathf.Atan2 (richting.y, richting.x);
				hoek -= 90.0f * Mathf.Deg2Rad;
				
				//Cosinus en sinus
				float cosinus = Mathf.Cos (hoek);
				float sinus = -Mathf.Sin (hoek);
				
				//Berekenen van een positie dat 150 pixels verder is dan het huidige punt
				richting = middelVanScherm + new Vector3 (sinus * 150, cosinus * 150, 0);
				
				//Bereken op welke lijn de indicator moet zijn, dat gaat van de ene kant naar de andere kant door het midden van het scherm
				
				float a = cosinus / sinus;
				
				
				Vector3 halfScreen = middelVanScherm * 0.97f;
				
				if (cosinus > 0) {
					//positieve x
					richting = new Vector3 ((halfScreen.y) / a, halfScreen.y, 0);
				} else {
					//negatieve x
					richting = new Vector3 ((-halfScreen.y) / a, -halfScreen.y, 0);
				}
				
				if (richting.x > halfScreen.x) {
					richting = new Vector3 (halfScreen.x, halfScreen.x * a, 0);
				} else if (richting.x < -halfScreen.x) {
					richting = new Vector3 (-halfScreen.x, -halfScreen.x * a, 0);
				}
				
				//We tellen de corrigerende waarde op bij onze value
				richting += middelVanScherm;
				
				//We vertalen het weer naar een wereld positie
				Vector3 pijlPositie = GetComponent <Camera> ().ScreenToWorldPoint (richting);
				
				pijlPositie.z = 0;
				
				//Rotatie
				Quaternion rotatie = Quaternion.Euler (0, 0, hoek * Mathf.Rad2Deg);
				
				GameObject arrow = TrashMan.spawn ("Indicator", pijlPositie, rotatie);
				arrow.transform.parent = transform;
				arrows.Add (arrow);
			}
		}
	}
	
	private bool InsideScreen (Vector3 pos)
	{
		if (pos.x - extraSize > gameT.position.x + horizontalExtent) {
			return false;
		}
		
		if (pos.x + extraSize < gameT.position.x - horizontalExtent) {
			return false;
		}
		
		if (pos.y - extraSize > gameT.position.y + verticalExtent) {
			return false;
		}
		
		if (pos.y + extraSize < gameT.position.y - verticalExtent) {
			return false;
		}
		
		return true;
	}
}
