/*
 * Reports a screen view to the analytics component whenever this object is enabled, falling back
 * to the loaded scene's name.
 */
using UnityEngine;

public class AnalyticsLogScreen : MonoBehaviour
{
	public GoogleAnalyticsV3 googleAnalytics;
	public string screenName = string.Empty;
	
	private void OnEnable()
	{
		if (screenName == string.Empty)
		{
			screenName = Application.loadedLevelName;
		}
		googleAnalytics.LogScreen(screenName);
	}
}
