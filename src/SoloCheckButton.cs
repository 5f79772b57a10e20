/*
 * The same result mark built on a RawImage with textures, plus a Disabled texture that also blocks
 * pointer events. Start disables the button, so it stays grey and ignores clicks until
 * EnableSmallButton runs. isSelected and isAllCorrect then let it show the last result again.
 * HandCursorUI is required on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(HandCursorUI))]
public class SoloCheckButton : MonoBehaviour
{
    public bool isSelected;

    public Texture Disabled;
    public Texture Available;
    public Texture Correct, Wrong;

    public RawImage myImage;

    public bool isAllCorrect;

    public int ID;

    public void Start()
    {
        DisableSmallButton();
    }

    /// <summary>
    /// With raycastTarget off the image receives no pointer events, so clicks pass through to
    /// whatever is behind it.
    /// </summary>
    public void DisableSmallButton()
    {
        myImage.texture = Disabled;
        myImage.raycastTarget = false;
    }

    /// <summary>
    /// Restores clicking and redraws from stored state: the last result when selected, otherwise
    /// Available.
    /// </summary>
    public void EnableSmallButton()
    {
        myImage.raycastTarget = true;

        if (isSelected)
        {
            SilentlyToggle();
        }
        else
        {
            myImage.texture = Available;
        }
    }

    public void SilentlyUntoggle()
    {
        isSelected = false;
        myImage.texture = Available;
    }

    /// <summary>
    /// -1 keeps the stored isAllCorrect; 0 means no wrong answers and shows Correct, and any other
    /// count shows Wrong.
    /// </summary>
    public void SilentlyToggle(int wrongAnswers=-1)
    {
        isSelected = true;
        if (wrongAnswers != -1)
        {
            if (wrongAnswers == 0)
                isAllCorrect = true;
            else
                isAllCorrect = false;
        }
        if (isAllCorrect)
        {
            myImage.texture = Correct;
        }
        else
        {
            myImage.texture = Wrong;
        }



    }
    /// <summary>
    /// Shows the stored result; unlike SilentlyToggle it has no way to change isAllCorrect.
    /// </summary>
    public void Toggle()
    {
        isSelected = true;

        if (isAllCorrect)
        {
            myImage.texture = Correct;
        }
        else
        {
            myImage.texture = Wrong;
        }
    }

    public void UnToggle()
    {
        isSelected = false;
        myImage.texture = Available;
    }

    public void ChangeToCheckBlue()
    {
        myImage.texture = Available;
        myImage.raycastTarget = true;
    }

    /// <summary>
    /// Same effect as DisableSmallButton, leaving isSelected as it is.
    /// </summary>
    public void ChangeToCheckGray()
    {
        myImage.texture = Disabled;
        myImage.raycastTarget = false;
    }
    public void ChangeToCorrect()
    {
        myImage.texture = Correct;
        myImage.raycastTarget = true;
    }
    public void ChangeToWrong()
    {
        myImage.texture = Wrong;
        myImage.raycastTarget = true;
    }
}
