/*
 * Handles clicks on TextMeshPro links and colours a link's text. CallTheLogic finds the link under
 * the mouse, unless play-all is on, and hands this component to ListenAndReadLogic.
 * CalculateLinkPoints records the link's start and end positions in the markup. AddColourText and
 * RemoveColourText then wrap and unwrap that span in a colour tag.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ClickableText : MonoBehaviour
{
    public string ColorHexadecimalValue = "0000FF";
    private string colorLink;

    public TMP_Text myText;
    public List<AudioClip> SoundFiles = new List<AudioClip>();
    public ListenAndReadLogic listenAndReadLogic;

    public int newLinkIndex;
    public bool readingInProgress;

    public TMP_LinkInfo linkInfo;
    public string linkId;

    public int StartIndex;
    public int EndIndex;

    public string tempString;
    public int insertPointEnd;
    public int insertPointStart;
    public int numberOfLinks;

    public bool beginningLinked;
    public bool endLinked;

    // Start is called before the first frame update
    public void Start()
    {
        // With a six-digit hex value this tag is 15 characters long, which RemoveColourText relies
        // on.
        colorLink = "<color=#"+ColorHexadecimalValue + ">";
    }
    
    public void CallTheLogic()
    {

        if (!listenAndReadLogic.isPlayAllOn)
        {
            
            // A null camera fits a Screen Space Overlay canvas. The result is -1 when the mouse is
            // over no link.
            newLinkIndex = TMP_TextUtilities.FindIntersectingLink(myText, Input.mousePosition, null); //When you see the arrow cursor.

            if (newLinkIndex != -1) //When you hover or click on the linked text
            {
                linkInfo = myText.textInfo.linkInfo[newLinkIndex]; //Picking out the linkId and its characteristic
                linkId = linkInfo.GetLinkID();

                //Calling the logic on the first click

                listenAndReadLogic.FirstTextClickCall(this);
            }
        }
    }

    public void CalculateLinkPoints(int linkIndex)
    {
        linkInfo = myText.textInfo.linkInfo[linkIndex];
        linkId = linkInfo.GetLinkID();

        string SourceString_temp = myText.text;

        StartIndex = MyGameUtilities.GetIndexOfTargetStringOfAtTimesX(SourceString_temp, "<link=", linkIndex + 1, 3);
        // Subtracting 7, the length of "</link>", turns the returned position into the point just
        // before the closing tag.
        EndIndex = MyGameUtilities.GetIndexOfTargetStringOfAtTimesX(SourceString_temp, "</link>", linkIndex + 1, 0) - 7;
    }

    public void AddColourText(int linkId)
    {
        tempString = myText.text;
        // The closing tag is inserted at the later index first, so StartIndex still points to the
        // same place when the opening tag goes in.
        tempString = tempString.Insert(EndIndex, "</color>");
        tempString = tempString.Insert(StartIndex, colorLink);
        myText.text = tempString;
    }

    public void RemoveColourText()
    {
        tempString = myText.text;
        // Removing the 15-character opening tag first shifts "</color>" back to EndIndex, so the
        // second removal takes its 8 characters there.
        tempString = tempString.Remove(StartIndex, 15);
        tempString = tempString.Remove(EndIndex, 8);
        myText.text = tempString;
    }
}
