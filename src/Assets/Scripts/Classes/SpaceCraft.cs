/*
 * Base for all craft. Each unpaused frame, Update runs GetAcceleration, AddAcceleration,
 * RotateCraft, MoveForward and then the DoUpdate hook. Acceleration is divided by Mass, reduced by
 * friction and capped at MaxVelocity. The heading turns toward the velocity by at most
 * maxAngleChange × 10 degrees per second. DoDamage calls Die when hp runs out, and the trigger
 * starts battles through AddEnemyCraft. OnEnable resets hp and the target for pooled reuse.
 */
using UnityEngine;

public class SpaceCraft : MonoBehaviour 
{
	[Header("Flight")]
	public float MaxVelocity = 1;
	public float Mass = 10;
	public float Friction = 0.05f;
	public float maxAngleChange = 1;
	public bool AlternativeSpeed;
	
	[Header("Attributes")]
	public float hp = 10;
	public float fireRate = 0.5f;
	public float fleeRate = 0.3f;
	[HideInInspector]
	public Vector2 CurrentVelocity;
	protected float angle;
	protected float oldAngle = -1;
	protected Transform t;
	protected Vector2 acceleration;
	protected CraftTrigger trigger;
	protected bool inBattle;
	protected SpaceCraft enemyCraft;
	protected BattleState battleState;
	protected float currentHp;
	protected bool dead;
	
    protected enum BattleState { Attacking, Fleeing, None }
	
	private void OnEnable()
	{
		currentHp = hp;
		dead = false;
		enemyCraft = null;
		// Lining up the headings on reuse lets the firing check pass again.
		oldAngle = angle;
	}

	private void Awake()
	{
		t = transform;
	}
	
	protected virtual void GetAcceleration()
	{
		acceleration = Vector2.zero;
	}
	
	private void AddAcceleration()
    {
		CurrentVelocity += acceleration / Mass;
		// Removes a fixed fraction each frame; Friction 0.05 takes away 5%.
		CurrentVelocity -= CurrentVelocity * Friction;
		
        if(CurrentVelocity.magnitude > MaxVelocity)
	    {
		    CurrentVelocity = CurrentVelocity.normalized * MaxVelocity ;
	    }
    }
	
	private void RotateCraft()
	{
		angle = Mathf.Atan2(CurrentVelocity.y, CurrentVelocity.x) * Mathf.Rad2Deg;
		ClampAngle();
		// The clamped heading is used, not the raw velocity angle.
		t.eulerAngles = new Vector3(t.eulerAngles.x, t.eulerAngles.y, oldAngle);
    }

	protected virtual void MoveForward()
	{
		if(AlternativeSpeed)
		{
		    float vel = CurrentVelocity.magnitude;
		    float ang = oldAngle * Mathf.Deg2Rad;
		    CurrentVelocity.x = vel * Mathf.Cos(ang);
		    CurrentVelocity.y = vel * Mathf.Sin(ang);
		    t.position += (Vector3)CurrentVelocity * Time.deltaTime;
		}
		else
		{
 			// The default mode ignores the velocity's size and moves along the facing at full
 			// speed.
 			t.position += t.right * MaxVelocity * Time.deltaTime;
		}
	}

	private void Update()
	{
		if(GameManager.current.isPaused)
		{
			return;
		}
		
		GetAcceleration();
		AddAcceleration();
		RotateCraft();
		MoveForward();

		DoUpdate();
    }

	private void ClampAngle()
	{
		float rotationSpeed = (maxAngleChange * 10f * Time.deltaTime);
		if((oldAngle - angle) > 180)
		{
			// Handles wrap-around. For example, oldAngle 170 and angle -170 differ by 340, so the
			// target becomes 190 and the turn goes through 180. oldAngle can grow past ±180.
			oldAngle = Mathf.Clamp((angle + 360), (oldAngle - rotationSpeed), (oldAngle + rotationSpeed));
		}
		else if((oldAngle - angle) < -180)
		{
			oldAngle = Mathf.Clamp((angle - 360), (oldAngle - rotationSpeed), (oldAngle + rotationSpeed));
		}
		else
		{
			oldAngle = Mathf.Clamp(angle, (oldAngle - rotationSpeed), (oldAngle + rotationSpeed));
		}
	}
	
	protected virtual void DoUpdate()
	{
	}
	
	//called from bullet collide
	public void DoDamage(float amount)
	{
		currentHp -= amount;
		// Die can be reached by several hits, so overrides guard with dead.
		if(currentHp <= 0)
		{
			Die();
		}
	}
	
	protected virtual void Die()
	{
		
	}

	protected virtual void StartBattle(SpaceCraft e)
	{
		enemyCraft = e;
		inBattle = true;
		battleState = BattleState.Attacking;
	}
	
	public void AsignTrigger(CraftTrigger tr)
	{
		trigger = tr;
	}
	
	// called from trigger
	public void AddEnemyCraft(SpaceCraft e)
	{
		StartBattle(e);
	}
}
