// Stand-in for UnityEngine.UI.GraphicRaycaster, Mask and RectMask2D: the raycaster of a canvas (hits come from Host.RaycastUI); masks clip raycasts to their rect.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        public enum BlockingObjects { None = 0, TwoD = 1, ThreeD = 2, All = 3 }
        [SerializeField] bool m_IgnoreReversedGraphics = true;
        [SerializeField] BlockingObjects m_BlockingObjects = BlockingObjects.None;
        public bool ignoreReversedGraphics { get => m_IgnoreReversedGraphics; set => m_IgnoreReversedGraphics = value; }
        public override Camera eventCamera { get { var c = GetComponent<Canvas>(); return c != null ? c.EventCamera : null; } }
    }
}
