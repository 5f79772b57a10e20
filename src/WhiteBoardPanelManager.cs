using UnityEngine;

/// <summary>
/// Keeps at most one board button selected, deselecting the previous one when a new one is clicked.
/// </summary>
public class WhiteBoardPanelManager : MonoBehaviour
{
    public WhiteBoardButton lastClicledButton;
    public void NewWhiteBoardPanelButtonClicked(WhiteBoardButton button)
    {
        // Clicking the same button again deselects it and selects it again at once.
        if (lastClicledButton != null)
        {
            //reinitialize the visuals of the inactive button
            lastClicledButton.ButtonDeselected();
        }
        lastClicledButton = button;
    }

    /// <summary>
    /// keepmouse true keeps a selected button named "Mouse_button" selected; any other button is
    /// always deselected.
    /// </summary>
    public void DeselectLastUsedButton(bool keepmouse)
    {
        if (lastClicledButton != null)
        {
            //handling the special case of the mouse button, where we do not want to deselect the button visually
            //if we are not sending the pencil tool to the parent we do not deselect mouse because it is still used a lot
            if(lastClicledButton.name == "Mouse_button")
            {
                if (!keepmouse)
                {
                    lastClicledButton.ButtonDeselected();
                    lastClicledButton = null;
                }
            }
            else
            {
                lastClicledButton.ButtonDeselected();
                lastClicledButton = null;
            }
        }
    }
}
