// Stand-in for Unity Analytics (UnityEngine.Analytics.Analytics): records custom events.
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
        // Every custom event as "name {key=value, ...}".
        internal static readonly List<string> Log = new List<string>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value));
            ServiceStandIn.Record(Log, "UnityAnalytics", customEventName + " {" + data + "}");
            // Always Ok here; Unity can also return errors such as NotInitialized.
            return AnalyticsResult.Ok;
        }
    }
}
