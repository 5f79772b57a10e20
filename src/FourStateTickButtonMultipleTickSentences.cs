/*
 * Tick box whose Image sprite shows one of four looks: default, selected, correct or wrong. A
 * click flips isSelected, swaps between the selected and default sprites, and reports the box's ID
 * to the TickComponent. The SetTo methods paint a verdict when isPressed is true and show the
 * selected sprite when it is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class FourStateTickButtonMultipleTickSentences : MonoBehaviour
{
    public int ID;
    public Sprite defaultIcon, selected, correct, wrong;
    public bool isSelected=false;

    public CanvasRenderer myRenderer;
    public TickComponent tickMultipleSentencesComponent;
    public TickLogic ModuleLogic;
  



    public GameObject ShowButton;

    public void ButtonClicked()
    {
        // Toggles locally first, then reports only the ID; the component is not told the new
        // isSelected value.
        ChangeButtonState();
        tickMultipleSentencesComponent.ButtonPressed(ID);
    }

   public void ChangeButtonState() { 
      isSelected = !isSelected;
        if (isSelected)
        {
            myRenderer.GetComponent<Image>().sprite = selected;
        }
        else
        {
            myRenderer.GetComponent<Image>().sprite = defaultIcon;
        }

   }

   /// <summary>
   /// isPressed defaults to true, so a bare call shows the correct sprite.
   /// </summary>
   public void SetToCorrect(bool isPressed = true) 
   {
        if (isPressed)
        {
            myRenderer.GetComponent<Image>().sprite = correct;
        }
        else
        {
            myRenderer.GetComponent<Image>().sprite = selected;
        }
   }

   /// <summary>
   /// No default here, unlike the other two SetTo methods, so callers must always pass isPressed.
   /// </summary>
   public void SetToWrong(bool isPressed)
   {
        if (isPressed)
        {
            myRenderer.GetComponent<Image>().sprite = wrong;
        }
        else
        {
            myRenderer.GetComponent<Image>().sprite = selected;
        }
   }

   /// <summary>
   /// A bare call shows the default sprite, and passing false shows selected. Neither path changes
   /// isSelected.
   /// </summary>
   public void SetToDefault(bool isPressed = true)
   {
        if (isPressed)
        {
            myRenderer.GetComponent<Image>().sprite = defaultIcon;
        }
        else
        {
            myRenderer.GetComponent<Image>().sprite = selected;
        }
   }
    
}
