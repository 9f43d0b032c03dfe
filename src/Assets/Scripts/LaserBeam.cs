/*
 * Draws the moon cannon's beam as a line that grows to maxLenght, holds, then thins away. A
 * trigger box grows with the line and damages enemies it touches. MoonCannon calls Fire, and
 * FireBeam reports back through BeamDone when the beam is gone. Update keeps scrolling the line
 * texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserBeam : MonoBehaviour {

	private LineRenderer lineRenderer;
	private BoxCollider2D box2D;
	public float Offset = 1;

	private float currentLenght;
	public float maxLenght = 20f;
	public float fireSpeed = 10f;

	private MoonCannon cannonCallback;
	public ParticleSystem particles;

	private Vector2 offsetting = Vector2.zero;

	private void Awake() {
		lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.sortingOrder = 100;
		box2D = GetComponent<BoxCollider2D>();
		box2D.enabled = false;
	}

	private void SetParticle() {
		particles.Stop();
		particles.Clear();
		particles.startSize = 0.9f;
	}
	
	public void Fire(float time,MoonCannon cannon) {
		SoundManager.instance.PlayFx ("MoonFire");
        SetParticle();
        particles.Play ();
		cannonCallback = cannon;
		StartCoroutine(FireBeam(time));
	}

	private IEnumerator FireBeam(float time) {
		lineRenderer.enabled = true;
		lineRenderer.SetWidth(1, 1);
		lineRenderer.SetPosition(1, Vector3.zero);

		offsetting = Vector2.zero;
		
		box2D.enabled = true;
		Vector2 boxCenter = Vector2.right;
		Vector2 boxSize = new Vector2(1, 0.45f);

		currentLenght = 0;
		float timer = Time.timeSinceLevelLoad;
		while (currentLenght < maxLenght) {
			currentLenght += Time.deltaTime * fireSpeed;
			lineRenderer.SetPosition(1, Vector3.right * currentLenght);
			// The box is centred at half the length so it spans from the muzzle to the tip. For
			// example, a length of 10 gives offset 5 and size 10.
			boxCenter.x = currentLenght / 2.0f;
			box2D.offset = boxCenter;
			boxSize.x = currentLenght;
			box2D.size = boxSize;
			yield return null;
		}

		// The hold time is cut by twice the growth time. A 2 s beam that took 0.5 s to grow holds
		// for 1 s.
		timer = Time.timeSinceLevelLoad - timer;
		time -= timer * 2;

		yield return new WaitForSeconds(time);
		
		float width = 1;
		while (width > 0) {
			// The width shrinks by fireSpeed/20 per second. The default of 10 gives 0.5 per
			// second, so the beam fades in about 2 s.
			width -= Time.deltaTime * (fireSpeed/20);
			lineRenderer.SetWidth(width, width);
			particles.startSize = width;

			if (width < 0.1f) particles.Stop();

			yield return null;
		}
		
		lineRenderer.SetWidth(0, 0);
		
		lineRenderer.enabled = false;
		box2D.enabled = false;

		cannonCallback.BeamDone();
	}

	private void OnTriggerEnter2D (Collider2D other) {
		// EnemyTrigger colliders are ignored. Enemy colliders take 30 damage when the box first
		// touches them.
		if ( other.CompareTag ("EnemyTrigger")) {
				
		} else if ( other.CompareTag("Enemy")) {
			other.gameObject.GetComponent<BasicEnemy>().DoDamage(30);
		}
	}
	
	private void Update ()
	{
		offsetting.x -= Time.deltaTime * 5f * Offset;
		lineRenderer.material.SetTextureOffset ("_MainTex", offsetting);
	}
}
