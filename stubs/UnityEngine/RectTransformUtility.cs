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

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => RectangleContainsScreenPoint(rect, screenPoint, null);
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (!ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var local)) return false;
            var r = rect.rect;
            return local.x >= r.xMin && local.x <= r.xMax && local.y >= r.yMin && local.y <= r.yMax;
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);

        public static Vector2 PixelAdjustPoint(Vector2 point, Transform elementTransform, Canvas canvas) => point;
        public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas) => rectTransform.rect;

        /// <summary>Bounds of a child's rect (and its descendants') in the local space of root.</summary>
        public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
        {
            var corners = new Vector3[4];
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            bool any = false;
            foreach (var rt in child.GetComponentsInChildren<RectTransform>())
            {
                rt.GetWorldCorners(corners);
                foreach (var c in corners) { var p = root.InverseTransformPoint(c); min = Vector3.Min(min, p); max = Vector3.Max(max, p); any = true; }
            }
            if (!any) return new Bounds(Vector3.zero, Vector3.zero);
            var b = new Bounds((min + max) * 0.5f, max - min);
            return b;
        }
        public static Bounds CalculateRelativeRectTransformBounds(Transform trans) => CalculateRelativeRectTransformBounds(trans, trans);

        public static void FlipLayoutOnAxis(RectTransform rect, int axis, bool keepPositioning, bool recursive)
        {
            var p = rect.pivot; p[axis] = 1 - p[axis]; rect.pivot = p;
            if (keepPositioning) return;
            var ap = rect.anchoredPosition; ap[axis] = -ap[axis]; rect.anchoredPosition = ap;
            var min = rect.anchorMin; var max = rect.anchorMax; float t = min[axis];
            min[axis] = 1 - max[axis]; max[axis] = 1 - t; rect.anchorMin = min; rect.anchorMax = max;
        }
    }
}
