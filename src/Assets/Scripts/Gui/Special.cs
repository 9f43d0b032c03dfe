/*
 * Base class for special-ability buttons. They count down from downTime seconds, show the
 * remaining seconds as two digit sprites, and then become usable. On Start, specialNumber "1", "2"
 * or "3" picks which GameData state decides whether the countdown starts or the button is
 * disabled. A touch-up while activated calls the virtual DoAction, which subclasses override.
 */
using UnityEngine;

public class Special : MonoBehaviour
{
	[Header ("Sprites")]
	public Sprite defaultSprite;
	public Sprite activeSprite;
	public Sprite disabledSprite;
	
	[Header ("Counting")]
	public TextToSprite oneSprite;
	public TextToSprite tenSprite;
	
	[Header ("Data")]
	public string specialNumber;
	public int downTime = 99;
	private int _downTime = 99;
	
	private bool activated = false;
	private SpriteRenderer image;
	
	void Start ()
	{
		image = GetComponent <SpriteRenderer> ();
		GetStatus ();
	}
	
	private void GetStatus ()
	{
		if (specialNumber == "1") {
			//Check if it is active
			if (GameData.current.GetInstantRebuildState () == 1) {
				//Start Countdown
				StartCounting ();
			} else {
				Disable ();
			}
			
		} else if (specialNumber == "2") {
			if (GameData.current.GetEarthShieldState () == 1) {
				//Start Countdown
				StartCounting ();
			} else {
				Disable ();
			}
			
			
		} else if (specialNumber == "3") {
			if (GameData.current.GetEarthMoonCannonState () == 1) {
				//Start Countdown
				StartCounting ();
			} else {
				Disable ();
			}
			
		}
	}
	
	/// <summary>
	/// Does nothing until the countdown has finished and Activate has run.
	/// </summary>
	private void OnTouchUp ()
	{
		if (activated) {
			DoAction ();
		}
	}
	
	protected virtual void DoAction ()
	{
	
	}
	
	protected virtual void Activate ()
	{
		activated = true;
		
		// -1 clears both digit sprites.
		oneSprite.ChangeSprite (-1);
		tenSprite.ChangeSprite (-1);
		
		image.sprite = activeSprite;
	}
	
	public void Reset ()
	{
		StartCounting ();
	}
	
	protected virtual void StartCounting ()
	{
		activated = false;
		_downTime = downTime;
		
		image.sprite = defaultSprite;	
		
		// Count runs at once and then every second, so the first tick already shows downTime - 1.
		InvokeRepeating ("Count", 0f, 1);
	}
	
	protected virtual void Disable ()
	{
		activated = false;
		image.sprite = disabledSprite;
		
		oneSprite.ChangeSprite (-1);
		tenSprite.ChangeSprite (-1);
	}
	
	private void Count ()
	{
		_downTime--;
		
		if (_downTime >= 10) {
			int tens = 0;
			int ones = _downTime;
			
			// Splits the number into digits by repeated subtraction; for example, 47 gives tens 4
			// and ones 7.
			while (ones >= 10) {
				tens++;
				ones -= 10;
			}
			
			oneSprite.ChangeSprite (ones);
			tenSprite.ChangeSprite (tens);
		} else {
			oneSprite.ChangeSprite (_downTime);
			tenSprite.ChangeSprite (0);
		}
		
		// At zero the button activates, and CancelInvoke stops every repeating invoke on this
		// component.
		if (_downTime <= 0) {
			Activate ();
			CancelInvoke ();
		}
	}
}
