/*
 * Plays the wave schedule of the level selected in GameData. Each wave spawns after its own wait
 * time, at a point on a circle of spawnRadius around the origin, and the wave bar follows the
 * progress. After the last wave it polls GameManager's enemy list and ends the level once the list
 * is empty. A pause stops the timer.
 */
using UnityEngine;

using System.Collections.Generic;
public class LevelManager : MonoBehaviour {

    public WaveBar waveBar;
    [Space(10)]
    public List<Level> levels = new List<Level>();

    int currentLevel = -1;		//current level to change on

    Wave[] waves;				//waves of the current level
    int currentWave;			//current wave

    int lastWave;		//last wave
    float timer;				//timer to check one wave after other	
    float waitTime;

    public float spawnRadius = 20f;

    void Start()
    {
        BeginNewLevel(GameData.current.currentLevel);		//start with the selected level
    }

    void BeginNewLevel(int lvl)
    {
        currentLevel = lvl;

        // Level numbers are 1-based, and the level needs at least one wave, because waves[0] is
        // read next.
        waves = levels[currentLevel - 1].waves.ToArray();

        currentWave = 0;
        waitTime = waves[currentWave].time;

        lastWave = waves.Length;
    }

    void Update()
    {
        if (GameManager.current.isPaused) return;		//PAUSE

        if (currentWave < lastWave )
        {
            // Each wave's time is the delay after the previous wave spawned, or after the level
            // started for the first wave.
            if (timer > waitTime)
            {
                NewWave(waves[currentWave]);
                currentWave++;
                timer = 0;

                if (currentWave < lastWave)
                {
                    waitTime = waves[currentWave].time;
                    waveBar.ChangeBar(currentWave, waves.Length);
                }
            }
            timer += Time.deltaTime;
        }
        else if (currentWave == lastWave)
        {
            // Shows the bar as full once every wave has spawned.
            waveBar.ChangeBar(1, 1);
            CheckLivingEnemies();

        }
        else
        {
            CheckLivingEnemies();
        }
    }

    void CheckLivingEnemies()
    {
        if (GameManager.current.enemyCrafts.Count == 0)
        {
            GameManager.current.LevelComplete();
            CancelInvoke();

        }
    }



    public void StopSpawning()
    {
        StopAllCoroutines();
        enabled = false;
    }

    void NewWave(Wave wave)
    {
        float xPos = 0f;
        // Positions outside 0 to 360 mean a random angle, with the int overload giving 0 to 359.
        float angle = (wave.position < 0 || wave.position > 360) ? Random.Range(0, 360) : wave.position;

        // Spawns near the left or right of the circle are pushed 3 units further out along x.
        if (angle > 140 && angle < 220)
            xPos = -3;
        else if (angle > 320 || angle < 40)
            xPos = 3;

        Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        // For example, angle 90 with radius 20 gives (0, 20). Angle 180 gives (-20, 0), which the
        // offset moves to (-23, 0).
        Vector3 position = Vector3.zero + rotation * Vector3.right * spawnRadius;
        position.x += xPos;

        Debug.DrawLine(Vector3.zero, position, Color.red, wave.time);

        SpawnEnemyCraft("EnemyA", wave.enemyA, position);
        SpawnEnemyCraft("EnemyB", wave.enemyB, position);
        SpawnEnemyCraft("EnemyC", wave.enemyC, position);
        SpawnEnemyCraft("EnemyD", wave.enemyD, position);
        SpawnEnemyCraft("EnemyE", wave.enemyE, position);
        SpawnEnemyCraft("EnemyF", wave.enemyF, position);
        SpawnEnemyCraft("EnemyG", wave.enemyG, position);

    }

    void SpawnEnemyCraft(string craftName, int amount, Vector3 position)
    {
        for (int i = 0; i < amount; i++)
        {
            // The offset builds up from one spawn to the next, so the group spreads as a random
            // walk. Each step is limited to min(amount / 2, 2.4); for example, 3 crafts step up to
            // 1.5 units.
            position += (Vector3)Random.insideUnitCircle * Mathf.Min((amount/2f), 2.4f);
            GameObject g = TrashMan.spawn(craftName, position);
            // Create must follow every spawn so the craft registers with GameManager and the level
            // can end.
            g.GetComponent<BasicEnemy>().Create();
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(Vector3.zero, spawnRadius);
    }
}
