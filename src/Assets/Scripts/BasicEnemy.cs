/*
 * Steers an enemy craft and handles its death. Outside battle it flies toward targetPoint or its
 * random attackPoint, slowing inside slowRadius, with a small cohesion and separation push from
 * nearby enemies. In battle it chases the opposing craft or flies straight ahead to flee. Create
 * must run after each spawn: it sets the layer mask, registers the craft with GameManager and
 * picks attackPoint. DoUpdate refreshes the buddy list on an interval, GetAcceleration reads it,
 * and Die unregisters the craft, counts the kill and returns it to the pool.
 */
using UnityEngine;

using System.Collections.Generic;
public class BasicEnemy : SpaceCraft
{
    [Header("Enemy Attributes")]
    public bool ignorePlayer;
    public bool ignoreEarth;
    [Header("Enemy settings")]
    public Transform[] guns;
    /// <summary>
    /// Set while flying at Earth and cleared only by Disassemble; nothing in this class sets it.
    /// </summary>
    protected bool inEarthIgnorePlayer;
    /// <summary>
    /// Once true, StartBattle refuses every fight until the craft is disassembled.
    /// </summary>
    protected bool attackingEarth;

    /// <summary>
    /// Stays at the origin unless a subclass moves it; all the arrival radii are measured from
    /// here.
    /// </summary>
    protected Vector2 targetPoint = Vector2.zero;
    /// <summary>
    /// Chosen once in Create, within randomEarthRadius of the origin, so crafts in a wave spread
    /// their approach.
    /// </summary>
    protected Vector2 attackPoint = Vector2.zero;
    public float slowRadius = 4f;
    public float stopRadius = 2.6f;
    public float earthAttackRadius = 3f;
    public float randomEarthRadius = 1.6f;

    float intervalCounter;

    [Header("Buddies")]
    public float SeperationForce = 2f;        //force value of buddy seperation
    float buddyInterval = 1f;        //interval for calculating buddies
    public float buddyRadius = 0.5f;        // wwith this radius new buddies are added each time they are in this radius
    List<BasicEnemy> buddies = new List<BasicEnemy>();

    /// <summary>
    /// -1 hits every layer; Create narrows it to the EnemyCraft layer before any buddy query runs.
    /// </summary>
    int layerMask = -1;

    public void Create()
    {
        //set layermask
        layerMask = 1 << LayerMask.NameToLayer("EnemyCraft");

        // Each craft gets its own refresh rate, so a wave spawned together does not recompute
        // buddies on the same frames.
        buddyInterval = Random.Range(0.8f, 1.1f);
        GameManager.current.AddEnemy(t);
        attackPoint = Random.insideUnitCircle * randomEarthRadius;
    }

    /// <summary>
    /// Resets battle and buddy state before despawn so the pooled object starts clean when it is
    /// spawned again. RemoveEnemy also counts the kill in GameManager.
    /// </summary>
    protected virtual void Disassemble()
    {
        GameManager.current.RemoveEnemy(t);
        enemyCraft = null;
        inBattle = false;
        inEarthIgnorePlayer = false;
        battleState = BattleState.None;
        trigger.doEnemyCheck = true;

        buddies.Clear();
        attackingEarth = false;

        ConfirmMe();
    }

    protected virtual void ConfirmMe()
    {
        GameManager.current.ConfirmKill(gameObject);
    }

    /// <summary>
    /// Adds steering to the acceleration the base class has already computed. Nothing is added when
    /// ignoreEarth is set and there is no battle.
    /// </summary>
    protected override void GetAcceleration ()
    {
        base.GetAcceleration();
        if (!inBattle)
        {
            if (!ignoreEarth)
            {
                Vector2 _target;
                float dist = Vector3.Distance(t.position, targetPoint);
                // Beyond slowRadius the craft heads for its own attackPoint; inside it, it homes
                // on targetPoint.
                _target = (dist < slowRadius) ? targetPoint : attackPoint;

                Vector2 desiredVelocity = (_target - (Vector2)t.position).normalized;

                // Flocking is applied only while the craft is still approaching, so crafts
                // settling near Earth are not pushed around.
                if (dist > slowRadius)      //vanaf de slowRadius hou je er rekening mee dat andere bassic-enemies rekening moeten houden met de speler
                {
                    acceleration += GetBuddySeparation();
                }

                if (dist < stopRadius)
                {
                    // Desired speed becomes effectively zero, so the final acceleration term
                    // cancels the current velocity and brakes the craft.
                    desiredVelocity *= 0.00001f;
                }
                else if(dist < slowRadius)
                {
                    // Speed falls off linearly between the two radii. With slowRadius 4,
                    // stopRadius 2.6 and dist 3.3, the factor is 0.7 / 1.4 = 0.5, which gives half
                    // of MaxVelocity.
                    desiredVelocity = desiredVelocity * MaxVelocity * ((dist - stopRadius) / (slowRadius - stopRadius));      //laatste stukje zorgt dat er gradueel steeds minder versnelling is
                }
                else
                {
                    desiredVelocity *= MaxVelocity;
                }


                // earthAttackRadius (3) lies between the stop and slow radii, so the craft is
                // marked as attacking Earth shortly before it halts.
                if (dist < earthAttackRadius)
                {
                    attackingEarth = true;
                }

                // Steering force is the desired velocity minus the current velocity.
                acceleration += desiredVelocity - CurrentVelocity;
            }
        }
        else
        {
            if (battleState == BattleState.Attacking)
            {
                // Reads enemyCraft without a null check, so an Attacking state needs enemyCraft to
                // be set.
                Vector3 targetPosition = enemyCraft.transform.position;

                acceleration += ((Vector2)targetPosition - (Vector2)t.position).normalized * MaxVelocity - CurrentVelocity;
            }

            else if (battleState == BattleState.Fleeing)
            {
                // Flees along the craft's own facing at ten times MaxVelocity instead of away from
                // the opponent.
                acceleration += (Vector2)t.right * MaxVelocity*10f - CurrentVelocity;
            }


        }
    }

