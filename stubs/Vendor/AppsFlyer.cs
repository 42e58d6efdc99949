// Stand-in for the AppsFlyer attribution SDK (class AppsFlyer): nothing is sent; each call logs what it is given.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string aKey)
    {
        Debug.Log("AppsFlyer key: " + aKey);
    }

    public static void setAppID(string aAppId)
    {
        Debug.Log("AppsFlyer app id: " + aAppId);
    }

    public static void init(string aDevKey, string aCallbackObject)
    {
        Debug.Log("AppsFlyer init: " + aDevKey + ", callbacks to " + aCallbackObject);
    }

    public static void trackRichEvent(string aEventName, Dictionary<string, string> aEventValues)
    {
        Debug.Log("AppsFlyer event: " + aEventName + " {" + string.Join(", ", aEventValues.Select(kv => kv.Key + "=" + kv.Value)) + "}");
    }
}
