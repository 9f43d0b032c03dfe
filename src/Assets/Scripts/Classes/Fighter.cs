/*
 * Earth craft whose Fire spawns a Figher_Bullet at each gun facing the hull, hands over its
 * damage, and plays one of four laser sounds at 0.35 volume.
 */
using UnityEngine;

public class Fighter : EarthCraft 
{
	protected override void Fire ()
	{
		if(guns.Length < 1)
		{
			Debug.LogWarning("No guns to fire from in " + gameObject.name);
			return;
		}
		
		for(int i = 0; i < guns.Length; i++)
		{
			var bullet = TrashMan.spawn("Figher_Bullet", guns[i].position, t.rotation);
			bullet.GetComponent<Bullet>().Fire(damage);
		}
		PlayFireSound();
	}
	
	protected virtual void PlayFireSound()
	{
		string[] fireSounds = new string[]{"LsrSml1","LsrSml2","LsrSml3","LsrSml4"};
		SoundManager.instance.PlayFx(fireSounds[Random.Range(0, fireSounds.Length)], 0.35f);
	}
}
