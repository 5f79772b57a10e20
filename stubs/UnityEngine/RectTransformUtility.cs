// Stand-in for UnityEngine.RectTransformUtility: screen/rect conversions from RectTransform geometry (a null camera means overlay: world units are screen pixels).
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>Ray through a screen point: from the camera, or straight into the screen for a null camera.</summary>
        public static Ray ScreenPointToRay(Camera cam, Vector2 screenPos)
        {
            if (cam != null) return cam.ScreenPointToRay(screenPos);
            return new Ray(new Vector3(screenPos.x, screenPos.y, -100000f), Vector3.forward);
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector2.zero;
            if (rect == null) return false;
            return PlaneHit(screenPoint, cam, rect.position, rect.rotation, out worldPoint);
        }
        /// <summary>Where the ray through a screen point meets the plane of a rect (given by its world position and rotation).</summary>
        static bool PlaneHit(Vector2 screenPoint, Camera cam, Vector3 position, Quaternion rotation, out Vector3 worldPoint)
        {
            worldPoint = Vector2.zero;
            var ray = ScreenPointToRay(cam, screenPoint);
            var normal = rotation * Vector3.back;
            float denom = Vector3.Dot(ray.direction, normal);
            if (Mathf.Abs(denom) < 1e-8f) return false;
            float d = Vector3.Dot(position - ray.origin, normal) / denom;
            if (d < 0 && cam != null) return false;
            worldPoint = ray.GetPoint(d);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (rect == null) return false;
            var position = rect.position; var rotation = rect.rotation;
            if (!PlaneHit(screenPoint, cam, position, rotation, out var world)) return false;
            var s = rect.lossyScale; var v = Quaternion.Inverse(rotation) * (world - position);
            localPoint = new Vector2(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (!ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var local)) return false;
            var r = rect.rect;
            return local.x >= r.xMin && local.x < r.xMax && local.y >= r.yMin && local.y < r.yMax;   // max edges outside, as the engine has it: an empty rect holds no point
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
    }
}
