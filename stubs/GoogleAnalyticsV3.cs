// Stand-in for the Google Analytics plug-in (not to be had here): logs what it would send.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        Debug.Log("analytics screen " + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("analytics event " + eventCategory + " " + eventAction + " " + eventLabel + " " + value);
    }
}
