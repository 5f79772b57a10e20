// Stand-in for UnityEngine.UI.GraphicRaycaster: the raycaster of a canvas (hits come from Host.RaycastUI).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        [SerializeField] bool m_IgnoreReversedGraphics = true;
        public bool ignoreReversedGraphics { get => m_IgnoreReversedGraphics; set => m_IgnoreReversedGraphics = value; }
        public override Camera eventCamera { get { var c = GetComponent<Canvas>(); return c != null ? c.EventCamera : null; } }
    }
}
