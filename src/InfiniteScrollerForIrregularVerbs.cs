/*
 * Shows a long list of entries with four text columns using a small pool of reused row objects.
 * ChangeInDimentions sizes the pool from the viewport height and InstantiateRowList builds it.
 * ScrollingAway, fed the container's y offset, either moves one row from one end of the pool to
 * the other or, after a larger jump, lays the whole pool out again. Four parallel string lists
 * hold the texts and four parallel bool lists hold each entry's per-column reveal flag;
 * EnableDisableTextAndBinoculars copies both onto a row, and the two Store methods change only the
 * flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class InfiniteScrollerForIrregularVerbs : MonoBehaviour
{
    public RectTransform scrollable;
    public GameObject irregularVerbEntryPrefab;
    /// <summary>
    /// Row pitch in UI units; every row position, data index and scroll threshold below is derived
    /// from it.
    /// </summary>
    private const int entryHeight = 100;
    /// <summary>
    /// Starts at 0, and since the computed value is at least 2, the first ChangeInDimentions call
    /// always builds the pool.
    /// </summary>
    public int VisibleRows;
    public int numberOfRowsNeeded = -1;
    public RectTransform ContainerRect;
    /// <summary>
    /// Container y from the previous call that saw movement; ScrollingAway compares against it to
    /// tell the scroll direction.
    /// </summary>
    public float lastYposition;
    public float newYposition;
    public Color secondaryColor;
    /// <summary>
    /// Data indices shown by the first and last pooled rows; they differ by numberOfRowsNeeded - 1
    /// after every update, and MinVisible can drop below 0 when the content is pulled past its top.
    /// </summary>
    public int MinVisible;
    public int MaxVisible;
    public Texture binoculars;
    public Texture glowingBinoculars;
    public IrregularVerbsMainToggle infiniteButton;
    public IrregularVerbsMainToggle simplePastButton;
    public IrregularVerbsMainToggle pastParticleButton;
    public IrregularVerbsMainToggle greekButton;

    /// <summary>
    /// Pooled rows ordered top to bottom: index 0 is the row with the highest anchored y.
    /// </summary>
    public List<RectTransform> RowsUsed = new List<RectTransform>();

    /// <summary>
    /// Parallel lists indexed by data index; any index passed to EnableDisableTextAndBinoculars
    /// must be valid in all eight lists.
    /// </summary>
    public List<string> Infinite = new List<string>();
    public List<string> SimplePast = new List<string>();
    public List<string> PastParticiple = new List<string>();
    public List<string> Greek = new List<string>();

    /// <summary>
    /// Per-entry reveal flags for each column; true shows that column's text and the glowing
    /// texture.
    /// </summary>
    public List<bool> isInfiniteSelected = new List<bool>();
    public List<bool> isSimplePastSelected = new List<bool>();
    public List<bool> isPastParticipleSelected = new List<bool>();
    public List<bool> isGreekSelected = new List<bool>();

    /// <summary>
    /// Hold the row being moved during a one-row recycle while the list is rotated.
    /// </summary>
    private RectTransform firstBecomesLast;
    private RectTransform lastBecomesFirst;

    public AudioSource audioSource;

    /// <summary>
    /// Rebuilds the pool only when the row count for the current height changes. The int cast
    /// applies to the height before the integer division, so a 550.7-high viewport gives 550 / 100
    /// = 5, VisibleRows 7 and 8 pooled rows.
    /// </summary>
    public void ChangeInDimentions()
    {
        if (VisibleRows != ((int)scrollable.rect.height / entryHeight) + 2)
        {

            for (int i = RowsUsed.Count - 1; i >= 0; i--)
            {
                // DestroyImmediate removes the old rows before new ones are created, and it also
                // works when this runs in edit mode through the ExecuteAlways caller.
                DestroyImmediate(RowsUsed[i].gameObject);
            }

            RowsUsed.Clear();

            VisibleRows = ((int)scrollable.rect.height / entryHeight) + 2;
            numberOfRowsNeeded = VisibleRows + 1;

            InstantiateRowList();
        }
    }

    /// <summary>
    /// Resets the container to the top and builds rows for data indices 0 upward; the data lists
    /// must hold at least numberOfRowsNeeded entries or EnableDisableTextAndBinoculars reads past
    /// their end.
    /// </summary>
    private void InstantiateRowList()
    {
        ContainerRect.anchoredPosition = Vector2.zero;
        MinVisible = 0;
        lastYposition = 0;

        for (int i = 0; i < numberOfRowsNeeded; i++)
        {
            GameObject newEntry = Instantiate(irregularVerbEntryPrefab, transform);

            // The prefab's child order is a fixed contract: children 1, 4, 7 and 9 carry
            // EyeControllers, 0, 3 and 6 carry speakers, and 2, 5, 8 and 10 hold the texts written
            // in EnableDisableTextAndBinoculars.
            newEntry.transform.GetChild(1).GetComponent<EyeController>().irregularVerbsMainToggle = infiniteButton;
            newEntry.transform.GetChild(4).GetComponent<EyeController>().irregularVerbsMainToggle = simplePastButton;
            newEntry.transform.GetChild(7).GetComponent<EyeController>().irregularVerbsMainToggle = pastParticleButton;
            newEntry.transform.GetChild(9).GetComponent<EyeController>().irregularVerbsMainToggle = greekButton;
            newEntry.transform.GetChild(0).GetComponent<IrregularVerbSpeaker>().audioSource = audioSource;
            newEntry.transform.GetChild(3).GetComponent<IrregularVerbSpeaker>().audioSource = audioSource;
            newEntry.transform.GetChild(6).GetComponent<IrregularVerbSpeaker>().audioSource = audioSource;


            EnableDisableTextAndBinoculars(newEntry.transform, i);


            // Row names track the data index a row currently shows and are rewritten on every
            // recycle.
            newEntry.name = i.ToString();

            newEntry.GetComponent<RectTransform>().anchoredPosition = Vector2.down * i * entryHeight;

            RowsUsed.Add(newEntry.GetComponent<RectTransform>());

            // Even indices get the secondary colour here while odd ones keep the prefab colour;
            // the recycle paths set odd rows to white explicitly.
            if (i % 2 == 0)
            {
                newEntry.GetComponent<RawImage>().color = secondaryColor;
            }
        }
        MaxVisible = numberOfRowsNeeded - 1;

    }

    /// <summary>
    /// Takes the container's current y, which grows as the content moves up. Nothing happens unless
    /// y changed since the last handled call.
    /// </summary>
    public void ScrollingAway()
    {

        newYposition = ContainerRect.anchoredPosition.y;

        if (newYposition != lastYposition)
        {
            if (newYposition > lastYposition)
            {
                // Downward scroll acts only once the top row has fully left the viewport, i.e. its
                // bottom edge (row index × 100 + 100) is above y; with the top row at 0 and y =
                // 150, 100 < 150 holds.
                if ((-RowsUsed[0].anchoredPosition.y + entryHeight) < newYposition) //The second ANCHORED POSITION ALSO CHANGES HOW FAR IT NEEDS TO GO BEFORE CHANGING ROWS
                {
                    // Less than two rows past the top row counts as a one-row recycle (0 + 150 <
                    // 200); a larger jump, such as a fling to y = 1250, takes the relayout branch
                    // instead.
                    if ((RowsUsed[0].anchoredPosition.y + newYposition) < 200)
                    {
                        // The top row goes one pitch below the current bottom row, and both
                        // visible indices advance by one.
                        RowsUsed[0].anchoredPosition = RowsUsed[RowsUsed.Count - 1].anchoredPosition + (Vector2.down * entryHeight);
                        MinVisible += 1;
                        MaxVisible += 1;

                        firstBecomesLast = RowsUsed[0];

                        // Rotates the list left so the moved row becomes the last element and the
                        // top-to-bottom order holds.
                        for (int i = 0; i < RowsUsed.Count - 1; i++)
                        {
                            RowsUsed[i] = RowsUsed[i + 1];

                        }

                        firstBecomesLast.name = MaxVisible.ToString();

                        // Both colours are set because a recycled row may still carry either one
                        // from its previous index.
                        if (MaxVisible % 2 == 0)
                        {
                            firstBecomesLast.GetComponent<RawImage>().color = secondaryColor;
                        }
                        else
                        {
                            firstBecomesLast.GetComponent<RawImage>().color = Color.white;
                        }

                        // Past the end of the data, the moved row keeps whatever text it had
                        // before.
                        if (MaxVisible <= Infinite.Count - 1)
                        {
                            EnableDisableTextAndBinoculars(firstBecomesLast.transform, MaxVisible);
                        }


                        RowsUsed[RowsUsed.Count - 1] = firstBecomesLast;
                    }
                    else
                    {

                        // Rounds y down to a multiple of the pitch: y = 350 gives 300, MinVisible
                        // 3, and the rows are placed at -300, -400 and so on.
                        float yPosNew = ContainerRect.anchoredPosition.y - (ContainerRect.anchoredPosition.y % entryHeight);

                        MinVisible = (int)yPosNew / entryHeight;

                        for (int i = 0; i < RowsUsed.Count; i++)
                        {
                            RowsUsed[i].anchoredPosition = Vector2.down * (MinVisible + i) * entryHeight;
                            RowsUsed[i].name = (MinVisible + i).ToString();
                            if (MinVisible + i <= Infinite.Count - 1)
                            {
                                EnableDisableTextAndBinoculars(RowsUsed[i].transform, MinVisible + i);

                                if ((MinVisible + i) % 2 == 0)
                                {
                                    RowsUsed[i].GetComponent<RawImage>().color = secondaryColor;
                                }
                                else
                                {
                                    RowsUsed[i].GetComponent<RawImage>().color = Color.white;
                                }
                            }
                        }

                        // Keeps MaxVisible matched to the pool size after the relayout.
                        MaxVisible = MinVisible + numberOfRowsNeeded - 1;

                    }
                }
            }
            else if ((-RowsUsed[0].anchoredPosition.y + entryHeight) > newYposition) //The second ANCHORED POSITION ALSO CHANGES HOW FAR IT NEEDS TO GO BEFORE CHANGING ROWS
            {
                // Upward scroll: the enclosing test fires while y is above the top row's bottom
                // edge. A gap under 101 between the top row's top and y brings one row from the
                // bottom to the top; with the top row at -300 and y = 350, 300 - 350 = -50, so the
                // last row moves to -200 and MinVisible drops to 2.
                if ((-RowsUsed[0].anchoredPosition.y - newYposition) < (entryHeight + 1))
                {
                    RowsUsed[RowsUsed.Count - 1].anchoredPosition = RowsUsed[0].anchoredPosition + (Vector2.up * entryHeight);
                    MinVisible -= 1;
                    MaxVisible -= 1;

                    lastBecomesFirst = RowsUsed[RowsUsed.Count - 1];

                    // Rotates the list right so the moved row becomes element 0.
                    for (int i = RowsUsed.Count - 1; i >= 1; i--)
                    {
                        RowsUsed[i] = RowsUsed[i - 1];

                    }

                    lastBecomesFirst.name = MinVisible.ToString();
                    if (MinVisible % 2 == 0)
                    {
                        lastBecomesFirst.GetComponent<RawImage>().color = secondaryColor;
                    }
                    else
                    {
                        lastBecomesFirst.GetComponent<RawImage>().color = Color.white;
                    }

                    // MinVisible is negative when the content is pulled past its top, and no entry
                    // exists for that index.
                    if (MinVisible >= 0)
                    {
                        EnableDisableTextAndBinoculars(lastBecomesFirst.transform, MinVisible);
                    }


                    RowsUsed[0] = lastBecomesFirst;
                }

                else
                {
                    // The C# remainder keeps the sign of y, so y = -150 gives -150 - (-50) = -100
                    // and MinVisible -1; the check below skips negative indices as well as those
                    // past the end.
                    float yPosNew = ContainerRect.anchoredPosition.y - (ContainerRect.anchoredPosition.y % entryHeight);

                    MinVisible = (int)yPosNew / entryHeight;

                    for (int i = 0; i < RowsUsed.Count; i++)
                    {
                        RowsUsed[i].anchoredPosition = Vector2.down * (MinVisible + i) * entryHeight;

                        RowsUsed[i].name = (MinVisible + i).ToString();
                        if (MinVisible + i >= 0 && MinVisible + i <= Infinite.Count - 1)
                        {
                            EnableDisableTextAndBinoculars(RowsUsed[i].transform, MinVisible + i);

                            if ((MinVisible + i) % 2 == 0)
                            {
                                RowsUsed[i].GetComponent<RawImage>().color = secondaryColor;
                            }
                            else
                            {
                                RowsUsed[i].GetComponent<RawImage>().color = Color.white;
                            }
                        }
                    }

                    MaxVisible = MinVisible + numberOfRowsNeeded - 1;
                }



            }

            // Set only after a movement, so the next call compares against the last position that
            // was handled.
            lastYposition = newYposition;


        }





    }

    /// <summary>
    /// Sets one column's flag for every entry. The type codes 2, 5, 8 and 10 match the child
    /// indices of that column's text in a row, and any other value changes nothing. Rows already on
    /// screen are not repainted here.
    /// </summary>
    public void StoreBinocularOptionALL(int type, bool state)
    {
        switch (type)
        {
            case 2:
                for (int i = 0; i < isInfiniteSelected.Count; i++)
                {
                    isInfiniteSelected[i] = state;
                }
                break;
            case 5:
                for (int i = 0; i < isSimplePastSelected.Count; i++)
                {
                    isSimplePastSelected[i] = state;
                }
                break;
            case 8:
                for (int i = 0; i < isPastParticipleSelected.Count; i++)
                {
                    isPastParticipleSelected[i] = state;
                }
                break;
            case 10:
                for (int i = 0; i < isGreekSelected.Count; i++)
                {
                    isGreekSelected[i] = state;
                }
                break;

        }
    }

    /// <summary>
    /// Writes one data entry onto a pooled row: first the four texts, then for each column either
    /// shows the text, marks its EyeController selected and sets the glowing texture, or hides the
    /// text and sets the plain texture.
    /// </summary>
    public void EnableDisableTextAndBinoculars(Transform entry, int index)
    {
        entry.GetChild(2).GetComponent<TMPro.TMP_Text>().text = Infinite[index];
        entry.GetChild(5).GetComponent<TMPro.TMP_Text>().text = SimplePast[index];
        entry.GetChild(8).GetComponent<TMPro.TMP_Text>().text = PastParticiple[index];
        entry.GetChild(10).GetComponent<TMPro.TMP_Text>().text = Greek[index];

        if (isInfiniteSelected[index]) //Turn white text
        {
            entry.GetChild(2).gameObject.SetActive(true);
            entry.GetChild(1).GetComponent<EyeController>().isSelected = true;
            entry.GetChild(1).GetComponent<RawImage>().texture = glowingBinoculars;
        }
        else
        {
            entry.GetChild(2).gameObject.SetActive(false);
            entry.GetChild(1).GetComponent<EyeController>().isSelected = false;
            entry.GetChild(1).GetComponent<RawImage>().texture = binoculars;
        }

        if (isSimplePastSelected[index]) //Turn white text
        {
            entry.GetChild(5).gameObject.SetActive(true);
            entry.GetChild(4).GetComponent<EyeController>().isSelected = true;
            entry.GetChild(4).GetComponent<RawImage>().texture = glowingBinoculars;
        }
        else
        {
            entry.GetChild(5).gameObject.SetActive(false);
            entry.GetChild(4).GetComponent<EyeController>().isSelected = false;
            entry.GetChild(4).GetComponent<RawImage>().texture = binoculars;
        }

        if (isPastParticipleSelected[index]) //Turn white text
        {
            entry.GetChild(8).gameObject.SetActive(true);
            entry.GetChild(7).GetComponent<EyeController>().isSelected = true;
            entry.GetChild(7).GetComponent<RawImage>().texture = glowingBinoculars;
        }
        else
        {
            entry.GetChild(8).gameObject.SetActive(false);
            entry.GetChild(7).GetComponent<EyeController>().isSelected = false;
            entry.GetChild(7).GetComponent<RawImage>().texture = binoculars;
        }

        if (isGreekSelected[index]) //Turn white text
        {
            entry.GetChild(10).gameObject.SetActive(true);
            entry.GetChild(9).GetComponent<EyeController>().isSelected = true;
            entry.GetChild(9).GetComponent<RawImage>().texture = glowingBinoculars;
        }
        else
        {
            entry.GetChild(10).gameObject.SetActive(false);
            entry.GetChild(9).GetComponent<EyeController>().isSelected = false;
            entry.GetChild(9).GetComponent<RawImage>().texture = binoculars;
        }
    }

    /// <summary>
    /// Sets one entry's flag in one column using the same type codes as StoreBinocularOptionALL;
    /// index must be valid in that list, and the row is not repainted here.
    /// </summary>
    public void StoreBinocularOptionSolo(int type, bool state, int index)
    {
        switch (type)
        {
            case 2:
                isInfiniteSelected[index] = state;
                break;
            case 5:
                isSimplePastSelected[index] = state;
                break;
            case 8:
                isPastParticipleSelected[index] = state;
                break;
            case 10:
                isGreekSelected[index] = state;
                break;

        }

    }





}
