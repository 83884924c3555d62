// Stand-in for BitBenderGames' Mobile Touch Camera (MobileTouchCamera, TouchInputController): their settings and state; one-finger drag pans.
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

        // Where the finger was last frame while it drags; null when no finger is down.
        private Vector3? dragFrom;

        // One finger dragging pans the camera so the picture follows it, while the touch input controller is on.
        private void LateUpdate()
        {
            TouchInputController input = GetComponent<TouchInputController>();
            if (!Input.GetMouseButton(0) || input == null || !input.enabled)
            {
                dragFrom = null;
                return;
            }
            Vector3 to = Input.mousePosition;
            if (dragFrom.HasValue)
            {
                Camera cam = GetComponent<Camera>();
                Vector3 moved = cam.ScreenToWorldPoint(dragFrom.Value) - cam.ScreenToWorldPoint(to);
                transform.position += new Vector3(moved.x, moved.y, 0f);
            }
            dragFrom = to;
        }

        // The stand-in keeps no boundaries to recompute.
        public void ResetCameraBoundaries()
        {
        }
    }
}
