// Shared helper of the service stand-ins (billing, ads, analytics, share, camera roll, twitter, audio, popups): records requests and fires plugin callbacks on the next frame.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

internal static class ServiceStandIn
{
    private static ServiceCallbackRunner runner;

    // Appends the entry to the service's log list and writes it to the Unity log.
    internal static void Record(List<string> log, string service, string entry)
    {
        log.Add(entry);
        Debug.Log("[" + service + "] " + entry);
    }

    // Runs the action on the next frame, as the native plugins answer asynchronously.
    // The runner is a DontDestroyOnLoad object; Engine.Reset destroys it together with its pending callbacks.
    internal static void NextFrame(Action action)
    {
        if (runner == null)
        {
            GameObject go = new GameObject("[ServiceCallbacks]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<ServiceCallbackRunner>();
        }
        runner.Pending.Add(action);
    }

    // Puts every service stand-in back to its start state (logs empty, nothing subscribed, unpaid, signed out)
    // and drops callbacks not yet fired. For the host and tests, between runs.
    internal static void ResetAll()
    {
        if (runner != null)
        {
            runner.Pending.Clear();
        }
        UM_InAppPurchaseManager.ResetState();
        UM_AdManager.ResetState();
        GoogleMobileAd.ResetState();
        UnityEngine.Advertisements.Advertisement.ResetState();
        UnityEngine.Analytics.Analytics.Log.Clear();
        SA.Analytics.Google.Manager.Log.Clear();
        AppsFlyer.Log.Clear();
        DarkTonic.MasterAudio.MasterAudio.Log.Clear();
        TwitterKit.Unity.Twitter.ResetState();
        UM_ShareUtility.Log.Clear();
        UM_Camera.Log.Clear();
        MNPopup.Log.Clear();
    }
}

// Runs the callbacks queued by ServiceStandIn.NextFrame; ones queued while running wait for the following frame.
internal sealed class ServiceCallbackRunner : MonoBehaviour
{
    internal List<Action> Pending = new List<Action>();

    private void Update()
    {
        if (Pending.Count == 0)
        {
            return;
        }
        List<Action> now = Pending;
        Pending = new List<Action>();
        Exception first = null;
        foreach (Action action in now)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (first == null)
                {
                    first = e;
                }
                else
                {
                    Debug.LogError(e.ToString());
                }
            }
        }
        if (first != null)
        {
            // Let the engine report it like any exception thrown from game code in Update.
            ExceptionDispatchInfo.Capture(first).Throw();
        }
    }
}
