/*
 * Forwards every size change of this object's RectTransform, in edit mode as well, to the scroller
 * so it can rebuild its row pool.
 */
using UnityEngine;

[ExecuteAlways]
public class IrregularCanvasDetectChange : MonoBehaviour
{
    public InfiniteScrollerForIrregularVerbs infiniteScrollerForIrregularVerbs;

    protected void OnRectTransformDimensionsChange( )
    {
        infiniteScrollerForIrregularVerbs.ChangeInDimentions();
    }

}
