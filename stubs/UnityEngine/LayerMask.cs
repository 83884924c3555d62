// Stand-in for Unity's UnityEngine.LayerMask: layer names to numbers (Unity's built-in layers, other names from 8 on).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
        };

        /// <summary>A user layer name gets the next free number from 8 the first time it is asked for.</summary>
        public static int NameToLayer(string layerName)
        {
            lock (layers)
            {
                int n;
                if (!layers.TryGetValue(layerName, out n))
                {
                    n = 8 + layers.Count - 5;
                    layers[layerName] = n;
                }
                return n;
            }
        }
    }
}
