// Stand-in for Unity Analytics (UnityEngine.Analytics): nothing is sent; each custom event is logged with its values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string aEventName)
        {
            Debug.Log("Analytics event: " + aEventName);
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult CustomEvent(string aEventName, IDictionary<string, object> aEventData)
        {
            Debug.Log("Analytics event: " + aEventName + " {" + string.Join(", ", aEventData.Select(kv => kv.Key + "=" + kv.Value)) + "}");
            return AnalyticsResult.Ok;
        }
    }
}
