/*
 * Keeps player progress as a single instance that persists across scenes: money, the highest
 * finished level, defence purchases, the quality setting and five hangar records. Every value
 * lives in PlayerPrefs and is copied into fields by GetData. Setters update the field and
 * PlayerPrefs together. On the first Awake a missing FirstBootUp flag triggers ResetData, which
 * seeds the defaults and reloads. Hangar methods take hangar numbers 1 to 5, which map to array
 * index hangar - 1 and to key suffixes _1 to _5.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    //main data, like earth health, money
    //keep track of hangar en defence status, amount of craft, buildings, hull, damage, rebuildlevel

    //all data in PlayerPrefs for easy and quick storage

    [Header("LevelData")]
    public int currentLevel = 1;
    /// <summary>
    /// When true, ResetData seeds 150000 money and level 30 instead of the normal defaults.
    /// </summary>
    bool debug;
    public int heighestSuccesLevel;

    [Header("GameData")]
    public float earthHealth = 100;
    public int spaceMoney;                  //amount of money
    //buildings
    public int earthShield;
    public int instantRebuild;
    public int moonCannon;

    int quality;

    [Header("HangarData")]
    public HangarStats[] hangarStats = new HangarStats[5];

    //References
    static GameData _current;
    /// <summary>
    /// Finds an existing instance or creates one, and marks it to survive scene loads. AddComponent
    /// runs Awake at once while _current is still null, so a created instance loads its data there.
    /// </summary>
    public static GameData current
    {
        get
        {
            if (_current == null)
            {
                _current = FindObjectOfType<GameData>();
                if (_current == null)
                {
                    GameObject go = new GameObject("GameData");
                    _current = go.AddComponent<GameData>();
                }
                DontDestroyOnLoad(_current.gameObject);
            }
            return _current;
        }
    }

    private void Awake()
    {
        if (_current == null)
        {
            _current = this;
            DontDestroyOnLoad(this);

            DoStart();
        }
        else if (this != _current)
        {
            // Copies arriving with a later scene remove themselves, so only the first instance
            // stays.
            Destroy(gameObject);
        }


    }

    void DoStart()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // GetInt returns 0 for a missing key, so a fresh install always seeds the defaults first.
        if (PlayerPrefs.GetInt("FirstBootUp") == 0)
        {
            FirstBootUp();
        }

        GetData();
    }
    public void GetData()
    {
        //get data from playerprefs
        GetInternHangarStats();
        GetGameData();
    }

    public void ResetData()
    {
        // Wipes every key, including star ratings, hangar states and craft counts, which then read
        // as 0 (empty hangar, no craft).
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("FirstBootUp", 1);

        PlayerPrefs.SetInt("spaceMoney", 1500);
        PlayerPrefs.SetInt("heighestSuccesLevel", 0);

        if (debug)
        {
            PlayerPrefs.SetInt("spaceMoney", 150000);
            PlayerPrefs.SetInt("heighestSuccesLevel", 30);

        }

        //set hangarstates
        //hangarstates 0 = empty, 1 = fighter, 2 = bomber, 3 = defender stored in playerpref
        //upgrade levels
        //upgrade levels from 1 to 5 (level 1 is base level)
        for (int i = 1; i < 6; i++)     //5 Hangers
        {
            //hangarLevels
            PlayerPrefs.SetInt("HangarHullLevel_" + i, 1);
            PlayerPrefs.SetInt("HangarDamageLevel_" + i, 1);
            PlayerPrefs.SetInt("HangarRebuildLevel_" + i, 1);
        }
        // Devices reporting less than 1024 MB of memory start on quality 0; all others start on 1.
        quality = (SystemInfo.systemMemorySize < 1024) ? 0 : 1;       
        PlayerPrefs.SetInt("Quality", quality);

        GetData();
    }

    //Set Data
    void FirstBootUp()
    {
        ResetData();
        PlayerPrefs.SetInt("FirstBootUp", 1);
    }
    void GetGameData()
    {
        spaceMoney = PlayerPrefs.GetInt("spaceMoney");
        heighestSuccesLevel = PlayerPrefs.GetInt("heighestSuccesLevel");

        earthShield = PlayerPrefs.GetInt("earthShield");
        instantRebuild = PlayerPrefs.GetInt("instantRebuild");
        moonCannon = PlayerPrefs.GetInt("moonCannon");

        quality = PlayerPrefs.GetInt("Quality");
    }


    //Hangar Data
    void GetInternHangarStats()
    {
        for (int i = 1; i < 6; i++)
        {
            int index = i - 1;

            // The keys, including the HangarFighers_ spelling, must stay identical to those used
            // by the Add and Set methods, or saved values will not load.
            hangarStats[index].hangarState = PlayerPrefs.GetInt("HangarState_" + i);
            hangarStats[index].fighterAmount = PlayerPrefs.GetInt("HangarFighers_" + i);
            hangarStats[index].bomberAmount = PlayerPrefs.GetInt("HangarBombers_" + i);
            hangarStats[index].defenderAmount = PlayerPrefs.GetInt("HangarDefenders_" + i);
            hangarStats[index].hullLevel = PlayerPrefs.GetInt("HangarHullLevel_" + i);
            hangarStats[index].damageLevel = PlayerPrefs.GetInt("HangarDamageLevel_" + i);
            hangarStats[index].rebuildLevel = PlayerPrefs.GetInt("HangarRebuildLevel_" + i);
        }
    }

    //hangar 
    public int GetFigherAmount(int hangar)
    {
        return hangarStats[hangar - 1].fighterAmount;
    }
    /// <summary>
    /// Adds amount and caps the total at 9; for example, 8 + 3 is stored as 9.
    /// </summary>
    public void AddFighter(int hangar, int amount)     //After battle and when bought
    {
        hangarStats[hangar - 1].fighterAmount += amount;
        if (hangarStats[hangar - 1].fighterAmount > 9)
        {
            hangarStats[hangar - 1].fighterAmount = 9;
            Debug.LogWarning("More than 9 fighers where added, find out why");
        }
        PlayerPrefs.SetInt("HangarFighers_" + hangar, hangarStats[hangar - 1].fighterAmount);
    }

    public int GetBomberAmount(int hangar)
    {
        return hangarStats[hangar - 1].bomberAmount;
    }
    /// <summary>
    /// Adds one bomber, capped at 7. The defender cap below is 4.
    /// </summary>
    public void AddBomber(int hangar)     //After battle
    {
        hangarStats[hangar - 1].bomberAmount++;
        if (hangarStats[hangar - 1].bomberAmount > 7)
        {
            hangarStats[hangar - 1].bomberAmount = 7;
            Debug.LogWarning("More than 7 bombers where added, find out why");
        }
        PlayerPrefs.SetInt("HangarBombers_" + hangar, hangarStats[hangar - 1].bomberAmount);
    }

    public int GetDefenderAmount(int hangar)
    {
        return hangarStats[hangar - 1].defenderAmount;
    }
    public void AddDefender(int hangar)     //After battle
    {
        hangarStats[hangar - 1].defenderAmount++;
        if (hangarStats[hangar - 1].defenderAmount > 4)
        {
            hangarStats[hangar - 1].defenderAmount = 4;
            Debug.LogWarning("More than 4 defenders where added, find out why");
        }
        PlayerPrefs.SetInt("HangarDefenders_" + hangar, hangarStats[hangar - 1].defenderAmount);
    }

    public int GetHangarState(int hangar)
    {
        return hangarStats[hangar-1].hangarState;
    }
    public void SetHangarState(int hangar, int state)
    {
        hangarStats[hangar - 1].hangarState = state;
        PlayerPrefs.SetInt("HangarState_" + hangar, state);
    }
    /// <summary>
    /// Returns the count for the craft type stored in the hangar (1 fighter, 2 bomber, 3 defender),
    /// and -1 for an empty hangar or any other state.
    /// </summary>
    public int GetCraftAmount(int hangar)
    {
        int hangerState = hangarStats[hangar - 1].hangarState;

        int amount = -1;
        if (hangerState == 1)
        {
            amount = GetFigherAmount(hangar);
        }
        else if (hangerState == 2)
        {
            amount = GetBomberAmount(hangar);
        }
        else if (hangerState == 3)
        {
            amount = GetDefenderAmount(hangar);
        }
        return amount;
    }

    //defence
    public int GetEarthShieldState()
    {
        return earthShield;
    }
    public int GetInstantRebuildState()
    {
        return instantRebuild;
    }
    public int GetEarthMoonCannonState()
    {
        return moonCannon;
    }
    /// <summary>
    /// Defence purchases are one-way flags: 1 means bought, and no method here clears them apart
    /// from ResetData.
    /// </summary>
    public void SetEarthShield()
    {
        PlayerPrefs.SetInt("earthShield", 1);
        earthShield = 1;
    }
    public void SetInstantRebuild()
    {
        PlayerPrefs.SetInt("instantRebuild", 1);
        instantRebuild = 1;
    }
    public void SetMoonCannon()
    {
        PlayerPrefs.SetInt("moonCannon", 1);
        moonCannon = 1;
    }

    //money
    public void SetMoney(int change)
    {
        spaceMoney += change;
        PlayerPrefs.SetInt("spaceMoney", spaceMoney);
    }
    public int GetMoney()
    {
        return spaceMoney;
    }

    //hangars upgrade
    public void IncreaseHullLevel(int hangar)
    {
        hangarStats[hangar - 1].hullLevel++;
        PlayerPrefs.SetInt("HangarHullLevel_" + hangar, hangarStats[hangar - 1].hullLevel);
    }
    public void IncreaseDamageLevel(int hangar)
    {
        hangarStats[hangar - 1].damageLevel++;
        PlayerPrefs.SetInt("HangarDamageLevel_" + hangar, hangarStats[hangar - 1].damageLevel);
    }
    public void IncreaseRebuildLevel(int hangar)
    {
        hangarStats[hangar - 1].rebuildLevel++;
        PlayerPrefs.SetInt("HangarRebuildLevel_" + hangar, hangarStats[hangar - 1].rebuildLevel);
    }

    public int GetHullLevel(int hangar)
    {
        return hangarStats[hangar - 1].hullLevel;
    }
    public int GetDamageLevel(int hangar)
    {
        return hangarStats[hangar - 1].damageLevel;
    }
    public int GetRebuildLevel(int hangar)
    {
        return hangarStats[hangar - 1].rebuildLevel;
    }

    /// <summary>
    /// Both records only ever rise. Finishing level 4 with 2 stars stores 2, and a later 1-star run
    /// leaves it at 2.
    /// </summary>
    public void FinishLevel(int lvl, int stars)
    {
        if (lvl > heighestSuccesLevel)
        {
            heighestSuccesLevel = lvl;
            PlayerPrefs.SetInt("heighestSuccesLevel", heighestSuccesLevel);
        }
        int oldStars = PlayerPrefs.GetInt("LevelComplete" + lvl);
        if (stars > oldStars)
        {
            PlayerPrefs.SetInt("LevelComplete" + lvl, stars);
        }
    }

    public int GetStars()
    {
        // Returns 0 when the current level has never been finished.
        return PlayerPrefs.GetInt("LevelComplete" + currentLevel);
    }

    public int GetQuality()
    {
        return quality;
    }

    public void SetQuality(bool state)
    {
        quality = (state) ? 1 : 0;
        PlayerPrefs.SetInt("Quality", quality);
    }

}
