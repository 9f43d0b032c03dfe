/*
 * Shows a fixed cost and enables its UI Button only while GameData.current.spaceMoney is at least
 * that cost. It rechecks only when the money value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyButton : MonoBehaviour
{
	public Text costText;
	public int cost = 100;
	private Button button;
	
	private int checkMoney = -1;
	
	void Start ()
	{
		button = GetComponent<Button>();
		DoCheck();
		
		costText.text = cost.ToString();
	}
	
	void Update ()
	{
		if(checkMoney == GameData.current.spaceMoney) { return;}
		DoCheck();

	}
	
	private void DoCheck()
	{
		checkMoney = GameData.current.spaceMoney;
		if(cost > checkMoney)
		{
			button.interactable = false;
		}
		else{
			button.interactable = true;
		}
	}
}
