/*
 * Shows a result mark on a UI Image by switching between the Available, Correct and Wrong sprites.
 * isSelected records whether a result is shown and isAllCorrect records which one, so
 * EnableSmallButton can restore the last result. The ChangeTo methods set a sprite without
 * touching either flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoloCheckAlwaysOn : MonoBehaviour
{
    public bool isSelected;

    public Sprite Available;
    public Sprite Correct,Wrong;

    public Image myImage;

    public bool isAllCorrect;

    public int ID;
    /// <summary>
    /// Makes the image clickable again and redraws it from its stored state: the last result if
    /// selected, otherwise the Available sprite.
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
            myImage.sprite = Available;
            myImage.raycastTarget = true;
        }
    }

    public void SilentlyUntoggle()
    {
        isSelected = false;
        myImage.sprite = Available;
    }

    /// <summary>
    /// The default of -1 keeps the stored isAllCorrect; 0 marks the result correct and any other
    /// count marks it wrong, so SilentlyToggle(2) shows Wrong.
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
            myImage.sprite = Correct;
        }
        else
        {
            myImage.sprite = Wrong;
        }



    }
    /// <summary>
    /// Same as SilentlyToggle() with no count: it shows the stored result without changing
    /// isAllCorrect.
    /// </summary>
    public void Toggle()
    {
        isSelected = true;

        if (isAllCorrect)
        {
            myImage.sprite = Correct;
        }
        else
        {
            myImage.sprite = Wrong;
        }
    }

    public void UnToggle()
    {
        isSelected = false;
        myImage.sprite = Available;
    }

    public void ChangeToCheckBlue()
    {
        myImage.sprite = Available;
        myImage.raycastTarget = true;
    }

    public void ChangeToCorrect()
    {
        myImage.sprite = Correct;
        myImage.raycastTarget = true;
    }
    public void ChangeToWrong()
    {
        myImage.sprite = Wrong;
        myImage.raycastTarget = true;
    }
}
