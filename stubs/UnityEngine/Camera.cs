// Stand-in for UnityEngine.Camera: plain orthographic or perspective projection (position, rotation, size/fov); an orthographic size of half the screen height makes world units screen pixels.
namespace UnityEngine
{
    public partial class Camera : Behaviour, EngineHost.IEngineComponent
    {
        static Camera mainField;
        /// <summary>Cameras that have been enabled, in that order (some may be off since): Enabled, the ones on now, without a search of the scenes.</summary>
        static readonly System.Collections.Generic.List<Camera> enabledOnce = new System.Collections.Generic.List<Camera>();
        static Camera() => EngineHost.Engine.AddReset(enabledOnce.Clear);
        internal static System.Collections.Generic.List<Camera> Enabled => enabledOnce.FindAll(c => Object.Alive(c) && c.isActiveAndEnabled);
        void EngineHost.IEngineComponent.OnEngineEnable() { if (!enabledOnce.Contains(this)) enabledOnce.Add(this); }
        void EngineHost.IEngineComponent.OnEngineDisable() { }
        void EngineHost.IEngineComponent.OnEngineDestroy() => enabledOnce.Remove(this);
        public static Camera main { get { if (Object.Alive(mainField) && mainField.isActiveAndEnabled) return mainField; foreach (var c in Object.FindObjectsByType<Camera>(FindObjectsSortMode.None)) if (c.CompareTag("MainCamera")) return mainField = c; return null; } }
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 540f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        float UnitsPerPixel => orthographicSize * 2f / Screen.height;
        /// <summary>World units per screen pixel at a given depth in front of the camera.</summary>
        float UnitsAt(float depth) => orthographic ? UnitsPerPixel : 2f * depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float u = UnitsAt(p.z);
            var local = new Vector3((p.x - Screen.width / 2f) * u, (p.y - Screen.height / 2f) * u, p.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            float u = UnitsAt(l.z);
            if (u == 0) u = 1e-6f;
            return new Vector3(l.x / u + Screen.width / 2f, l.y / u + Screen.height / 2f, l.z);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            var o = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            return new Ray(o, orthographic ? transform.forward : o - transform.position);
        }
        public int eventMask { get; set; } = -1;
    }
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) => origin + direction * d;
    }
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public void Release() { }
    }
}
