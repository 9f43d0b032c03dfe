/*
 * An EnemyA variant with the same flow as EnemyB, but it spawns its own bullets and deals 3 Earth
 * damage per gun.
 */
using UnityEngine;

public class EnemyC : EnemyA 
{
	protected override void AttackEarth()
	{
		for(int i = 0; i < guns.Length; i++)
		{
			TrashMan.spawn("Enemy_Bullet_Earth", guns[i].position, t.rotation);
			// Each gun queues its own hit, so three guns deal 9 damage after 0.7 seconds.
			Invoke("DamageEarth", 0.7f);
		}
		PlayFireSound();
	}
	
	protected override void DamageEarth()
	{
		GameManager.current.DamageEarth(3);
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
			TrashMan.spawn("EnemyC_Bullet", guns[i].position, t.rotation);
		}
		PlayFireSound();
	}
}
