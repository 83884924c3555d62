// Stand-in for the AppsFlyer Unity plugin (old static API, global namespace): records what is tracked.
using System.Collections.Generic;
using System.Linq;

public static class AppsFlyer
{
    // Every call, in order ("init ...", "trackRichEvent name {k=v}").
    internal static readonly List<string> Log = new List<string>();

    public static void setAppsFlyerKey(string key)
    {
        ServiceStandIn.Record(Log, "AppsFlyer", "setAppsFlyerKey");
    }

    public static void setAppID(string appID)
    {
        ServiceStandIn.Record(Log, "AppsFlyer", "setAppID " + appID);
    }

    public static void init(string devKey, string callbackObject)
    {
        ServiceStandIn.Record(Log, "AppsFlyer", "init " + callbackObject);
    }

    public static void loadConversionData(string callbackObject)
    {
        ServiceStandIn.Record(Log, "AppsFlyer", "loadConversionData " + callbackObject);
    }

    public static void setIsDebug(bool isDebug)
    {
        ServiceStandIn.Record(Log, "AppsFlyer", "setIsDebug " + isDebug);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        string data = eventValues == null ? "" : string.Join(", ", eventValues.Select(kv => kv.Key + "=" + kv.Value));
        ServiceStandIn.Record(Log, "AppsFlyer", "trackRichEvent " + eventName + " {" + data + "}");
    }
}
