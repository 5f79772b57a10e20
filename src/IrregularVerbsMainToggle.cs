/*
 * A header eye button that shows or hides one column in every verb row under
 * IrregularVerbsContainer. Each row must hold the column content at child childindexNumber and its
 * eye, an EyeController with a RawImage, at the child just before it. A press flips isPressed and
 * records the choice in the scroller. It then updates every row and this button's texture, and
 * plays a short shrink-and-return pulse. SingleEyeRequest handles one row's eye and records the
 * choice for that row only.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class IrregularVerbsMainToggle : MonoBehaviour, IPointerDownHandler
{
    public Transform IrregularVerbsContainer;
    public int childindexNumber;
    public bool isPressed;
    public Texture eyeVisible;
    public Texture eyeHidden;
    public float multiplier = 1.04f;


    public InfiniteScrollerForIrregularVerbs infiniteScrollerForIrregularVerbs;




    /// <summary>
    /// OnPointerDown calls this, so it runs on press, not on release.
    /// </summary>
    public void OnPointerClick()
    {
        isPressed = !isPressed;


        infiniteScrollerForIrregularVerbs.StoreBinocularOptionALL(childindexNumber, isPressed);
        if (isPressed)
        {

            for (int i = 0; i < IrregularVerbsContainer.childCount; i++)
            {
                IrregularVerbsContainer.GetChild(i).GetChild(childindexNumber).gameObject.SetActive(true);
                // childindexNumber must be at least 1, because the eye is the sibling just before
                // the column content.
                IrregularVerbsContainer.GetChild(i).GetChild(childindexNumber - 1).GetComponent<EyeController>().isSelected = true;
                IrregularVerbsContainer.GetChild(i).GetChild(childindexNumber - 1).GetComponent<RawImage>().texture = eyeVisible;

            }
            gameObject.GetComponent<RawImage>().texture = eyeVisible;
        }
        else
        {
            for (int i = 0; i < IrregularVerbsContainer.childCount; i++)
            {
                IrregularVerbsContainer.GetChild(i).GetChild(childindexNumber).gameObject.SetActive(false);
                IrregularVerbsContainer.GetChild(i).GetChild(childindexNumber - 1).GetComponent<EyeController>().isSelected = false;
                IrregularVerbsContainer.GetChild(i).GetChild(childindexNumber - 1).GetComponent<RawImage>().texture = eyeHidden;
            }
            gameObject.GetComponent<RawImage>().texture = eyeHidden;
        }

        buttonAnimation();
    }


    private void buttonAnimation()
    {
        // Cancelling first and resetting the scale makes rapid presses restart the pulse from full
        // size instead of stacking tweens.
        LeanTween.cancel(gameObject);
        transform.localScale = Vector3.one;
        // One ping-pong loop: the button scales to 0.88 over 0.2 s and then back to 1.
        LeanTween.scale(gameObject, Vector3.one * 0.88f, 0.2f).setLoopPingPong(1);
    }
    public void OnPointerDown(PointerEventData eventData)
    {

        OnPointerClick();
    }

    public void SingleEyeRequest(Transform eye, bool isSelected)
    {
        if (isSelected)
        {
            eye.GetComponent<RawImage>().texture = eyeVisible;

        }
        else
        {
            eye.GetComponent<RawImage>().texture = eyeHidden;
        }
        // The row's GameObject name must parse as an integer. int.Parse throws otherwise, and that
        // happens after the texture has already changed.
        infiniteScrollerForIrregularVerbs.StoreBinocularOptionSolo(childindexNumber, isSelected, int.Parse(eye.parent.name));
    }
}
