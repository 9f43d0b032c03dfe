/*
 * Earth craft with a turret that turns apart from the hull. Out of battle it shuttles between
 * waypoint and hangar like its base. In battle it keeps turning the gun toward the enemy and fires
 * whenever the timer runs out, without waiting for the hull to line up. Each gun spawns a
 * Defender_Bullet with the turret's rotation, carrying this craft's damage.
 */
using UnityEngine;

public class Defender : EarthCraft 
{
	public Transform gun;
	private Quaternion _lookRotation;

	protected override void Fire ()
	{
		if(guns.Length < 1)
		{
			Debug.LogWarning("No guns to fire from in " + gameObject.name);
			return;
		}
		
		for(int i = 0; i < guns.Length; i++)
		{
			var bullet = TrashMan.spawn("Defender_Bullet", guns[i].position, gun.rotation);
			bullet.GetComponent<Bullet>().Fire(damage);
		}
		PlayFireSound();
	}
	
	protected virtual void PlayFireSound()
	{
		string[] fireSounds = new string[]{"LsrSml1","LsrSml2","LsrSml3","LsrSml4"};
		SoundManager.instance.PlayFx(fireSounds[Random.Range(0, fireSounds.Length)], 0.35f);
	}
	
	protected override void StartBattle( SpaceCraft e )
	{
		base.StartBattle(e);
		// Gives a one-second delay before the first shot of each battle.
		attackTimer = 1f;
	}
	
	protected override void DoUpdate()
	{
		if(!inBattle)
		{
			if(Vector2.Distance(t.position, targetPoint) < waypointRadius)
			{
				if(movingToWaypoint)
				{
					MoveToHangar();
				}
				else
				{
					MoveToWaypoint();
				}
			}
			SeperateNeighbours();
		}
		else
		{
			RotateGun();

			if(battleState == BattleState.Attacking)
			{
				// The timer only counts down while attacking, not while fleeing or patrolling.
				attackTimer -= Time.deltaTime;
				if(attackTimer < 0)
				{
					Fire();
					attackTimer = fireRate;
					battleState = BattleState.Fleeing;
					// After fleeRate seconds AttackAfterFlee puts the craft back into Attacking.
					Invoke("AttackAfterFlee", fleeRate);
				}
			}
			CheckEnemy();
		}
	}
	
	private void RotateGun()
	{
		if(enemyCraft != null)
		{
			Vector3 difference = enemyCraft.transform.position - gun.position;
			float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
			// Each frame covers 10 × deltaTime of the remaining angle, about 17% at 60 fps, so the
			// turret eases toward the enemy.
			gun.rotation = Quaternion.Slerp(gun.rotation, Quaternion.Euler(0.0f, 0.0f, rotationZ), 10 * Time.deltaTime);
		}
	}
}
