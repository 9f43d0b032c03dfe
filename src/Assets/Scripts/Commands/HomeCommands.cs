/*
 * Drives the home screen. On start it copies the saved quality setting and the sound manager's
 * on/off state into two toggles, then shows an interstitial ad. Its public methods are UI
 * callbacks: they push toggle changes back to GameData and SoundManager, reset saved data, open
 * the more-games page, pick the next scene and quit. Pressing Escape only reveals the quit screen,
 * and leaving waits for QuitGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeCommands : MonoBehaviour {

    public Toggle qualityToggle;
    public Toggle soundToggle;
    public GoogleAnalyticsV3 googleAnalytics;
    public GameObject quitScreen;

    public string moreGamesUrl = "https://play.google.com/store/apps/developer?id=Sample+Studio";

	// Use this for initialization
	void Start () {
        // Quality is stored as an int, and only the value 1 turns the toggle on.
        qualityToggle.isOn = GameData.current.GetQuality() == 1 ? true : false;
        soundToggle.isOn = SoundManager.instance.isOn;
        GoogleAds.ShowInterstitial();
	}

    public void PlayGame()
    {
        // PlayerPrefs returns 0 for a missing key, so a first-time player is sent to the tutorial.
        if(PlayerPrefs.GetInt("TutorialComplete")==1)
        {        
            Loader.LoadScene("LevelSelect");
        }
        else
        {
            Loader.LoadScene("TutorialScene");
        }
    }

    public void ResetData()
    {
        GameData.current.ResetData();
        // The toggles are read again after the reset so the UI shows the restored quality and the
        // re-enabled sound.
        qualityToggle.isOn = GameData.current.GetQuality() == 1 ? true : false;
        SoundManager.instance.Playable(true);
        soundToggle.isOn = SoundManager.instance.isOn;
    }

    public void CheckQuality()
    {
        GameData.current.SetQuality(qualityToggle.isOn);
    }

    public void CheckSound()
    {
        SoundManager.instance.Playable(soundToggle.isOn);
    }

    public void OnMoreGamesClick()
    {
        googleAnalytics.LogScreen("More Games");
        Application.OpenURL(moreGamesUrl);
    }

    public void OnApplicationQuit()
    {
        PlayerPrefs.Save();
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            quitScreen.SetActive(true);
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
