/*
 * Floats a pooled sprite up one world unit per second while fading it out, then hands it back to
 * TrashMan once fadeTime seconds have passed.
 */
using UnityEngine;

public class MoneyFade : MonoBehaviour
{
	private Transform t;
	private float count;
	private SpriteRenderer image;
	private float fadeTime = 1.0f;
	private Color c = Color.white;
	
	void Awake ()
	{
		image = GetComponent <SpriteRenderer> ();
		t = transform;
	}
	
	void OnEnable ()
	{
		// These are reset on every enable, so each spawn from the pool starts with a full timer
		// and an opaque color.
		count = fadeTime;
		c.a = 1.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 pos = t.position;
		pos += Vector3.up * Time.deltaTime;
		t.position = pos;
		
		c.a -= Time.deltaTime;
		image.color = c;
		
		count -= Time.deltaTime;
		if (count < 0) {
			PoolBack ();
		}
	}
	
	private void PoolBack ()
	{
		TrashMan.despawn (gameObject);
	}
}
