// Stand-in for Unity Analytics (not to be had here): logs what it would send.
using System.Collections.Generic;

namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static void StartSDK(string appId)
        {
            Debug.Log("unity analytics start " + appId);
        }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, object> pair in eventData)
            {
                pairs.Add(pair.Key + "=" + pair.Value);
            }
            Debug.Log("unity analytics event " + customEventName + " " + string.Join(",", pairs));
        }
    }
}