    #region Boids
    /// <summary>
    /// Returns a unit vector toward the average position of the buddies. Null entries are skipped
    /// in the sum but still counted in the divisor.
    /// </summary>
    Vector2 GetCohesion()
    {
        Vector2 cohesion = Vector2.zero;

        foreach (BasicEnemy b in buddies)
        {
            if (b != null)
                cohesion += (Vector2)b.t.position;
        }

        cohesion /= buddies.Count;

        return (cohesion - (Vector2)t.position).normalized;	//update acceleration
    }

    /// <summary>
    /// Sums the offsets to each buddy and negates the total, so the push points away from the group
    /// and grows with distance and with buddy count.
    /// </summary>
    Vector2 GetSeperation()
    {
        Vector2 seperation = Vector2.zero;

        foreach (BasicEnemy b in buddies)
        {
            if (b != null)
                seperation += (Vector2)b.t.position - (Vector2)t.position;
        }

        return seperation * -1;
    }

    Vector2 GetBuddySeparation()
    {
        // Cohesion is weighted 0.05 and separation 0.12, so separation outweighs cohesion.
        return (GetCohesion() * 0.05f) + (GetSeperation() * 0.12f);
    }
    #endregion




    protected override void StartBattle(SpaceCraft e)
    {
        // base.StartBattle is reached only when the craft does not ignore the player and is not
        // already attacking Earth; otherwise any target is dropped.
        if(!ignorePlayer)
        {
            if (!attackingEarth)
            {
                base.StartBattle(e);
            }
            else
            {
                enemyCraft = null;
            }
            }
        else
        {
            enemyCraft = null;
        }
    }

    protected override void DoUpdate()
    {
        base.DoUpdate();

        intervalCounter += Time.deltaTime;
        if (intervalCounter > buddyInterval)
        {
            // Rebuilds the list roughly once per buddyInterval seconds rather than every frame.
            CalculateBuddies();
            intervalCounter = 0;
        }
    }

    void CalculateBuddies()
    {
        buddies.Clear();
        // Finds every collider on the EnemyCraft layer within buddyRadius of the craft.
        Collider2D[] others = Physics2D.OverlapCircleAll(t.position, buddyRadius, layerMask);

        for (int i = 0; i < others.Length; i++)
        {
            // GetComponent returns null for colliders without a BasicEnemy. Those nulls go into
            // the list, and the null checks in GetCohesion and GetSeperation skip them.
            AddBuddy(others[i].GetComponent<BasicEnemy>());
        }
    }

    /// <summary>
    /// Drops inactive buddies and any closer than 2 units, then moves the transform directly away
    /// from the rest. The move is scaled by SeperationForce and deltaTime and bypasses
    /// acceleration.
    /// </summary>
    void SeperateNeighbours()
    {
        Vector3 seperateVector = Vector3.zero;

        List<BasicEnemy> toRemoveBuddies = new List<BasicEnemy>();
        foreach(BasicEnemy b in buddies)
        {
            if(!b.gameObject.activeSelf)
            {
                toRemoveBuddies.Add(b);
            }
            else if(Vector3.Distance(b.transform.position, t.position) < 2)         //optional
            {
                toRemoveBuddies.Add(b);
            }
        }

        foreach(BasicEnemy b in toRemoveBuddies)
        {
            buddies.Remove(b);
        }
        //Draw rays between neighbours
        foreach (BasicEnemy b in buddies)
        {
            seperateVector += b.transform.position - t.position;
            Debug.DrawLine(t.position, b.transform.position, Color.blue);
        }
        seperateVector *= -1 * SeperationForce * Time.deltaTime;
        t.position += seperateVector;
    }

    protected void AddBuddy(BasicEnemy e)
    {
        buddies.Add(e);
    }

    protected void RemoveBuddy(BasicEnemy e)
    {
        buddies.Remove(e);
    }

    void OnDrawGizmosSelected()
    {
        if (!ignoreEarth)
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawWireSphere(targetPoint, slowRadius);

            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(targetPoint, stopRadius);

            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(targetPoint, earthAttackRadius);

            Gizmos.color = Color.magenta;
            Gizmos.DrawWireSphere(targetPoint, randomEarthRadius);

            Gizmos.DrawWireSphere(transform.position, buddyRadius);
        }
    }

    protected override void Die()
    {
        // The dead flag makes a second hit within the same life do nothing, so a kill is never
        // counted or despawned twice.
        if (!dead)
        {
            dead = true;
            // Runs before despawn because ConfirmKill reads this object's name and position.
            Disassemble();

            Explode();
            PlayExplodeSound();

            TrashMan.despawn(gameObject);
        }

    }

    protected virtual void PlayExplodeSound()
    {
        string[] explodeSounds = { "ExplSml1", "ExplSml2", "ExplSml3" };

        // Int Random.Range excludes its upper bound, so it picks index 0, 1 or 2.
        SoundManager.instance.PlayFx(explodeSounds[Random.Range(0, explodeSounds.Length)],0.35f);


    }
    protected virtual void Explode()
    {
        TrashMan.spawn("SmallExplosion", t.position);
    }
}
