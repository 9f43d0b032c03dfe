/*
 * Shield that protects Earth, driven by a string state: None, Grow, Default, Shrink. EnableShield
 * resets hp, sets GameManager's invulnerable flag, starts growing and schedules Stop after
 * aliveTime. Default fades the alpha back after hits and ends early once currHp falls below zero.
 * Shrink fades out, then DisableShield hides the sprite and clears the flag. Update writes the
 * colour and scale each frame while not in None.
 */
using UnityEngine;

public class EarthShield : MonoBehaviour 
{
	private SpriteRenderer image;
	private Transform t;
	private float currScale = 0;
	
	public float aliveTime = 10;
	public float hp = 100;
	public float defaultAlpha = 0.8f;
	public float hurtAlpha = 1f;
	
	private Color setColor = Color.white;
	private float alpha = 0.8f;
	private Vector3 scl = Vector3.zero;
	private float endScl = 0.53f;
	private float currHp = 100;
	private string state = "Default";
	
	private void Start()
	{
		t = transform;
		image = GetComponent<SpriteRenderer>();
		// Starts hidden and not invulnerable.
		image.enabled = false;
		DisableShield();
	}
	
	private void Update () 
	{
		if(state == "None")
		{
			return;
		}
		
		setColor.a = alpha;
		image.color = setColor;
		t.localScale = scl;

		if(state == "Default")
		{
			if(alpha > defaultAlpha)
			{
				alpha -= Time.deltaTime;
			}
			if(currHp < 0)
			{
				// Cancels the pending Stop so it does not fire again later.
				CancelInvoke();
				Stop();
			}
		}
		else if(state == "Shrink")
		{
			if(alpha > 0)
			{
				alpha -= Time.deltaTime;
			}
			
			if(alpha < 0)
			{
				DisableShield();
			}
		}
		else if(state == "Grow")
		{
			if(alpha < defaultAlpha)
			{
				alpha += Time.deltaTime;
			}
			if(currScale < endScl)
			{
				// Grows by one unit per second, so reaching endScl 0.53 takes about half a second.
				currScale += Time.deltaTime;
				SetScale();
			}
			else
			{
				state = "Default";
			}
		}
	}
	
	private void SetScale()
	{
		scl.x = currScale;
		scl.y = currScale;
		scl.z = currScale;
	}
	
	public void Hurt(float dmg)
	{
		// Hits count only in Default, not while growing or shrinking.
		if(state == "Default")
		{
			alpha = hurtAlpha;
			currHp -= dmg;
		}
	}
	
	public void EnableShield()
	{
		currHp = hp;
		alpha = 0;
		currScale = 0;
		SetScale();
		GameManager.current.invulnerable = true;
		image.enabled = true;
		state = "Grow";
		Invoke("Stop", aliveTime);
	}
	
	private void Stop()
	{
		state = "Shrink";
	}
	
	private void DisableShield()
	{
		t.localScale = Vector3.zero;
		GameManager.current.invulnerable = false;
		image.enabled = false;
		state = "None";
	}
}
