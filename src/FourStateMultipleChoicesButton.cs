/*
 * Shows one multiple-choice answer as a RawImage that swaps among four textures: default,
 * selected, correct and wrong. ButtonClicked toggles between default and selected and then reports
 * to the choice component, but it only complains while the Check or ShowAll toggle is on;
 * pointer-down reports to the component without changing the texture. The SetTo methods fetch the
 * RawImage themselves if needed, so they work even before Awake has run. EnableButton and
 * DissableButton switch raycast targeting, which decides whether the image receives pointer
 * events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FourStateMultipleChoicesButton : MonoBehaviour, IPointerDownHandler
{
    public int ID;
    public Texture defaultIcon;
    public Texture selected;
    public Texture correct;
    public Texture wrong;
    public bool isSelected;
    public MultipleChoiceLogic multipleChoiceLogic;
    public MultipleChoiceComponent multipleChoiceComponent;
    private RawImage rawImage;

    private void Awake()
    {
        rawImage = GetComponent<RawImage>();
    }

    public void ButtonClicked()
    {
        // Check is tested before ShowAll, so when both are on, only Check complains.
        if (ButtonActions.isToggleOn(UIButton.Check))
        {
            ButtonActions.Complain(UIButton.Check);
            return;
        }
        if (ButtonActions.isToggleOn(UIButton.ShowAll))
        {
            ButtonActions.Complain(UIButton.ShowAll);
            return;
        }

        ChangeButtonState();

        multipleChoiceComponent.ChoiceButtonPressed(this);
    }

    public void ChangeButtonState()
    {
        isSelected = !isSelected;

        if (isSelected)
        {
            rawImage.texture = selected;
        }
        else
        {
            rawImage.texture = defaultIcon;
        }
    }

    public void SetToCorrect()
    {
        if (rawImage == null)
        {
            rawImage = GetComponent<RawImage>();
        }

        rawImage.texture = correct;
    }

    public void SetToWrong()
    {
        if (rawImage == null)
        {
            rawImage = GetComponent<RawImage>();
        }

        rawImage.texture = wrong;
    }

    public void SetToSelected()
    {
        if (rawImage == null)
        {
            rawImage = GetComponent<RawImage>();
        }

        rawImage.texture = selected;
    }

    public void SetToDefault()
    {
        if (rawImage == null)
        {
            rawImage = GetComponent<RawImage>();
        }

        rawImage.texture = defaultIcon;
    }

    public void EnableButton()
    {
        rawImage.raycastTarget = true;
    }

    public void DissableButton()
    {
        rawImage.raycastTarget = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        multipleChoiceComponent.ChoiceButtonPressed(this);
    }
}
