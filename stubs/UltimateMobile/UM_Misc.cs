// Stand-in for Stan's Assets share, camera roll, native popups, singleton pattern and Google Analytics (UM_ShareUtility, UM_Camera, MNPopup, SA.*): records what is asked.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SA.Common.Pattern
{
    // One instance per type on a DontDestroyOnLoad object named after the type, made on first use.
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }
    }
}

namespace SA.Analytics.Google
{
    public static class Manager
    {
        private static readonly GoogleAnalyticsClient client = new GoogleAnalyticsClient();

        // Every hit, in order ("StartTracking", "event category/action/label/value", "screen name").
        internal static readonly List<string> Log = new List<string>();

        public static GoogleAnalyticsClient Client
        {
            get { return client; }
        }

        public static void StartTracking()
        {
            ServiceStandIn.Record(Log, "GoogleAnalytics", "StartTracking");
        }
    }

    public class GoogleAnalyticsClient
    {
        internal GoogleAnalyticsClient()
        {
        }

        public void SendEventHit(string category, string action, string label = null, int value = -1, bool nonInteraction = false)
        {
            ServiceStandIn.Record(Manager.Log, "GoogleAnalytics", "event " + category + "/" + action + "/" + label + "/" + value);
        }

        public void SendScreenHit(string screenName)
        {
            ServiceStandIn.Record(Manager.Log, "GoogleAnalytics", "screen " + screenName);
        }
    }
}

public static class UM_ShareUtility
{
    // Every share as "ShareMedia caption|message|WxH" or "InstagramShare message|WxH".
    internal static readonly List<string> Log = new List<string>();

    public static void ShareMedia(string caption, string message, Texture2D texture)
    {
        ServiceStandIn.Record(Log, "Share", "ShareMedia " + caption + "|" + message + "|" + Size(texture));
    }

    public static void InstagramShare(string message, Texture2D texture)
    {
        ServiceStandIn.Record(Log, "Share", "InstagramShare " + message + "|" + Size(texture));
    }

    internal static string Size(Texture2D texture)
    {
        return texture == null ? "no image" : texture.width + "x" + texture.height;
    }
}

public class UM_ImageSaveResult : UM_BaseResult
{
    internal UM_ImageSaveResult(bool succeeded) : base(succeeded)
    {
    }
}

public class UM_Camera : SA.Common.Pattern.Singleton<UM_Camera>
{
    // Every image saved to the camera roll, as "WxH".
    internal static readonly List<string> Log = new List<string>();

    public event Action<UM_ImageSaveResult> OnImageSaved = delegate { };

    // The image is "saved" and OnImageSaved reports success on the next frame.
    public void SaveImageToGalalry(Texture2D image)
    {
        ServiceStandIn.Record(Log, "CameraRoll", "SaveImageToGalalry " + UM_ShareUtility.Size(image));
        ServiceStandIn.NextFrame(() => OnImageSaved(new UM_ImageSaveResult(true)));
    }
}

public class MNPopup
{
    // Every popup shown, as "title|message|[button, ...]".
    internal static readonly List<string> Log = new List<string>();

    internal readonly string title;
    internal readonly string message;
    internal readonly List<KeyValuePair<string, Action>> actions = new List<KeyValuePair<string, Action>>();

    public MNPopup(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public void AddAction(string title, Action callback)
    {
        actions.Add(new KeyValuePair<string, Action>(title, callback));
    }

    public void Show()
    {
        ServiceStandIn.Record(Log, "Popup", title + "|" + message + "|[" + string.Join(", ", actions.Select(a => a.Key)) + "]");
    }
}
