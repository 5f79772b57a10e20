/*
 * Runs one snake-search word grid. The first child of this object holds the letter tiles,
 * LettersPerRow to a row, and each tile forwards its press to ReceiveClick. Two presses mark the
 * ends of a selection, and the letters between them are joined and matched against hiddenWords. A
 * match reveals that word's highlight image. The count of found words drives the solo check button
 * and the SnakeSearchLogic slot counters. The check and show-correct buttons freeze or restore
 * tile input, and show or hide the highlights that were hidden at start.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(HandCursorUI))]
public class SnakeSearchComponent : MonoBehaviour
{
    [Tooltip("Sam Sample")]
    public int LettersPerRow;

    public SnakeSearchLogic SnakeLogic;
    public string[] hiddenWords;
    public GameObject[] highlightImages;
    /// <summary>
    /// Index-aligned with hiddenWords and highlightImages; true for a word whose highlight started
    /// inactive and is not yet found, which is what show-correct toggles.
    /// </summary>
    public bool[] isHidden;
    /// <summary>
    /// Stops a word that is matched again from being counted twice.
    /// </summary>
    bool[] isFound;

    /// <summary>
    /// -1 means no tile is selected; firstIndex holds the pending start of a selection.
    /// </summary>
    public int firstIndex;
    public int secondIndex;
    Transform grid;
    public bool[] isDisabled;
    public Color DefaultTileColor= Color.white;
    /// <summary>
    /// Number of distinct words found, compared with hiddenWords.Length to decide completion.
    /// </summary>
    public int revealedWords;
    public SoloCheckButton checkButton;
    public OrangeBlueToggleButton showCorrectButton;

    public void Start()
    {
        grid = transform.GetChild(0);
        // Arrays are sized here, so hiddenWords, highlightImages and the grid must be set before
        // Start, and highlightImages must be no longer than hiddenWords.
        isDisabled = new bool[grid.childCount];
        isHidden=  new bool[hiddenWords.Length];
        isFound = new bool[hiddenWords.Length];

        for (int i = 0; i < highlightImages.Length; i++)
        {
            if (!highlightImages[i].activeInHierarchy) //one, maybe more than 1, tiles my be hidden at the beggining of the exersce.
            {
                isHidden[i] = true;   
            }
        }
        
        firstIndex = -1;
        secondIndex = -1;
    }
    


    public void ReceiveClick(SnakeSearchTile tilesScript)
    {
        if (firstIndex == -1)
        {
            // The pressed tile becomes the start of the selection and turns yellow until a second
            // press.
            firstIndex = tilesScript.transform.GetSiblingIndex();
            if (firstIndex != -1)
            {
                tilesScript.SetTileToYellow();
            }
                
        }
        else
        {
            secondIndex = tilesScript.transform.GetSiblingIndex();
            Debug.Log(secondIndex);
            if (secondIndex != -1)
            {
                // Pressing the start tile again cancels the selection.
                if (firstIndex == secondIndex)
                {
                    grid.GetChild(firstIndex).GetComponent<SnakeSearchTile>().SetTileToWhite();
                    firstIndex= -1;
                    secondIndex= -1;
                    return;
                }

                string theFormedWord = string.Empty; 
                Debug.Log(Mathf.FloorToInt((float)firstIndex / (float)LettersPerRow));
                Debug.Log(Mathf.FloorToInt((float)secondIndex / (float)LettersPerRow));

                // A tile's row is its index divided by LettersPerRow, rounded down; with 5 per
                // row, tiles 9 and 6 share row 1 and read 6 through 9 left to right, even when
                // pressed right to left.
                if (Mathf.FloorToInt((float)firstIndex / (float)LettersPerRow) == Mathf.FloorToInt((float)secondIndex / (float)LettersPerRow))  //same lines
                {
                    Debug.Log("same lines");
                    if (secondIndex < firstIndex)
                    {
                        int initialFirstIndex = firstIndex;
                        firstIndex = secondIndex;
                        secondIndex = initialFirstIndex;

                    }
                    Debug.Log(firstIndex + " " + secondIndex);
                    for (int i = firstIndex; i <= secondIndex; i++)
                    {
                        theFormedWord += grid.GetChild(i).GetChild(0).GetComponent<TMP_Text>().text;
                    }
                    CheckIfWordIsCorrect(theFormedWord);
                }
                else
                {
                    // For different rows, every LettersPerRow-th tile is read from the lower
                    // index; with 5 per row, 2 and 12 read tiles 2, 7 and 12, while 2 and 8 read
                    // only 2 and 7.
                    if (firstIndex > secondIndex)
                    {
                        int largerIndex = firstIndex;
                        firstIndex = secondIndex;
                        secondIndex = largerIndex;
                    }
                    for (int i = firstIndex; i < (secondIndex+1); i += LettersPerRow)
                    {
                        theFormedWord += grid.GetChild(i).GetChild(0).GetComponent<TMP_Text>().text;
                        Debug.Log(theFormedWord);
                    }
                    CheckIfWordIsCorrect(theFormedWord);
                }

                //so you never click twice to form a word
            }

            // Reached only after a match, because a failed match already reset both indices; it
            // whitens every tile in the index range, which for a column word includes tiles of the
            // rows between.
            if (firstIndex != -1 && secondIndex != -1)
            {
                if (firstIndex > secondIndex)
                {
                    int i = firstIndex;
                    firstIndex = secondIndex;
                    secondIndex = i;  
                }
                for (int i = firstIndex; i <= secondIndex; i++)
                {
                    grid.GetChild(i).GetComponent<SnakeSearchTile>().SetTileToWhite();
                }



                firstIndex = -1;
                secondIndex = -1;
            }
        }
    }

    /// <summary>
    /// Words must match exactly, including case; only the first matching entry not yet found is revealed.
    /// </summary>
    void CheckIfWordIsCorrect(string theFormedWord)
    {
        Debug.Log(theFormedWord);
        int foundIndex = -1;
        for (int i = 0; i < hiddenWords.Length; i++)
        {
            if(hiddenWords[i] == theFormedWord && !isFound[i])
            {
                foundIndex = i;
                break;
            }
        }
        // On no match, only the two end tiles are whitened and the selection reset, so
        // ReceiveClick skips its own cleanup.
        if (foundIndex == -1)
        {
            grid.GetChild(firstIndex).GetComponent<SnakeSearchTile>().SetTileToWhite();
            grid.GetChild(secondIndex).GetComponent<SnakeSearchTile>().SetTileToWhite();
            firstIndex = -1;
            secondIndex = -1;
            return;
        }
        highlightImages[foundIndex].SetActive(true);
        isHidden[foundIndex] = false;
        isFound[foundIndex] = true;
        revealedWords += 1;
        // The first find in this grid adds one active slot to SnakeSearchLogic and enables the
        // small check button; later finds change neither.
        if(revealedWords == 1)
        {
            checkButton.EnableSmallButton();
            SnakeLogic.NumberOfSlotsActive += 1;
        }
        // Once every word is found, the tiles stop taking raycasts, so no further presses reach
        // them.
        if (AllWordsFound())
        {
            DisableAllTheTiles();
        }
        
    }

    void DisableAllTheTiles()
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            grid.GetChild(i).GetComponent<RawImage>().raycastTarget = false;
        }
    }



    public void CheckButtonPressed(bool playSound)
    {
        // Flips the solo check state. When on, input is frozen, the result can be played as a
        // sound, and SnakeLogic re-evaluates the group. When off, the check is undone and the
        // shared Check button is quietly untoggled.
        checkButton.isSelected = !checkButton.isSelected;
        if (checkButton.isSelected)
        {
            DisableAllTheTiles();
            if (playSound)
            {
                SoundManager_static.PlayExerciseResult(SoloCheck());
            }
            else
            {
                SoloCheck();
            }
            SnakeLogic.CheckIfAllAreChecked();
        }
        else
        {
            SoloUnCheck();
            EnableAllTiles();
            ButtonActions.SilentlyUntoggle(UIButton.Check);
        }
    }

    public void SoloUnCheck()
    {
        // Lowering the counter goes through the property setter, which recalculates the shared
        // Check button.
        SnakeLogic.NumberOfSlotsChecked -= 1;
        if (!AllWordsFound())
        { 
            EnableAllTiles();
        }

        if (revealedWords>0)
        {
            checkButton.ChangeToCheckBlue();
        }

        // Hiding show-correct while it is pressed also hides the highlights it revealed.
        if (showCorrectButton.gameObject.activeInHierarchy)
        {
            showCorrectButton.SetButtonColorToBlue();
            showCorrectButton.gameObject.SetActive(false);

            if (showCorrectButton.isSelected)
            {
                SoloReInstate();
                showCorrectButton.isSelected = false;
            }
        }

    }

    void EnableAllTiles()
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            grid.GetChild(i).GetComponent<RawImage>().raycastTarget = true;
         }
    }

    /// <summary>
    /// Compares a count; a word already found is not counted again.
    /// </summary>
    public bool AllWordsFound()
    {
        if(revealedWords == hiddenWords.Length)
            return true;
        return false;
    }
    public bool SoloCheck()
    {
        SnakeLogic.NumberOfSlotsChecked += 1;
        // A half-made selection is dropped so its yellow start tile does not stay into the checked
        // state.
        if (firstIndex != -1)
        {
            grid.GetChild(firstIndex).GetComponent<SnakeSearchTile>().SetTileToWhite(); 
            firstIndex= -1;
        } 
       
       

        // Correct only when every hidden word is found; otherwise the show-correct button appears.
        if (AllWordsFound())
        {
            checkButton.ChangeToCorrect();
            return true;
        }
        else
        {
            checkButton.ChangeToWrong();
            showCorrectButton.gameObject.SetActive(true);
            return false;
        }
    }

    public void ShowCorrectButtonPressed()
    {
        if (showCorrectButton.isSelected)
            ShowAllSolo();
        else
            SoloReInstate();
    }

    public void SoloReInstate()
    {
        // Hides only highlights still flagged hidden, so found words and words visible at start
        // stay shown.
        for (int i = 0; i < highlightImages.Length; i++)
        {
            if (isHidden[i])
            {
                highlightImages[i].SetActive(false);     
            }
        }
    }

    public void ShowAllSolo()
    {
        for (int i = 0; i < highlightImages.Length; i++)
        {
            if (isHidden[i])//we dont want to reveal a box that ws supposted to be revealed through some learning. we talk about snakeSearch as being an evaluation tool that could be used later
            {
                highlightImages[i].SetActive(true);
            }
        }
    }
}
