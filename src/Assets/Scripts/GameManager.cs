/*
 * Runs one battle scene, reachable through the static current field set in Awake. It keeps the
 * list of live enemy transforms that LevelManager polls to detect the level's end. It counts kills
 * and adds money per kill according to the enemy's name. It also routes damage to Earth or its
 * shield, handles pause and timeScale, and shows the score panel a second after the level ends. On
 * level 1 it opens the tutorial and starts paused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

    public static GameManager current;

    public GameObject scorePanel;
    public HpBar earthBar;

    bool isGameOver;

    public bool isPaused;

    public EarthShield earthShield;
    public bool invulnerable;
    public GameObject pauzePanel;

    public Camera guiCamera;
    public GameObject tutorialObject;
    [HideInInspector]
    public List<Transform> enemyCrafts = new List<Transform>();

    int currentMoneyAmount;
    int totalKills;

    void Awake()
    {
        current = this;
    }

    void Start()
    {
        if (GameData.current.currentLevel == 1)
        {
            tutorialObject.SetActive(true);
            // Freezes the game until the tutorial is dismissed. isPaused must stay in step so
            // LevelManager waits as well.
            Time.timeScale = 0f;
            isPaused = true;
        }
        else
        {
            tutorialObject.SetActive(false);
        }
   
    }
    public void AddEnemy(Transform t)
    {
        enemyCrafts.Add(t);
    }
    /// <summary>
    /// Every removal counts as a kill; BasicEnemy.Disassemble calls this on death.
    /// </summary>
    public void RemoveEnemy(Transform t)
    {
        enemyCrafts.Remove(t);
        AddKill();
    }

    public void LevelComplete()
    {
        isGameOver = true;
        Invoke("ActivateScorePanel", 1.0f);
    }
    void ActivateScorePanel()
    {
        scorePanel.SetActive(true);
    }

    public void GameOver()
    {
        isGameOver = true;
        Invoke("ActivateScorePanel", 1.0f);
    }

    /// <summary>
    /// While invulnerable, damage goes to the shield instead of Earth. After game over or level
    /// end, Earth takes no further damage.
    /// </summary>
    public void DamageEarth(float amount)
    {
        if(invulnerable)
        {
            earthShield.Hurt(amount);
        }
        else if(!isGameOver)
        {
            earthBar.DoDamage(amount);
        }
    }



    public Coroutine _sync()
    {
        return StartCoroutine(PauseRoutine());
    }

    /// <summary>
    /// Yields until isPaused turns false, then waits one more end of frame.
    /// </summary>
    public IEnumerator PauseRoutine()
    {
        while (isPaused)
            {
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForEndOfFrame();
    }

    void AddKill()
    {
        totalKills++;
    }

    public int GetKills()
    {
        return totalKills;
    }

    public void DoPause()
    {
        isPaused = !isPaused;
       // timeScale and isPaused are toggled together so physics time and the LevelManager wave
       // timer stop at the same moment.
       Time.timeScale = (isPaused) ? 0 : 1;

        pauzePanel.SetActive(isPaused);
    }

    public void ConfirmKill(GameObject enemy)
    {
        // Maps the world position through the main camera to the screen, then into the GUI
        // camera's world, so the money popup appears over the dead craft. z is zeroed to place the
        // popup on the GUI plane.
        Vector3 screenpos = Camera.main.WorldToScreenPoint(enemy.transform.position);
        Vector3 guiPos = guiCamera.ScreenToWorldPoint(screenpos);
        guiPos.z = 0;

        // Matching is by exact object name, so spawned enemies must keep names like EnemyA. Any
        // other name, such as EnemyF or EnemyG, earns nothing.
        if (enemy.name == "EnemyA")
        {
            currentMoneyAmount +=10;
            TrashMan.spawn("GainMoney_A", guiPos);
        }
        else if (enemy.name == "EnemyB")
        {
            currentMoneyAmount += 20;
            TrashMan.spawn("GainMoney_B", guiPos);
        }
        else if (enemy.name == "EnemyC")
        {
            currentMoneyAmount += 45;
            TrashMan.spawn("GainMoney_C", guiPos);
        }
        else if (enemy.name == "EnemyD")
        {
            currentMoneyAmount += 75;
            TrashMan.spawn("GainMoney_D", guiPos);
        }
        else if (enemy.name == "EnemyE")
        {
            currentMoneyAmount += 100;
            TrashMan.spawn("GainMoney_E", guiPos);
        }
    }

    public int GetMoneyAmount()
    {
        return currentMoneyAmount;
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            // On regaining focus the game resumes only if it was not paused by the player.
            Time.timeScale = isPaused ? 0 : 1;
        }
        else
        {
            Time.timeScale = 0;
        }
    }
}
