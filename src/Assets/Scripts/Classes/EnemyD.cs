/*
 * An EnemyA variant whose Earth attack only spawns bullets and leaves DamageEarth empty. It also
 * uses a medium explosion, a heavy explosion sound and an artillery firing sound.
 */
using UnityEngine;

public class EnemyD : EnemyA 
{
	protected override void AttackEarth()
	{
		for(int i = 0; i < guns.Length; i++)
		{
			TrashMan.spawn("EnemyD_Bullet", guns[i].position, t.rotation);
		}
		// Unlike EnemyB and EnemyC, this attack queues no delayed DamageEarth.
		PlayFireSound();
	}
	
	protected override void DamageEarth()
	{
	}

	protected override void Fire()
	{
		Debug.Log("shouldnt come here");
	}
	
	protected override void Explode()
	{
		TrashMan.spawn("MediumExplosion", t.position, default(Quaternion));
	}
	
	protected override void PlayExplodeSound()
	{
		SoundManager.instance.PlayFx("ExplHeavy", 0.6f);
	}
	
	protected override void PlayFireSound()
	{
		SoundManager.instance.PlayFx("ArtilleryShot", 0.6f);
	}
}
