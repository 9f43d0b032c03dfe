/*
 * When the panel is enabled, it grades the finished level from the earth bar's remaining health
 * into zero to three stars. It then records the result and money, switches the win or loss visuals
 * and buttons, hides the in-game bar and input, and reports the star count to two analytics
 * services. The button handlers restore normal time before loading a scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Cloud.Analytics;

public class ScorePanel : MonoBehaviour
{
	public GameObject[] shines;
	public Image[] stars;
	public Sprite filledStarSprite;
	public Text moneyText;
	public Text killsText;
	
	public GameObject nextButton;
	public GameObject retryButton;
	public GameObject guiBar;
	public GameObject gameinput;
	
	public HpBar earthBar;
	
	/* LOOSE / WIN */
	
	public GameObject[] winObjects;
	public GameObject[] looseObjects;
	
	public GoogleAnalyticsV3 googleAnalytics;
	
	private int levelMoneyAmount = 150;
	
	void OnEnable ()
	{
		Time.timeScale = 1.0f;
		
		int amount = GetLevelStatus ();
		int toAddMoney = 0;
		
		if (amount == 0) {
			// Zero stars is a loss, so the game stays frozen while the panel shows.
			Time.timeScale = 0.0f;
			
		} else {
			int currentLevelAmount = GameData.current.GetStars ();
			
			// This is read before FinishLevel saves the new result, so the 150 bonus is only added
			// while GetStars still reports zero.
			if (currentLevelAmount == 0) {
				toAddMoney += levelMoneyAmount;
			}
			
			//Save data
			GameData.current.FinishLevel (GameData.current.currentLevel, amount);
			
			killsText.text = GameManager.current.GetKills ().ToString ();
		}
		
		toAddMoney += GameManager.current.GetMoneyAmount ();
		
		moneyText.text = toAddMoney.ToString ();
		GameData.current.SetMoney (toAddMoney);
		
		// Fills the first amount stars, so shines and stars need at least that many entries.
		for (int i = 0; i < amount; i++) {
			shines [i].SetActive (true);
			stars [i].sprite = filledStarSprite;
		}
		
		foreach (GameObject obj in winObjects)
			obj.SetActive (amount == 0 ? false : true);
		
		
		foreach (GameObject obj in looseObjects)
			obj.SetActive (amount == 0 ? true : false);
		
		nextButton.SetActive (amount > 0);
		
		retryButton.SetActive (amount == 0);
		
		guiBar.SetActive (false);
		gameinput.SetActive (false);
		
		SendAnalytics (amount);
	}
	
	private int GetLevelStatus ()
	{
		float current = earthBar.GetCurrentHp ();
		float max = GameData.current.earthHealth;
		
		float percentage = current / max;
		Debug.Log ("current Win Percentage = " + percentage);
		
		// A ratio of 0.5 gives 2 stars, and exactly 0.9 also gives 2 because each test is strict.
		if (percentage > 0.9f) {
			return 3;
		}
		
		if (percentage > 0.45f) {
			return 2;
		}
		
		if (percentage > 0.01f) {
			return 1;
		}
		
		return 0;
	}
	
	private void SendAnalytics (int stars)
	{
		string eventName = "Level " + GameData.current.currentLevel.ToString ();
		
		Dictionary<string, object> eventData = new Dictionary<string, object> ();
		eventData.Add ("stars", stars);
		
		UnityAnalytics.CustomEvent (eventName, eventData);
		
		googleAnalytics.LogEvent ("InGame", "LevelComplete", "Level_" + GameData.current.currentLevel.ToString (), stars);
	}
	
	public void RestartGame ()
	{
		ResetTime ();
		Loader.LoadScene ("Game");
	}
	
	public void LevelSelect ()
	{
		ResetTime ();
		Loader.LoadScene ("LevelSelect");
	}
	
	public void Home ()
	{
		ResetTime ();
		Loader.LoadScene ("Main");
	}
	
	/// <summary>
	/// Needed because a loss leaves timeScale at zero.
	/// </summary>
	private void ResetTime ()
	{
		Time.timeScale = 1.0f;
	}
}
