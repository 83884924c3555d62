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

        public float CamZoomMax
        {
            get { return camZoomMax; }
            set { camZoomMax = value; }
        }

        // No gestures here, so no boundaries to recompute.
        public void ResetCameraBoundaries()
        {
        }
    }
}
