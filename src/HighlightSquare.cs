/*
 * Moves this highlight onto the pressed button, applies that button's size or colour to the
 * selected tool and then closes the panel for that tool.
 */
using UnityEngine;

public class HighlightSquare : MonoBehaviour
{
    public FreeDraw.Drawable2 myDrawable;
    public DrawTools SelectedTool = DrawTools.Pen;
    public bool isForBrushsize = true;

    public void HighlightSelection(Transform button)
    {
        transform.position = button.position;

        // The buttons follow the highlight among its siblings, so the first button after it is
        // index 0; with the highlight at 2 and the button at 5, the index is 2.
        int localSelectedHighlight = button.GetSiblingIndex() - transform.GetSiblingIndex() - 1;

        if (isForBrushsize)
        {
            myDrawable.SetDrawSize(SelectedTool, localSelectedHighlight);
        }
        else
        {
            myDrawable.SetDrawColor(SelectedTool, button.GetComponent<UnityEngine.UI.Image>().color , localSelectedHighlight);
        }

        if (SelectedTool == DrawTools.Pen || SelectedTool == DrawTools.Marker)
        {
            transform.parent.gameObject.SetActive(false);
            transform.parent.transform.parent.GetComponent<TogglePanel>().CloseMyPanel(false);
        }

        if (SelectedTool == DrawTools.Eraser)
        {
            transform.parent.GetComponent<TogglePanel>().CloseMyPanel(false);
        }
    }

    public void SetTheHighlight(int storedIndex)
    {
        // Assumes the highlight is its parent's first child, so stored index 0 maps to child 1.
        transform.position = transform.parent.transform.GetChild(storedIndex + 1).transform.position;
    }



}
