/*
 * On touch-up while the game is not paused, toggles the game speed between 1x and 2x, showing a
 * speed label and swapping the button sprite.
 */
using UnityEngine;

public class SpeedUpButton : MonoBehaviour
{
	private bool activeded = false;
	public GameObject speedText;
	public Sprite fastImage;
	public Sprite defaultImage;
	
	private SpriteRenderer image;
	
	void Awake ()
	{
		image = GetComponent <SpriteRenderer> ();
		speedText.SetActive (false);
	}
	
	void OnTouchUp ()
	{
		if (GameManager.current.isPaused == false) {
			activeded = !activeded;
			Time.timeScale = activeded ? 2 : 1;
			speedText.SetActive (activeded);
			image.sprite = activeded ? defaultImage : fastImage;
		}
	}
	
	/// <summary>
	/// Resets only the label and sprite; Time.timeScale is left unchanged here.
	/// </summary>
	public void PauzePress ()
	{
		if (activeded) {
			activeded = !activeded;
			speedText.SetActive (activeded);
			image.sprite = activeded ? defaultImage : fastImage;
		}
	}
}
