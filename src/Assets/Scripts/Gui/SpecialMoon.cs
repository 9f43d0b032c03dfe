/*
 * A Special whose action calls GameInput.current.SetHangar(-10) and plays a click sound.
 */
using UnityEngine;

public class SpecialMoon : Special
{
	protected override void DoAction ()
	{
		GameInput.current.SetHangar (-10);
		SoundManager.instance.PlayFx ("click",0.35f);
	}
}
