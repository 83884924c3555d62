// Stand-in for Unity's UnityEngine.RectTransformUtility: screen/world/rect-local conversions through the stand-in Camera.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>With no camera (overlay canvas) world and screen coordinates are the same.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }

        /// <summary>The screen point in the rect's local space (its world position as origin, its world scale as unit; no rotation).</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (rect == null)
            {
                return false;
            }
            Vector3 origin = rect.position;
            Vector3 world = cam == null
                ? new Vector3(screenPoint.x, screenPoint.y, origin.z)
                : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, origin.z - cam.transform.position.z));
            localPoint = rect.ToLocal(world);
            return true;
        }
    }
}
