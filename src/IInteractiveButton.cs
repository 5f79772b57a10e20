/// <summary>
/// Contract for querying and switching an interactive button's state, plus complaining.
/// </summary>
public interface IInteractiveButton
{
    bool isActive();
    bool isToggleOn();
    void TurnOnButton();
    void TurnOffButton();
    void ActivateOrDeactivateButton();
    void Complain();
}
