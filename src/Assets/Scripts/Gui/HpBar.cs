/*
 * Tracks the earth's health and shows it as a bar whose x scale eases down toward a target set by
 * DoDamage.
 */
using UnityEngine;

public class HpBar : MonoBehaviour
{
	private float gotoPos;
	private Transform t;
	
	private float earthHP;
	private float currentHP;
	private float startScale = 15.4f;
	
	void Start ()
	{
		gotoPos = startScale;
		t = transform;
		earthHP = GameData.current.earthHealth;
		currentHP = earthHP;
	}
	
	public void DoDamage (float amount)
	{
		currentHP -= amount;
		if (currentHP <= 0) {
			currentHP = 0;
			GameManager.current.GameOver ();
		}
		
		// Target scale is proportional to remaining health: losing 25 of 100 gives 0.75 × 15.4 =
		// 11.55.
		gotoPos = (currentHP / earthHP) * startScale;
	}
	
	
	void Update ()
	{
		if (t.localScale.x > gotoPos) {
			Vector3 newScale = t.localScale;
			newScale.x -= Time.deltaTime * 10;
			t.localScale = newScale;
		}
	}
	
	public float GetCurrentHp ()
	{
		return currentHP;
	}
}
