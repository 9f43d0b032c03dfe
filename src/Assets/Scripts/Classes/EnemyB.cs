/*
 * An EnemyA variant whose guns fire EnemyB bullets and whose Earth attack deals 4 damage per gun.
 */
using UnityEngine;

public class EnemyB : EnemyA 
{
	protected override void AttackEarth()
	{
		for(int i = 0; i < guns.Length; i++)
		{
			TrashMan.spawn("EnemyB_Bullet_Earth", guns[i].position, t.rotation);
			// Each gun queues its own hit, so two guns deal 8 damage after 0.7 seconds.
			Invoke("DamageEarth", 0.7f);
		}
		PlayFireSound();
	}
	
	protected override void DamageEarth()
	{
		GameManager.current.DamageEarth(4);
	}

	protected override void Fire()
	{
		if(guns.Length < 1)
		{
			Debug.LogWarning("No guns to fire from in " + gameObject.name);
			return;
		}
		
		for(int i = 0; i < guns.Length; i++)
		{
			TrashMan.spawn("EnemyB_Bullet", guns[i].position, t.rotation);
		}
		PlayFireSound();
	}
}
