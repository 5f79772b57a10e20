/*
 * Copies its three text references into InfoBubbleActions' static fields during Awake, then
 * destroys this component while leaving its GameObject in place.
 */
using TMPro;
using UnityEngine;

public class LoadAllCaptionsToInfoBubblesModel : MonoBehaviour
{
    public TMP_Text captionsInfo;
    public TMP_Text upwardsInfo;
    public TMP_Text bookTypeInfo;
    public void Awake()
    {
        InfoBubbleActions.bookTypeButtonTMP = bookTypeInfo;
        InfoBubbleActions.captionsTMP = captionsInfo;
        InfoBubbleActions.upwardsTMP = upwardsInfo;
        Destroy(this);
    }
}
