/*
 * Player craft owned by a Hangar. Out of battle it flies between a waypoint and the hangar and
 * pushes away from nearby hangar crafts. It fights enemies handed in by its CraftTrigger.
 * GetAcceleration steers toward targetPoint when idle, toward the enemy while Attacking, and
 * straight ahead while Fleeing. A shot needs attackTimer below zero and the hull heading caught up
 * with the steering angle, after which the craft flees for fleeRate. A new waypoint during battle
 * disengages it: enemies near the path are ignored until ClearIgnoreList runs. AddToHangar must be
 * called before the idle code runs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
 
public class EarthCraft : SpaceCraft 
{
	public bool debuging = false;
	protected Hangar hangar;

	public Transform[] guns;
	protected Vector3 waypoint;
	protected Vector3 pointOffset;
	protected Vector2 targetPoint;
	
	[Header("Buddies")]
    public float NeighbourRadius = 0.3f;
    public float SeperationForce = 2f;

	protected int enemyLayerMask;

	protected float attackTimer;
	
	public float[] hpList;

	protected bool movingToWaypoint = true;
	protected float waypointRadius = 0.3f;

	public float[] damageList;
	private List<GameObject> ignoreEnemies = new List<GameObject>();
	protected float damage = 5;

	private void Start()
	{
		// A single-bit mask, so the overlap search in MoveToWaypoint sees only the EnemyCraft
		// layer.
		enemyLayerMask = 1 << LayerMask.NameToLayer("EnemyCraft");
		// A random offset of up to 0.2 units keeps crafts from stacking on the same target point.
		pointOffset = ((Vector3)Random.insideUnitCircle) * 0.2f;
	}

	public void SetStats(int dam, int hull)
	{
		// Both lists are indexed by upgrade level, so the levels must be within the arrays.
		hp = hpList[hull];
		currentHp = hp;
		damage = damageList[dam];
	}
	
	public void AddToHangar(Hangar _hangar)
	{
		hangar = _hangar;
	}
	
	protected void Disassemble()
	{
		enemyCraft = null;
		inBattle = false;
		// Clears battle state and turns the trigger's enemy check back on, so a pooled craft
		// starts fresh.
		trigger.doEnemyCheck = true;
		battleState = BattleState.Attacking;
		string[] explodeSounds = new string[]{"ExplSml1","ExplSml2","ExplSml3"};
		SoundManager.instance.PlayFx(explodeSounds[Random.Range(0, explodeSounds.Length)], 0.35f);
	}
	
	protected override void GetAcceleration()
	{
		base.GetAcceleration();
		if(!inBattle)
		{
			// Desired velocity minus current velocity, a steering force that AddAcceleration
			// scales by Mass.
			acceleration += (targetPoint - (Vector2)t.position).normalized * MaxVelocity - CurrentVelocity;
		}
		else
		{
			if(battleState == BattleState.Attacking)
			{
				// With no enemy the craft steers toward the world origin.
				Vector3 _enemyPos = enemyCraft == null ? Vector3.zero : enemyCraft.transform.position;
				acceleration += ((Vector2)_enemyPos - (Vector2)t.position).normalized * MaxVelocity - CurrentVelocity;
			}
			else if(battleState == BattleState.Fleeing)
			{
				// Pushes along its facing ten times harder; AddAcceleration still caps speed at
				// MaxVelocity.
				acceleration += (Vector2)t.right * MaxVelocity * 10f - CurrentVelocity;
			}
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
			TrashMan.spawn("Figher_Bullet", guns[i].position, t.rotation).GetComponent<Bullet>().Fire(damage);
		}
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
			if(battleState == BattleState.Attacking)
			{
				if(attackTimer < 0)
				{
					if(debuging)
					{
						Debug.DrawLine(t.position, enemyCraft.transform.position, Color.magenta);
						Debug.Log(oldAngle - angle);
					}
					// Fires only when the clamped heading equals the raw angle or differs by a
					// multiple of 360. For example, oldAngle 370 and angle 10 give 360 % 360 == 0.
					if(oldAngle - angle == 0 || (oldAngle - angle) % 360 == 0 || (oldAngle - angle) % -360 == 0)
					{
						Fire();
						attackTimer = fireRate;
						battleState = BattleState.Fleeing;
						Invoke("AttackAfterFlee", fleeRate);
					}
				}
			}
			CheckEnemy();
		}
		// The countdown runs every frame, including outside battle.
		attackTimer -= Time.deltaTime;
	}
	
	protected void CheckEnemy()
	{
		if(enemyCraft == null)
		{
			inBattle = false;
			battleState = BattleState.Attacking;
			trigger.NewEnemy();
		}
		// A pooled enemy may be inactive but not null, so both cases drop the target and ask the
		// trigger for another.
		if(enemyCraft && !enemyCraft.gameObject.activeSelf)
		{
			enemyCraft = null;
			inBattle = false;
			battleState = BattleState.Attacking;
			trigger.NewEnemy();
		}
	}
	
	protected void AttackAfterFlee()
	{
		battleState = BattleState.Attacking;
		if(enemyCraft == null)
		{
			inBattle = false;
			battleState = BattleState.Attacking;
			trigger.NewEnemy();
		}
	}

	protected void SeperateNeighbours()
    {
        Vector3 correction = Vector3.zero;
        // The list includes this craft, but its own offset is zero and adds nothing.
        foreach(EarthCraft c in hangar.crafts)
        {
            if(Vector3.Distance(c.transform.position, t.position) < NeighbourRadius)
            {
                correction += (c.transform.position - t.position);
            }
        }

        // The negated sum moves the craft away from its neighbours. For example, a neighbour at
        // (0.1, 0) with force 2 and dt 0.02 moves this craft -0.004 in x.
        correction *= -1f * (SeperationForce * Time.deltaTime);
		
        t.position += correction;
    }
	
	protected override void Die()
	{
		if(!dead)
		{
			dead = true;
			Disassemble();
			TrashMan.spawn("SmallExplosion", t.position, default(Quaternion));
			// The hangar reference is cleared after hand-back, so a reused craft needs AddToHangar
			// again.
			hangar.DestroyCraft(this.gameObject);
			hangar = null;
		}
	}
	
	protected override void StartBattle( SpaceCraft e )
	{
		if(!ignoreEnemies.Contains(e.gameObject))
		{
			base.StartBattle(e);
		}
	}
	
	protected void MoveToHangar()
	{
		targetPoint = hangar.transform.position + pointOffset;
		movingToWaypoint = false;
	}
	
	protected void MoveToWaypoint()
	{
		if(inBattle)
		{
			// The distance is capped at 16 and halved, so the search radius is at most 8.
			float distance = Mathf.Min(Vector2.Distance(t.position, waypoint), 16);
			distance /= 2;
			Collider2D[] cols = Physics2D.OverlapCircleAll(t.position, distance, enemyLayerMask, -1, 1);
			if(cols.Length > 0)
			{
				foreach(Collider2D c in cols)
				{
					ignoreEnemies.Add(c.gameObject);
				}
				// Ignore time is the time to cover that radius; for example, 8 / MaxVelocity 1
				// gives 8 s.
				var time = distance / MaxVelocity;
				Invoke("ClearIgnoreList", time);
				
				enemyCraft = null;
				inBattle = false;
				battleState = BattleState.Attacking;
			}
		}
		targetPoint = waypoint + pointOffset;
		movingToWaypoint = true;
	}
	
	protected void ClearIgnoreList()
	{
		ignoreEnemies.Clear();
		// After the list empties, the trigger is asked for a fresh target.
		trigger.NewEnemy();
	}
	
	public void NewWaypoint(Vector3 point)
	{
		waypoint = point;
		MoveToWaypoint();
	}
	
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(transform.position, NeighbourRadius);
	}
}
