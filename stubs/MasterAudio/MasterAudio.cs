// Stand-in for Dark Tonic's Master Audio (DarkTonic.MasterAudio.MasterAudio): records the sounds played and buses stopped.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class PlaySoundResult
    {
        internal PlaySoundResult()
        {
        }
    }

    public class MasterAudio : MonoBehaviour
    {
        // Every request, in order ("PlaySound name", "StopBus bus").
        internal static readonly List<string> Log = new List<string>();

        // Makes the "MasterAudio" object the game looks for by name; it survives scene loads.
        public static void CreateMasterAudio()
        {
            GameObject go = new GameObject("MasterAudio");
            go.AddComponent<MasterAudio>();
            Object.DontDestroyOnLoad(go);
            ServiceStandIn.Record(Log, "MasterAudio", "CreateMasterAudio");
        }

        public static PlaySoundResult PlaySound(string sType)
        {
            ServiceStandIn.Record(Log, "MasterAudio", "PlaySound " + sType);
            return new PlaySoundResult();
        }

        public static void StopBus(string busName)
        {
            ServiceStandIn.Record(Log, "MasterAudio", "StopBus " + busName);
        }
    }
}
