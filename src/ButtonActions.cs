/*
 * Gives static access to a shared array of UI button objects, indexed by casting a UIButton value
 * to int, and forwards enable, disable, toggle and state queries to the components on each entry.
 * UIButtons and Exercise_socket must be assigned by other code before any call, because every
 * method indexes them directly. Most calls go through IInteractiveButton, while toggle calls fetch
 * MyUIToggle or MyUIPlayPauseButton, so the object at each index must carry the component the
 * called method expects.
 */
using UnityEngine;

public static class ButtonActions
{
    //this is the static version of the script ButtonManager

    public static GameObject[] UIButtons;
    public static GameObject Exercise_socket;

    /// <summary>
    /// Scratch value that each call overwrites; it carries no state between calls.
    /// </summary>
    static int index;

    //Enable/Dissable buttons
    public static void DisableButton(UIButton _button)//for dissabling buttons
    {
        // Index 10 is the only entry whose GameObject gets deactivated here. Every index,
        // including 10, then receives TurnOffButton.
        index = (int)_button;
        if (index == 10)
        {
            if (UIButtons[index].activeInHierarchy)
            {
                UIButtons[index].SetActive(false); //opacity button
            }
        }

        UIButtons[index].transform.GetComponent<IInteractiveButton>().TurnOffButton();

    }

    public static void EnableButton(UIButton _button)
    {
        index = (int)_button;
        // An entry deactivated by DisableButton is shown again before TurnOnButton runs.
        if (!UIButtons[index].activeInHierarchy) //opacity button
        {
            UIButtons[index].SetActive(true);
        }
        UIButtons[index].transform.GetComponent<IInteractiveButton>().TurnOnButton();
    }

    public static void UnToggle() //ugly way to fix a special case, when this is fired, all toggled buttons will be reseted
    {
        // Walks indices 7 through Length-3, leaving out the last two entries; with 14 buttons that
        // means 7 to 11. Only entries whose toggle is on are reset.
        for (int i = 7; i < UIButtons.Length- 2; i++)
        {
            if (UIButtons[i].GetComponent<IInteractiveButton>().isToggleOn())
            {
                UIButtons[i].GetComponent<MyUIToggle>().SilentlyUntoggle();
            }
        }

        // Play/pause and captions are reset separately after the loop, each through its own
        // component call.
        if (UIButtons[(int)UIButton.PlayPause].GetComponent<MyUIPlayPauseButton>().isToggled)
            UIButtons[(int)UIButton.PlayPause].GetComponent<MyUIPlayPauseButton>().SetByCodeToPlayState();

        UIButtons[(int)UIButton.Captions].GetComponent<MyUIToggle>().TurnOffButton();
    }

    public static void SilentlyUntoggle(UIButton _button)
    {
        UIButtons[(int)_button].GetComponent<MyUIToggle>().SilentlyUntoggle();
    }
    public static void SilentlyUntoggle(int i)
    {
        UIButtons[i].GetComponent<MyUIToggle>().SilentlyUntoggle();
    }

    public static void SilentlyToggle(int i)
    {
        Debug.Log(UIButtons[i].name);
            UIButtons[i].GetComponent<MyUIToggle>().SilentlyToggle();
    }

    public static void SilentlyToggle(UIButton _button)
    {
        index = (int)_button;
        // Play/pause goes through MyUIPlayPauseButton rather than MyUIToggle, and is set to its
        // play state instead of being toggled.
        if(index != (int)UIButton.PlayPause)
        {
            UIButtons[index].GetComponent<MyUIToggle>().SilentlyToggle();
        }else
        {
            UIButtons[index].GetComponent<MyUIPlayPauseButton>().SetByCodeToPlayState();
        }
    }


    public static void TurnOff(UIButton _button)
    {
        index = (int)_button;
        UIButtons[(int)_button].GetComponent<IInteractiveButton>().TurnOffButton();
    }

    public static void TurnOn(UIButton _button)
    {
        index = (int)_button;
        UIButtons[(int)_button].GetComponent<IInteractiveButton>().TurnOnButton();
    }

    internal static void Complain(UIButton _button)
    {
        index = (int)_button;
        UIButtons[index].transform.GetComponent<IInteractiveButton>().Complain();
    }

    internal static void EnableInteraction(UIButton _button)
    {
        index = (int)_button;
        UIButtons[index].GetComponent<MyUIToggle>().EnableInteraction();
    }

    internal static void SetPlayPauseButtonToToggledState()
    {
        UIButtons[(int)UIButton.PlayPause].GetComponent<MyUIPlayPauseButton>().TurnOnButton();
        UIButtons[(int)UIButton.PlayPause].GetComponent<MyUIPlayPauseButton>().SetButtonToToggledState();
    }

    /// <summary>
    /// Counterpart of SetPlayPauseButtonToToggledState: it turns the button on and clears isToggled
    /// by assigning the field rather than calling a method.
    /// </summary>
    internal static void UntogglePlayPauseButton()
    {
        UIButtons[(int)UIButton.PlayPause].GetComponent<MyUIPlayPauseButton>().TurnOnButton();
        UIButtons[(int)UIButton.PlayPause].GetComponent<MyUIPlayPauseButton>().isToggled = false;
    }

    internal static void SetToToggledState(UIButton _button)
    {
        index = (int)_button;
        UIButtons[index].GetComponent<MyUIToggle>().SetButtonToToggledState();
    }

    internal static void SetIsToggledValue(UIButton _button, bool _isToggled)
    {
        index = (int)_button;
        UIButtons[index].GetComponent<MyUIToggle>().isToggled = _isToggled;
    }

    internal static void OnPointerClick(UIButton _button) //This function allows to triger the click action from a different button. (Ex. letter button calling sound button)
    {
        index = (int)_button;
        // Passes null event data, so the target's handler runs without any pointer details.
        UIButtons[index].GetComponent<MyUIAVButton>().OnPointerClick(null);
    }

    internal static void ActivateOrDeactivateButton(UIButton _button)
    {
        index = (int)_button;
        UIButtons[index].transform.GetComponent<IInteractiveButton>().ActivateOrDeactivateButton();

    }


    internal static bool isToggleOn(UIButton _button)
    {
        index = (int)_button;
        return UIButtons[index].transform.GetComponent<IInteractiveButton>().isToggleOn();
    }

    internal static bool Is_Button_Active(UIButton _button)
    {
        index = (int)_button;
        return UIButtons[index].transform.GetComponent<IInteractiveButton>().isActive();
    }


    //Change Book type 
    internal static void ChangeBookType(Enviroment _enviroment)
    {
        // Writes the static SceneDetails.Enviroment field, so any code that reads it afterwards
        // sees the change.
        SceneDetails.Enviroment = _enviroment;
    }

    internal static void EnableExerciseSocket()
    {
        Exercise_socket.SetActive(true);
    }
}
