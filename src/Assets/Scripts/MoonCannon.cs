/*
 * Runs the moon cannon's firing sequence. FireCannon swaps the base sprite for the animated
 * cannon, shows the target indicator, and starts a rotation toward the target plus a build timer.
 * StartTimer fires the beam only after cannonBuildTime has passed and the rotation has set
 * rotateReady. When LaserBeam calls BeamDone, the cannon closes and turns back to angle 0, and
 * EndTimer restores the base sprite by the same wait. Both rotations and both timers share
 * rotateReady, and each timer clears it after use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoonCannon : MonoBehaviour {

	public static MoonCannon current;
	
	public GameObject cannon;
	public LaserBeam beam;

	public float beamtime = 2f;
	public SpecialMoon special;
	public GameObject indicator;
	
	private Animator cannonAnimator;
	private float cannonBuildTime = 1.5f;
	private SpriteRenderer baseImage;
	
	private Transform t;

	private float rotateSpeed = 80;
	private bool rotateReady;

	private void Awake() {
		current = this;
		t = transform;
		baseImage = GetComponent<SpriteRenderer>();
		baseImage.enabled = true;
		cannonAnimator = cannon.GetComponent<Animator>();
		cannon.SetActive (false);
		indicator.SetActive(false);
	}

	public void FireCannon(Vector3 gotoPoint) {
		gotoPoint.z = 0;
		baseImage.enabled = false;
		cannon.SetActive(true);
		cannonAnimator.SetTrigger("Open");

		indicator.transform.position = gotoPoint;
		indicator.SetActive(true);
		
		StartCoroutine (RotateToBeamTarget (gotoPoint));
		StartCoroutine ("StartTimer");
		
		special.Reset ();
	}

	IEnumerator StartTimer() {
		yield return new WaitForSeconds (cannonBuildTime);
		while (!rotateReady) {
			yield return null;
		}
		FireBeam ();
		rotateReady = false;
	}

	IEnumerator RotateToBeamTarget(Vector3 gotoPoint) {
		Vector3 direction =  (gotoPoint - t.position).normalized;
		float wantedAngle = Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg;
		// Atan2 returns -180 to 180, while eulerAngles.z is read as 0 to 360, so the angle is
		// shifted to match the loop test. For example, straight down gives -90, which becomes 270.
		if (wantedAngle < 0) wantedAngle += 360;
		Quaternion q = Quaternion.AngleAxis (wantedAngle, Vector3.forward);
		
		rotateReady = false;
		while (!Mathf.Approximately(t.eulerAngles.z, wantedAngle)) {
			// The cannon turns at most rotateSpeed degrees per second, which defaults to 80.
			transform.rotation = Quaternion.RotateTowards (transform.rotation, q, Time.deltaTime * rotateSpeed);
			yield return null;
		}
		rotateReady = true;
	}

	IEnumerator RotateToHome() {
		float wantedAngle = 0;
		Quaternion q = Quaternion.AngleAxis (wantedAngle, Vector3.forward);
		
		rotateReady = false;
		while (!Mathf.Approximately(t.eulerAngles.z, wantedAngle)) {
			transform.rotation = Quaternion.RotateTowards (transform.rotation, q, Time.deltaTime * rotateSpeed);
			yield return null;
		}
		rotateReady = true;
	}

	private IEnumerator EndTimer() {
		yield return new WaitForSeconds(cannonBuildTime);
		while (!rotateReady) {
			yield return null;
		}
		cannon.SetActive(false);
		baseImage.enabled = true;
		rotateReady = false;
	}
	
	private void FireBeam () {
		beam.Fire(beamtime, this);
		indicator.SetActive(false);
	}

	private void CloseCannon() {
		cannonAnimator.SetTrigger ("Close");
		StartCoroutine ("RotateToHome");
		StartCoroutine ("EndTimer");
	}

	public void BeamDone () {
		CloseCannon();
	}
}
