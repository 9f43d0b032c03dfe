using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class VideoAdManager : MonoBehaviour
{
    public GameObject playVideoButton;

    public GameObject getRewardScreen;

    int thisDay, thisMonth, thisYear;

    bool canShowAd;

    void Awake()
    {
        playVideoButton.SetActive(false);
        getRewardScreen.SetActive(false);
    }

	// Use this for initialization
	void Start () {
        CheckDate();
        
        //if no internet connection or ad is not ready, the button will not be visible 
        if(this.canShowAd)
        {
            
            if (!Advertisement.isInitialized)
            {
                Advertisement.Initialize("GAME_ID_PLACEHOLDER", false);
            }
            StartCoroutine(ShowButtonWhenReady());

     
        }
	}
	

    void CheckDate()
    {
        thisDay = System.DateTime.Now.Day;
        thisMonth = System.DateTime.Now.Month;
        thisYear = System.DateTime.Now.Year;

        int day = PlayerPrefs.GetInt("lastDay", 0);
        int month =PlayerPrefs.GetInt("lastMonth", 0);
        int year = PlayerPrefs.GetInt("lastYear", 0);

        Debug.Log(thisDay);
        Debug.Log(thisMonth);
        Debug.Log(thisYear);

        Debug.Log("---");

        Debug.Log(day);
        Debug.Log(month);
        Debug.Log(year);



        if (year == 0)              //0 is the value for undefined
        {
            canShowAd = true;       //no playerpref set for the years of last

            return;

        }

        //if this year is after the last the ad playing year, return true
         if (year < thisYear)        //lower values are older, less recent so, -> advertisment play
        {
            canShowAd = true;
            return;
        }

        //if it's still the same year, we can check for the month
        if (month < thisMonth)
        {
            canShowAd = true;
            return;
        }

        //if it's still the same month, we can check for the day
        if (day < thisDay)
        {
            canShowAd = true;
            return;
        }

    }

    void SetDate()
    {
        PlayerPrefs.SetInt("lastDay", thisDay);
        PlayerPrefs.SetInt("lastMonth", thisMonth);
        PlayerPrefs.SetInt("lastYear", thisYear);
    }

    IEnumerator ShowButtonWhenReady()
    {
        while (!Advertisement.isReady("rewardedVideoZone"))
        { 
            yield return null;
        }
        playVideoButton.SetActive(true);
    }

    public void ShowVideoAd()
    {
        var options = new ShowOptions();
        options.resultCallback = AdCallbackHandler;
        Advertisement.Show("rewardedVideoZone", options);
    }

    void AdCallbackHandler(ShowResult results)
    {
        if (results == ShowResult.Finished)
        {
            getRewardScreen.SetActive(true);
            playVideoButton.SetActive(false);

            SetDate();

            GameData.current.SetMoney(1000);
            SoundManager.instance.PlayFx("buy", 0.35f);
           
        }
    }
}
