// Stand-in host API for pointer input (placeholder; the UI stand-in replaces these with real raycasts and dispatch).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace EngineHost
{
    public static partial class Host
    {
        internal static bool PointerOverUI() => RaycastUI(Input.mousePosition).Count > 0;
        internal static List<RaycastResult> RaycastUI(Vector2 screen) => new List<RaycastResult>();
    }
}
