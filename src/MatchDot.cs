/*
 * A dot in a matching exercise. A pointer press hands the dot to matchLogic and then locks the dot
 * briefly against repeat presses. The solo check toggle turns this dot's connecting line, and its
 * single child if it has one, green when linkedID equals ID and red otherwise. It also stops
 * raycasts on this dot and on its linked receiver, so the pair cannot be changed while it is
 * checked. Unchecking restores raycasts and turns the line black.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(HandCursorUI))]
public class MatchDot : MonoBehaviour, IPointerDownHandler
{
    public MatchLogic matchLogic;
    public bool isReceiver;
    public int ID;
    /// <summary>
    /// A value of -1 means no receiver is linked, and SoloCheck then skips the receiver lookup.
    /// </summary>
    public int linkedID = -1;
    public GameObject lineConnected;
    public bool buttonLocked;
    public SoloCheckButton soloCheckButton;
    public Color ValrirexGreen = new Color(0f, 0.8f, 0f, 1.0f);

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!buttonLocked)
        {
            // The lock is set before matchLogic is called and is released 0.31 s later, so any
            // further press within that window is ignored.
            buttonLocked = true;
            StartCoroutine(UnlockButton());
            matchLogic.DotClicked(this);
        }
    }

    private IEnumerator UnlockButton()
    {
        yield return new WaitForSeconds(0.31f);
        buttonLocked = false;
    }


    public void SoloCheckPressed1(bool playSound)
    {
        // The button's selection is flipped first, and the new state decides whether to check or
        // uncheck.
        soloCheckButton.isSelected = !soloCheckButton.isSelected;

        if (soloCheckButton.isSelected)
        {
            SoloCheck(playSound);
        }
        else
        {
            SoloUncheck();
        }
    }


    public void SoloUncheck()
    {
        matchLogic.SoloCheckIsSelected(false);
        GetComponent<Image>().raycastTarget = true;
        int s = 0;
        // After the loop, s holds the index of the receiver whose ID equals linkedID, or the last
        // index if none matches.
        for (int i = 0; i < matchLogic.Receivers.Count; i++)
        {
            s = i;
            if (matchLogic.Receivers[i].ID == linkedID)
            {
                break;
            }
        }
        matchLogic.Receivers[s].GetComponent<Image>().raycastTarget = true;


        soloCheckButton.ChangeToCheckBlue();
        lineConnected.GetComponent<Image>().color = Color.black;
        // The child is recoloured only when the line has exactly one child.
        if (lineConnected.transform.childCount == 1)
        {
            lineConnected.transform.GetChild(0).GetComponent<Image>().color = Color.black;
        }
    }

    public bool SoloCheck(bool playSound)
    {
        matchLogic.SoloCheckIsSelected(true);
        GetComponent<Image>().raycastTarget = false;
        if (linkedID != -1)
        {
            int s = 0;
            for (int i = 0; i < matchLogic.Receivers.Count; i++)
            {
                s = i;
                if (matchLogic.Receivers[i].ID == linkedID)
                {
                    break;
                }
            }
            matchLogic.Receivers[s].GetComponent<Image>().raycastTarget = false;
        }

        if(playSound)
        {
            // The result sound is told whether the pairing is correct.
            SoundManager_static.PlayExerciseResult(linkedID == ID);
        }

        // The pairing is correct when the dot is linked to the receiver with its own ID, for
        // example dot 3 linked to receiver 3.
        if (linkedID == ID)
        {
            soloCheckButton.ChangeToCorrect();
            lineConnected.GetComponent<Image>().color = ValrirexGreen;
            if (lineConnected.transform.childCount == 1)
            {
                lineConnected.transform.GetChild(0).GetComponent<Image>().color = ValrirexGreen;
            }

            return true;
        }
        else
        {
            soloCheckButton.ChangeToWrong();
            lineConnected.GetComponent<Image>().color = Color.red;
            if (lineConnected.transform.childCount == 1)
            {
                lineConnected.transform.GetChild(0).GetComponent<Image>().color = Color.red;
            }

            return false;
        }
    }
}
