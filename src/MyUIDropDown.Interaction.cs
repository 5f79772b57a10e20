/// <summary>
/// IInteractiveButton part of the book type drop-down: the button is active while its area takes
/// raycasts, and it has no toggled state.
/// </summary>
public partial class MyUIDropDown
{
    bool IInteractiveButton.isActive()
    {
        return buttonAreaRaycast.raycastTarget;
    }

    public bool isToggleOn()
    {
        return false;
    }

    /// <summary>
    /// Takes clicks again in the colour of the current book type.
    /// </summary>
    public void TurnOnButton()
    {
        ActivateDropDown(true);
        buttonImage.color = SelectedColors[(int)SceneDetails.Enviroment];
    }

    /// <summary>
    /// Index 6 of SelectedColors is the disabled colour, as in External_DisableAndRenameBookType.
    /// </summary>
    public void TurnOffButton()
    {
        ActivateDropDown(false);
        buttonImage.color = SelectedColors[6];
    }

    public void ActivateOrDeactivateButton()
    {
        if (buttonAreaRaycast.raycastTarget)
        {
            TurnOffButton();
        }
        else
        {
            TurnOnButton();
        }
    }

    public void Complain()
    {
    }
}
