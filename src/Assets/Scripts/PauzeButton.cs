/*
 * Plays a click, pauses through GameManager and notifies the speed button on touch release or the
 * Escape key.
 */
using UnityEngine;

public class PauzeButton : MonoBehaviour
{
	public SpeedUpButton speedButton;
	private void OnTouchUp () {
		SoundManager.instance.PlayFx ("click",0.35f);
		GameManager.current.DoPause ();
		speedButton.PauzePress ();
	}
	private void Update() {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			OnTouchUp();
		}
	}
}
