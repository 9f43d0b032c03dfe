/*
 * Connects a trigger collider to its parent SpaceCraft and reports the first opposing craft it
 * touches. doEnemyCheck latches after one report until NewEnemy re-arms it and immediately rescans
 * a radius of 2.
 */
using UnityEngine;

public class CraftTrigger : MonoBehaviour 
{
	private const string enemyTag = "EnemyTrigger";
	private const string playerTag = "PlayerTrigger";
	[HideInInspector]
	public SpaceCraft thisCraft;
	private string targetTag;
	[HideInInspector]
	public bool doEnemyCheck = true;
	
	private void Awake()
	{
		// A PlayerTrigger looks for EnemyTrigger, and any other tag looks for PlayerTrigger.
		targetTag = CompareTag(playerTag) ? enemyTag : playerTag;
	}

	private void Start()
	{
		GetCraft();
	}
	
	private void GetCraft()
	{
		thisCraft = GetComponentInParent<SpaceCraft>();
		thisCraft.AsignTrigger(this);
	}

	private void OnTriggerEnter2D(Collider2D other) 
	{
		// A contact can arrive before Start has run.
		if(thisCraft == null)
		{
			GetCraft();
		}
		
		if(doEnemyCheck && other.CompareTag(targetTag))
		{
			thisCraft.AddEnemyCraft(other.GetComponent<CraftTrigger>().thisCraft);
			doEnemyCheck = false;
		}
	}
	
	public void NewEnemy()
	{
		doEnemyCheck = true;
		
		Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, 2);
		for(int i = 0; i < cols.Length; i++)
		{
			if(cols[i].CompareTag(targetTag))
			{
				thisCraft.AddEnemyCraft(cols[i].GetComponent<CraftTrigger>().thisCraft);
				doEnemyCheck = false;
				break;
			}
		}
	}
}
