/*
 * Writes GameData.current.spaceMoney into the attached Text, and only touches the text when the
 * amount has changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashUpdate : MonoBehaviour
{
	private Text text;
	private int check = -1;
	
	void Awake ()
	{
		text = GetComponent<Text>();
	}
	
	void Update ()
	{
		if(check != GameData.current.spaceMoney)
		{
			check = GameData.current.spaceMoney;
			text.text = check.ToString();
		}
	}
}
