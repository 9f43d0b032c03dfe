/*
 * A Special that enables the earth shield, restarts the countdown, and plays click and shield
 * sounds.
 */
using UnityEngine;

public class SpecialShield : Special
{
	public EarthShield earthShield;
	
	protected override void DoAction ()
	{
		earthShield.EnableShield ();
		StartCounting ();
		
		SoundManager.instance.PlayFx ("click",0.35f);
		SoundManager.instance.PlayFx ("shield2",0.35f);
	}
}
