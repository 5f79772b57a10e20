/*
 * Stacks the child rectangles downward from y 0, spacing each one by its first child's height plus
 * verticalSpacing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonLayout2 : MonoBehaviour
{
    public float verticalSpacing = 20;
    float totalY;
    

    public void RankAndFile()
    {
        totalY = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<RectTransform>().anchoredPosition = new Vector2(0,totalY);

            // Rebuilds the inner layout first so its height is current. For example, heights 50
            // and 30 with spacing 20 place three children at 0, -70 and -120.
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform.GetChild(i).GetChild(0).GetComponent<RectTransform>());
            totalY -=  transform.GetChild(i).GetChild(0).GetComponent<RectTransform>().rect.height + verticalSpacing;
        }
    }
}
