/*
 * An EnemyA variant that attacks Earth by launching EnemyA craft from alternating hangars and
 * explodes with a big explosion.
 */
using UnityEngine;

public class EnemyE : EnemyA 
{
	/// <summary>
	/// Flips between 0 and 1 on each attack, so guns needs at least two entries. The first launch
	/// uses guns[1].
	/// </summary>
	private int hangarSide;

	protected override void AttackEarth()
	{
		if(hangarSide == 0)
		{
			hangarSide = 1;
		}
		else
		{
			hangarSide = 0;
		}
		
		TrashMan.spawn("EnemyA", guns[hangarSide].position, t.rotation).GetComponent<BasicEnemy>().Create();
	}
	
	protected override void Explode()
	{
		TrashMan.spawn("BigExplosion", t.position, default(Quaternion));
	}
	
	protected override void PlayExplodeSound()
	{
		SoundManager.instance.PlayFx("ExplHeavy", 0.7f);
	}
	
	protected override void PlayFireSound()
	{
	}
}
