/*
 * Enemy that either dogfights an assigned craft or, when attackingEarth, fires at Earth every
 * fireRate. Dogfight shots use the same rule as EarthCraft: timer below zero and heading caught
 * up, then flee for fleeRate. Earth shots spawn bullets and schedule DamageEarth 0.7 s later for
 * each gun. Disassemble cancels every pending invoke and zeroes the timer.
 */
using UnityEngine;

public class EnemyA : BasicEnemy 
{
	private float timer;

	protected override void DoUpdate()
	{
		base.DoUpdate();
		if(!attackingEarth)
		{
			// The caller checks for null, so CheckEnemy can dereference enemyCraft.
			if(enemyCraft != null)
			{
				if(battleState == BattleState.Attacking)
				{
					if(timer < 0)
					{
						if(oldAngle - angle == 0 || (oldAngle - angle) % 360 == 0 || (oldAngle - angle) % -360 == 0)
						{
							Fire();
							timer = fireRate;
							battleState = BattleState.Fleeing;
							Invoke("AttackAfterFlee", fleeRate);
						}
					}
				}
				CheckEnemy();
			}
		}
		else
		{
			if(timer < 0)
			{
				timer = fireRate;
				AttackEarth();
			}
		}
		// One timer serves both dogfight and Earth attacks.
		timer -= Time.deltaTime;
	}
	
	private void AttackAfterFlee()
	{
		battleState = BattleState.Attacking;
	}
	
	protected virtual void AttackEarth()
	{
		for(int i = 0; i < guns.Length; i++)
		{
			TrashMan.spawn("Enemy_Bullet_Earth", guns[i].position, t.rotation);
			// One invoke per gun, so Earth loses 1 per gun per volley.
			Invoke("DamageEarth", 0.7f);
		}
		PlayFireSound();
	}
	
	protected virtual void DamageEarth()
	{
		GameManager.current.DamageEarth(1);
	}

	protected override void Disassemble()
	{
		base.Disassemble();
		// Drops pending DamageEarth and AttackAfterFlee calls from a craft that is being torn
		// down.
		CancelInvoke();
		timer = 0;
	}

	private void CheckEnemy()
	{
		if(!enemyCraft.gameObject.activeSelf)
		{
			enemyCraft = null;
			inBattle = false;
			battleState = BattleState.Attacking;
			trigger.NewEnemy();
		}
	}

	protected virtual void Fire()
	{
		if(guns.Length < 1)
		{
			Debug.LogWarning("No guns to fire from in " + gameObject.name);
			return;
		}
		
		for(int i = 0; i < guns.Length; i++)
		{
			// No Fire call here, so the bullet keeps its prefab damage; its lifetime resets in
			// OnEnable.
			TrashMan.spawn("Enemy_Bullet", guns[i].position, t.rotation);
		}
		PlayFireSound();
	}
	
	protected virtual void PlayFireSound()
	{
		string[] fireSounds = new string[]{"LsrSml1","LsrSml2","LsrSml3","LsrSml4"};
		SoundManager.instance.PlayFx(fireSounds[Random.Range(0, fireSounds.Length)], 0.35f);
	}
}
