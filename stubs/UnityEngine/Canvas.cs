// Stand-in for UnityEngine.Canvas and CanvasGroup: settings kept; overlay canvases use screen pixels as world units; groups gate raycasts and interaction.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    [RequireComponent(typeof(RectTransform))]
    public sealed partial class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera { get; set; }
        public float referencePixelsPerUnit { get; set; } = 100f;
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public Canvas rootCanvas { get { var c = this; foreach (var p in GetComponentsInParent<Canvas>(true)) c = p; return c; } }
        /// <summary>Runs pending layout and mesh rebuilds now.</summary>
        public static void ForceUpdateCanvases() => UI.CanvasUpdateLoop.Run();

        /// <summary>Camera through which this canvas is seen on screen; null for overlay (world units are screen pixels).</summary>
        internal Camera EventCamera
        {
            get
            {
                var root = rootCanvas;
                if (root.renderMode == RenderMode.ScreenSpaceOverlay || (root.renderMode == RenderMode.ScreenSpaceCamera && root.worldCamera == null)) return null;
                return root.worldCamera != null ? root.worldCamera : Camera.main;
            }
        }
    }

    public sealed partial class CanvasGroup : Behaviour
    {
        bool interactableField = true, blocksRaycastsField = true, ignoreParentGroupsField;
        public float alpha { get; set; } = 1f;
        public bool interactable { get => interactableField; set { if (interactableField == value) return; interactableField = value; Notify(); } }
        public bool blocksRaycasts { get => blocksRaycastsField; set => blocksRaycastsField = value; }
        public bool ignoreParentGroups { get => ignoreParentGroupsField; set { if (ignoreParentGroupsField == value) return; ignoreParentGroupsField = value; Notify(); } }
        void Notify()
        {
            if (gameObject == null) return;
            foreach (var s in GetComponentsInChildren<UI.Selectable>()) s.CanvasGroupChanged();
        }
    }
}
