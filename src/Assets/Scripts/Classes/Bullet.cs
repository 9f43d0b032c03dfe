/*
 * Moves a pooled projectile along its local x axis each unpaused frame, and when its lifetime runs
 * out or it touches a collider carrying its opponent's tag, spawns end particles and despawns
 * itself through TrashMan. Its own tag picks the opponent: EnemyBullet hits Player, any other tag
 * hits Enemy. Fire is called right after spawning to set damage and restart the lifetime.
 */
using RTS_Cam;
using UnityEngine.AI;
using UnityEngine;
using UnityEngine.UI;

public class Bullet : MonoBehaviour
{
	public float speed = 3f;
	public float damage = 5f;
	public float lifeTime = 2f;
	public Transform[] particlePositions;
	public string endParticleName = "Bubble_Blue";
	private float timer;
	private string enemyTag;
	private Transform t;
	public bool attackEarth;
	
	private void Awake()
	{
		t = transform;
		CheckTag();
	}
	
	private void OnEnable()
	{
		// Bullets come back from the pool, so the countdown restarts on each enable.
		timer = lifeTime;
	}
	
	public void Fire( float d )
	{
		damage = d;
		timer = lifeTime;
	}
	
	private void CheckTag()
	{
		if(gameObject.CompareTag("Untagged"))
		{
			Debug.LogWarning("Bullets cannot be untagged");
		}
		
		if(gameObject.CompareTag("EnemyBullet"))
		{
			enemyTag = "Player";
		}
		else
		{
			enemyTag = "Enemy";
		}
	}
	
	private void Update()
	{
		if(GameManager.current.isPaused)
		{
			return;
		}
		
		t.Translate(Vector3.right * Time.deltaTime * speed);
		timer -= Time.deltaTime;
		if(timer < 0)
		{
			KillThis();
		}
	}
	
	private void KillThis()
	{
		// Earth takes damage only when the bullet expires; on a collision hit the timer is still
		// positive.
		if(attackEarth && timer < 0)
		{
			GameManager.current.DamageEarth(damage);
		}

		if(particlePositions.Length > 0)
		{
			for(int i = 0; i < particlePositions.Length; i++)
			{
				TrashMan.spawn(endParticleName, particlePositions[i].position, default(Quaternion));
			}
		}
		else
		{
			TrashMan.spawn(endParticleName, t.position, default(Quaternion));
		}
		TrashMan.despawn(t.gameObject);
	}
	
	private void OnTriggerEnter2D(Collider2D other) 
	{
		if(other.CompareTag(enemyTag))
		{
			// The other object must carry a SpaceCraft component.
			other.GetComponent<SpaceCraft>().DoDamage(damage);
			KillThis();
		}
    }
}
