// Stand-in for BitBenderGames' Mobile Touch Camera (MobileTouchCamera, TouchInputController): their settings and state, no gestures.
using UnityEngine;

namespace BitBenderGames
{
    public class TouchInputController : MonoBehaviour
    {
    }

    [RequireComponent(typeof(Camera))]
    [RequireComponent(typeof(TouchInputController))]
    public class MobileTouchCamera : MonoBehaviour
    {
        private float camZoomMax = 10f;

        // How often the camera's boundaries were recomputed (ResetCameraBoundaries).
        internal int BoundaryResets;

        public float CamZoomMax
        {
            get { return camZoomMax; }
            set { camZoomMax = value; }
        }

        public void ResetCameraBoundaries()
        {
            BoundaryResets++;
        }
    }
}
