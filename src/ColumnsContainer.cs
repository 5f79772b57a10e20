using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a column grid under this object from three template panels: a large title, an optional
/// second title line and an entry slot. Child order is first-row titles, then second-row titles,
/// then entries, each block placed with SetSiblingIndex.
/// </summary>
public class ColumnsContainer : MonoBehaviour
{
    public int ColumnWidth = 310; // the original width is 284, but the input from the table above it is wider.
    public List<GameObject> textTitle1 = new List<GameObject>();
    public List<GameObject> textTitle2 = new List<GameObject>();
    public List<GameObject> slots = new List<GameObject>();
    public GameObject LargeTextPanelOriginal;
    public GameObject TextPanelOriginal;
    public GameObject PanelOriginal;
    public int numberOfColumns = 1;

    // Start is called before the first frame update
    public void Start()
    {
    }

    /// <summary>
    /// Width is columns times ColumnWidth, e.g. 3 columns give 930. textTitle1 is rebuilt with the
    /// original at index 0, while textTitle2 and slots only receive the new copies. Each loop
    /// starts at 1 because the originals already fill the first position.
    /// </summary>
    public void CreateLayout(int NumberOfColumns, bool secondLinePresent, int NumberOfEntries)
    {
        textTitle1.Clear();
        textTitle1.Add(LargeTextPanelOriginal);

        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(NumberOfColumns * ColumnWidth, 0);
        if (!secondLinePresent)
        {
            DestroyImmediate(TextPanelOriginal);
        }

        for (int i = 1; i < NumberOfColumns; i++)
        {
            GameObject labelTextPanel = Instantiate(LargeTextPanelOriginal, gameObject.transform); // 0 index is the first large text label up
            labelTextPanel.transform.SetSiblingIndex(i);
            textTitle1.Add(labelTextPanel);
        }

        if (secondLinePresent)
        {
            for (int i = 1; i < NumberOfColumns; i++)
            {
                GameObject secondLine = Instantiate(TextPanelOriginal, gameObject.transform);
                // Second-row copies go to sibling i + N, so they follow the N first-row titles.
                secondLine.transform.SetSiblingIndex(i + NumberOfColumns);
                textTitle2.Add(secondLine);
            }
        }

        for (int i = 1; i < NumberOfEntries; i++) //0th index is the one hardcoded above
        {
            GameObject gm = Instantiate(PanelOriginal, gameObject.transform);
            gm.name = "DragAndDropComponent" + i.ToString();
            // Entries start after both title rows, at 2N.
            gm.transform.SetSiblingIndex(i + NumberOfColumns * 2);
            slots.Add(gm);
        }

    }
}
