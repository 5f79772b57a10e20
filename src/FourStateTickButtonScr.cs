/*
 * Tick box variant that draws its four states as RawImage textures instead of sprites. Clicks only
 * flip between selected and default, and they are refused while the Check or ShowAll entry of
 * ButtonActions.UIButtons reports its toggle as on; that entry's Complain runs instead. The SetTo
 * methods show the correct, wrong or default texture when passed true and the selected texture
 * when passed false. Clicks are not reported to any other component.
 */
using UnityEngine;
using UnityEngine.UI;

public class FourStateTickButtonScr : MonoBehaviour
{
    public int ID;
    public Texture defaultIcon, selected, correct, wrong;
    public bool isSelected =false;

    public CanvasRenderer myRenderer;
    public TickLogic ModuleLogic;
   
    public GameObject ShowButton;

    /// <summary>
    /// Clicks are refused while the Check or ShowAll button is toggled on; that button shakes
    /// instead. UIButtons must hold at least eight entries.
    /// </summary>
    public void ButtonClicked()
    {
        // Check is tested before ShowAll, so when both are on, only Check complains.
        if (ButtonActions.UIButtons[(int)UIButton.Check].GetComponent<IInteractiveButton>().isToggleOn())
        {
                ButtonActions.UIButtons[(int)UIButton.Check].GetComponent<IInteractiveButton>().Complain();
            return;
        }

        if (ButtonActions.UIButtons[(int)UIButton.ShowAll].GetComponent<IInteractiveButton>().isToggleOn())
        {
            ButtonActions.UIButtons[(int)UIButton.ShowAll].GetComponent<IInteractiveButton>().Complain();
            return;
        }


        // Changes only the local isSelected flag and the texture.
        ChangeButtonState();
        Debug.Log("edo ekana dissable 13/03");
    }

    public void ChangeButtonState()
    {
        isSelected = !isSelected;
        if (isSelected)
        {

            myRenderer.GetComponent<RawImage>().texture = selected;


        }
        else
        {
            myRenderer.GetComponent<RawImage>().texture = defaultIcon;
        }

    }
    /// <summary>
    /// isPressed has no default, so every caller must state whether the box was pressed.
    /// </summary>
    public void SetToCorrect(bool isPressed)
    {
        if (isPressed)
        {
            myRenderer.GetComponent<RawImage>().texture = correct;


        }
        else
        {
            myRenderer.GetComponent<RawImage>().texture = selected;
        }
    }

    public void SetToWrong(bool isPressed)
    {
        if (isPressed)
        {
            myRenderer.GetComponent<RawImage>().texture = wrong;


        }
        else
        {
            myRenderer.GetComponent<RawImage>().texture = selected;
        }
    }

    public void SetToDefault(bool isPressed)
    {
        if (isPressed)
        {
            myRenderer.GetComponent<RawImage>().texture = defaultIcon;


        }
        else
        {
            myRenderer.GetComponent<RawImage>().texture = selected;
        }
    }






   

}
