/*
 * Progress bar that grows its x scale at 10 units per second toward the target set by ChangeBar,
 * capped at gotoPos. As it grows, it reports the rounded percent to WavePercent.
 */
using UnityEngine;

public class WaveBar : MonoBehaviour
{
	private float currentGo;
	private float startScale;
	private Transform t;
	public WavePercent wavePercent;
	
	private Vector3 gotoSize;
	
	private float gotoPos = 23.31f;
	
	void Awake ()
	{
		t = transform;
		gotoSize = t.localScale;
		gotoSize.x = gotoPos;
		
		Vector3 newScale = t.localScale;
		// startScale is never assigned, so it holds 0 and the bar starts empty.
		newScale.x = startScale;
		t.localScale = newScale;
	}
	
	void Start ()
	{
		wavePercent.ChangePercent (0);
	}
	
	void Update ()
	{
		if (t.localScale.x < currentGo) {
			Vector3 newScale = t.localScale;
			newScale.x += Time.deltaTime * 10;
			t.localScale = newScale;
			
			int wavePerc = Mathf.RoundToInt (((newScale.x) / gotoPos) * 100);
			wavePercent.ChangePercent (wavePerc);
		}
		if (t.localScale.x > gotoPos) {
			Vector3 newScale = t.localScale;
			newScale.x = gotoPos;
			t.localScale = newScale;
		}
	}
	
	public void ChangeBar (float current, float max)
	{
		// For example, current 5 of max 10 targets 11.655, which is half of gotoPos.
		currentGo = (current / max) * gotoPos;
	}
}
