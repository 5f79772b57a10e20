using UnityEngine;
using UnityEngine.UI; // Required when using Graphic


/// <summary>
/// An invisible Graphic that only receives raycasts; marking it dirty does nothing and its mesh
/// stays empty.
/// </summary>
public class NonDrawingGraphic : Graphic
{
    public override void SetMaterialDirty() { return; }
    public override void SetVerticesDirty() { return; }

    /// Probably not necessary since the chart is never rendered, but does no harm.
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        // The mesh is emptied so nothing is drawn even if a rebuild happens.
        vh.Clear();
    }
}
