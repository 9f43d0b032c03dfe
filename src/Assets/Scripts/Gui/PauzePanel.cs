/*
 * Pause menu actions: restart or go to level select after restoring the normal time scale, or
 * resume through GameManager.
 */
using UnityEngine;

public class PauzePanel : MonoBehaviour
{
	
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
	
	public void Resume ()
	{
		GameManager.current.DoPause ();
	}
	
	private void ResetTime ()
	{
		Time.timeScale = 1.0f;
	}
}
