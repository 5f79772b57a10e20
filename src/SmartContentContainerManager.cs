/*
 * Shows a long list of verbs in a scroll view using a small pool of row objects, which are
 * recycled as the content scrolls rather than creating one row per verb. Awake builds the pool,
 * stacking rows 100 units apart and starting one row above the top, and RowsUsed keeps the rows in
 * top-to-bottom order. Each frame, Update compares the content's y position with lastYposition.
 * Small moves carry single rows from one end of the pool to the other, while jumps of 200 or more
 * lay out the whole pool again around the new position. upCounter and downCounter hold the verb
 * indices of the top and bottom pooled rows, and highThresshold is the scroll y at which the next
 * row must move.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SmartContentContainerManager : MonoBehaviour
{

    /// <summary>
    /// scrollable is read only in Awake to size the pool; ContainerRect is the moving content whose
    /// anchoredPosition.y drives Update.
    /// </summary>
    public RectTransform scrollable,ContainerRect;
    public GameObject irregularVerbEntryPrefab;
    /// <summary>
    /// Row pitch in UI units; every position, threshold and snap below is a multiple of it.
    /// </summary>
    private const int entryHeight = 100;
    private const int containerHeight = 11400;
    /// <summary>
    /// Number of rows that fit the viewport, rounded down plus one; set in Awake.
    /// </summary>
    public int VisibleRows;
    public Scrollbar myScrollBar;
    private float PosY;
    /// <summary>
    /// From these initializers highThresshold starts at 0 and upCounter at -1, which fits the rule
    /// highThresshold = (upCounter + 1) * entryHeight used after a jump. downCounter is set in
    /// Awake. As public fields these are serialized, so Inspector values can replace the starting
    /// numbers.
    /// </summary>
    public int highThresshold,lowThresshold = -900, downCounter, upCounter = -1;
    public List<string> Infinite = new List<string>();
    public List<string> SimplePast = new List<string>();
    public List<string> PastParticiple = new List<string>();
    public List<string> Greek = new List<string>();
    /// <summary>
    /// Pooled rows, kept ordered from top to bottom by Awake and by every branch of Update, so
    /// index 0 is recycled when scrolling down and the last index when scrolling up.
    /// </summary>
    public List<RectTransform> RowsUsed = new List<RectTransform>();



    /// <summary>
    /// VisibleRows plus two spare rows, set in Awake.
    /// </summary>
    public int numberOfRowsNeeded = -1;
    // Start is called before the first frame update
    void Start()
    {
    }

    public void Awake()
    {
        // The cast applies to the height before the division, so this is integer division: an
        // 850-unit viewport gives 850 / 100 + 1 = 9 visible rows, 11 pooled rows and downCounter
        // 9. Infinite must already hold at least numberOfRowsNeeded - 1 verbs here, because row i
        // reads Infinite[i - 1].
        VisibleRows = (int)scrollable.rect.height / entryHeight + 1;
        numberOfRowsNeeded = VisibleRows + 2;
        downCounter = VisibleRows;

        for (int i = 0; i < numberOfRowsNeeded; i++)
        {
            GameObject irregularVerbEntry = Instantiate(irregularVerbEntryPrefab, gameObject.transform);
            // Row 0 is the spare above the list and keeps the prefab's own text; rows 1 onward
            // show verbs 0, 1, 2 and so on in their third child's TMP text.
            if (i != 0)
            {
                irregularVerbEntry.transform.GetChild(2).GetComponent<TMPro.TMP_Text>().text = Infinite[i - 1];
            }

            // Each row is named after the verb index it shows, with -1 for the spare; Update
            // renames rows the same way when it recycles them.
            irregularVerbEntry.name = (i - 1).ToString();

            // i = 0 sits at y = +100, above the list, and i = 3 sits at y = -200, so the row for
            // verb i - 1 starts (i - 1) * 100 units down.
            irregularVerbEntry.GetComponent<RectTransform>().anchoredPosition = Vector2.down * (i - 1) * entryHeight;
            RowsUsed.Add(irregularVerbEntry.GetComponent<RectTransform>());
            // The tint stays with the row object, because Update changes only position, name and
            // text when it recycles rows.
            if (i % 2 == 0)
            {
                irregularVerbEntry.GetComponent<RawImage>().color = secondaryColor;
            }
        }

    }

    // Update is called once per frame
    public void Update()
    {
        // Runs only on frames where the content moved; lastYposition is updated at the end.
        if (lastYposition != ContainerRect.anchoredPosition.y)
        {
            // A larger y means the content moved up, so later verbs come into view at the bottom.
            if (lastYposition < ContainerRect.anchoredPosition.y)
            {
                // Moves under 200 units recycle rows one at a time; larger jumps go to the full
                // relayout below.
                if (ContainerRect.anchoredPosition.y - lastYposition < 200)
                {
                    // Rows move until the pool covers the view again, so a step between 100 and 199
                    // moves two; the bottom row stops at the last verb.
                    while (ContainerRect.anchoredPosition.y > highThresshold + entryHeight && downCounter < Infinite.Count - 1)
                    {

                        highThresshold += entryHeight;
                        lowThresshold += entryHeight;
                        downCounter++;
                        upCounter++;

                        // The top row jumps to the slot below the current bottom row. For example,
                        // with highThresshold 0 and y = 150, highThresshold becomes 100,
                        // downCounter 10 and upCounter 0, and row "-1" moves to y = -1000 to show
                        // verb 10.
                        RowsUsed[0].anchoredPosition = Vector2.down * downCounter * entryHeight;
                        RectTransform temp = RowsUsed[0];
                        // Rotates the list left by one so the moved row can go at the end, keeping
                        // top-to-bottom order.
                        for (int i = 0; i < RowsUsed.Count - 1; i++)
                        {
                            RowsUsed[i] = RowsUsed[i + 1];
                        }

                        temp.name = downCounter.ToString();
                        temp.transform.GetChild(2).GetComponent<TMPro.TMP_Text>().text = Infinite[downCounter];
                        RowsUsed[RowsUsed.Count - 1] = temp;
                    }
                }
                else
                {
                    // Snaps the position down to a whole row; y = 1234 gives 1200, so downCounter
                    // becomes 12, or less near the end so the last row shows the last verb.
                    float temp = ContainerRect.anchoredPosition.y - ContainerRect.anchoredPosition.y % entryHeight;
                    // The Min keeps downCounter + i inside Infinite for every pooled row; the
                    // largest index reached is Infinite.Count - 1.
                    downCounter = Mathf.Min((int)temp / entryHeight, Infinite.Count - numberOfRowsNeeded);
                    for (int i = 0; i < RowsUsed.Count; i++)
                    {
                        RowsUsed[i].anchoredPosition = Vector2.down * (downCounter + i) * entryHeight;
                        RowsUsed[i].name = (downCounter + i).ToString();
                        RowsUsed[i].transform.GetChild(2).GetComponent<TMPro.TMP_Text>().text = Infinite[downCounter + i];
                    }


                    // Turns downCounter from the top row's index into the bottom row's index.
                    // Continuing y = 1234 with 11 rows gives downCounter 22, upCounter 12,
                    // highThresshold 1300 and lowThresshold 1300 - 1200 = 100.
                    downCounter += numberOfRowsNeeded - 1;
                    upCounter = downCounter - numberOfRowsNeeded + 1;
                    highThresshold = (upCounter + 1) * entryHeight;
                    lowThresshold = highThresshold - (numberOfRowsNeeded + 1) * entryHeight;
                }
            }
            else
            {
                // Mirror of the upward case for content moving down: under 200 units, rows are
                // recycled one at a time from bottom to top.
                if (lastYposition - ContainerRect.anchoredPosition.y < 200)
                {
                    // Recycles while y is a full row below highThresshold. For example, from
                    // highThresshold 1300, y = 1150 recycles one row (1150 < 1200) and leaves
                    // highThresshold at 1200.
                    while (ContainerRect.anchoredPosition.y < highThresshold - entryHeight)
                    {

                        highThresshold -= entryHeight;
                        lowThresshold -= entryHeight;
                        downCounter--;
                        upCounter--;

                        // The bottom row moves to the slot above the current top, at the already
                        // decremented upCounter, and takes verb upCounter.
                        RowsUsed[RowsUsed.Count - 1].anchoredPosition = Vector2.down * upCounter * entryHeight;
                        RectTransform temp = RowsUsed[RowsUsed.Count - 1];
                        // Rotates the list right by one so the moved row becomes index 0.
                        for (int i = RowsUsed.Count - 1; i > 0; i--)
                        {
                            RowsUsed[i] = RowsUsed[i - 1];
                        }

                        temp.name = upCounter.ToString();
                        temp.transform.GetChild(2).GetComponent<TMPro.TMP_Text>().text = Infinite[upCounter];
                        RowsUsed[0] = temp;
                    }
                }
                else
                {
                    // Same snap and full relayout as for a large upward move.
                    float temp = ContainerRect.anchoredPosition.y - ContainerRect.anchoredPosition.y % entryHeight;
                    downCounter = Mathf.Min((int)temp / entryHeight, Infinite.Count - numberOfRowsNeeded);
                    for (int i = 0; i < RowsUsed.Count; i++)
                    {
                        RowsUsed[i].anchoredPosition = Vector2.down * (downCounter + i) * entryHeight;
                        RowsUsed[i].name = (downCounter + i).ToString();
                        RowsUsed[i].transform.GetChild(2).GetComponent<TMPro.TMP_Text>().text = Infinite[downCounter + i];
                    }


                    downCounter += numberOfRowsNeeded - 1;
                    upCounter = downCounter - numberOfRowsNeeded + 1;
                    highThresshold = (upCounter + 1) * entryHeight;
                    lowThresshold = highThresshold - (numberOfRowsNeeded + 1) * entryHeight;
                }
            }
            // Stored after the rows are updated, so the next frame's direction and step size are
            // measured from this frame's position.
            lastYposition = ContainerRect.anchoredPosition.y;
        }
    }
    /// <summary>
    /// Starts at 0 unless set in the Inspector, so the first frame with the content away from that
    /// value counts as movement.
    /// </summary>
    public float lastYposition;
    /// <summary>
    /// Tint for even-numbered pool slots, applied once in Awake.
    /// </summary>
    public Color secondaryColor;
}
