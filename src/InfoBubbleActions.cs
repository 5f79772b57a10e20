/*
 * Static text slots that other code fills with TMP_Text references and then relabels through the
 * three Rename methods; each method expects its slot to be assigned first.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class InfoBubbleActions 
{
    public static TMP_Text bookTypeButtonTMP;
    public static TMP_Text captionsTMP;
    public static TMP_Text upwardsTMP;



    public static void RenameBookTypeInfo(string bookTypeInfoText)
    {
        bookTypeButtonTMP.text = bookTypeInfoText;
    }

    public static void RenameCaptionsInfo(string captionsText)
    {
        captionsTMP.text = captionsText;
    }

    public static void RenameUpwardsInfo(string upwardsInfoText)
    {
        upwardsTMP.text = upwardsInfoText;
    }
}
