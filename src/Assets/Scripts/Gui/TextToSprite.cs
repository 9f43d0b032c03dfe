/*
 * Shows one digit sprite from numbers, or no sprite for a negative value.
 */
using UnityEngine;

public class TextToSprite : MonoBehaviour
{
	public Sprite[] numbers;
	private SpriteRenderer image;
	/// <summary>
	/// -10 never matches a digit or -1, so the first call always applies its value.
	/// </summary>
	private int currentValue = -10;
	
	void Awake ()
	{
		image = GetComponent <SpriteRenderer> ();
		image.sprite = null;
	}
	
	public void ChangeSprite (int nr)
	{
		if (currentValue != nr) {
			currentValue = nr;
			if (nr < 0) {
				image.sprite = null;
			} else {
				image.sprite = numbers [nr];
			}
		}
	}
}
