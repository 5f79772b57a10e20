/*
 * Stacks the object's children from the top down. Each child keeps its x anchored position and
 * gets a y equal to minus the sum of the heights (sizeDelta.y) and verticalGap of the children
 * above it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleRank : MonoBehaviour
{
    public int verticalGap;

    public void RankItems()
    {
        int itemsCount = gameObject.transform.childCount;
        float lastAnchor = 0.0f;

        for (int i = 0; i < itemsCount; i++)
        {
            gameObject.transform.GetChild(i).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(gameObject.transform.GetChild(i).gameObject.GetComponent<RectTransform>().anchoredPosition.x, lastAnchor);
            // Example: with heights 50 and 30 and a gap of 10, three children get y = 0, -60 and
            // -100.
            lastAnchor += -(gameObject.transform.GetChild(i).gameObject.GetComponent<RectTransform>().sizeDelta.y + verticalGap);
            
            // Rebuilds each child's layout at once, so its size is updated within the same call.
            LayoutRebuilder.ForceRebuildLayoutImmediate(gameObject.transform.GetChild(i).gameObject.GetComponent<RectTransform>());
        }

    }

    public void Rank()
    {
        RankItems();
    }
}
