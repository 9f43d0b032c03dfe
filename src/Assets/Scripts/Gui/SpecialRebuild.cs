/*
 * A Special that instantly rebuilds each active hangar in its list, plays a sound, and then
 * restarts its countdown.
 */
using UnityEngine;

public class SpecialRebuild : Special
{
	public Hangar[] hangars;
	
	protected override void DoAction ()
	{
		foreach (Hangar hangar in hangars) {
			if (hangar.gameObject.activeSelf)
				hangar.InstantRebuild ();
		}
		
		SoundManager.instance.PlayFx ("rebuild",0.8f);
		StartCounting ();
	}
}
