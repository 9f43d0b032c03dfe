/*
 * Shows a percent with tens and ones digit sprites plus a separate hundred object. At 100 or more,
 * both digits show 0 and the hundred object is turned on.
 */
using UnityEngine;

public class WavePercent : MonoBehaviour
{
	public TextToSprite oneSprite;
	public TextToSprite tenSprite;
	public GameObject hundredSprite;
	
	void Awake ()
	{
		hundredSprite.SetActive (false);
	}
	
	public void ChangePercent (int percent)
	{
		if (percent >= 100) {
			if (hundredSprite.activeSelf == false) {
				hundredSprite.SetActive (true);
			}
			
			oneSprite.ChangeSprite (0);
			tenSprite.ChangeSprite (0);
		} else if (percent >= 10) {
			int tens = 0;
			while (percent >= 10) {
				tens++;
				percent -= 10;
			}
			
			oneSprite.ChangeSprite (percent);
			tenSprite.ChangeSprite (tens);
			
		} else {
			oneSprite.ChangeSprite (percent);
			// Below 10, the tens digit is hidden rather than showing 0.
			tenSprite.ChangeSprite (-1);
		}
	}
}
