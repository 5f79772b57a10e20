/*
 * Forwards clicks to oralSummaryLogic, passing itself so the logic can tell which section was
 * pressed. It also switches its Image between blue and an orange.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonPlaySection : MonoBehaviour, IPointerClickHandler
{
    public int ID;
    public OralSummaryLogic oralSummaryLogic;

    Color Orange = new Color(224 / 255f, 111 / 255f, 8 / 255f);
    bool isBlue = true;

    public void OnPointerClick(PointerEventData eventData)
    {
        oralSummaryLogic.RequestToPlaySection(this);
    }


    public void ChangeButtonColor()
    {
        // isBlue tracks the colour these methods last set; it is never read back from the Image.
        isBlue = !isBlue;
        if (isBlue)
        {
            GetComponent<Image>().color = Color.blue;
        }
        else
        {
            GetComponent<Image>().color = Orange;

        }
    }

    public void SetButtonColorToBlue()
    {
        isBlue = true;
        GetComponent<Image>().color = Color.blue;
    }

}
