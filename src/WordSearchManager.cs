/*
 * Drives a bilingual word-lookup panel. It parses a '$'-separated master word list into entries,
 * then narrows them by typed substring, by starting letter or by loading a lesson text, and
 * renders the result as numbered TextMeshPro links spread over the WordSearchBlocks text blocks,
 * one hundred per block. A hover coroutine polls the link under the mouse every tenth of a second,
 * tints it blue and records its link index in SelectedWordID; WordClicked reads that value, so a
 * click only registers on a word the poll has already seen. A click fills the English, Greek and
 * image texts, marks the word green and shows the speaker, whose PlaySound calls back into
 * LoadSound to fetch the clip through Addressables by the entry's sound path. After each render,
 * RecalibrateBlocksAndContainer stacks the active blocks and sizes the scroll container to fit
 * them.
 */
using System;                                   //for StringSplitOptions
using UnityEngine;                              //for Mono
using System.Collections;                       //for IEnumerator
using System.Linq;                              //for Where and ToArray
using System.Collections.Generic;               //for List
using UnityEngine.UI;                           //for Text
using UnityEngine.Networking;
using TMPro;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations; 

/// <summary>
/// CurrentListEntries is the shared state: every render writes links numbered by position in it,
/// and every click and sound load reads back from it by that number.
/// </summary>
public class WordSearchManager : MonoBehaviour
{
    //AddressableAssets
    private AsyncOperationHandle soundHandle;
    private AssetReference imageReference;

    //Canvas input related
    public TMP_Text englishText;
    public TMP_Text greekText;
    public TMP_Text ImageStringTMP;
    public Texture ClearSprite;
    public WordSearchSpeaker speaker;
    public string audioStringLocation;
    public AudioSource audioSource;

    /// <summary>
    /// The hover coroutine sets this to an index into the hovered block's textInfo.linkInfo array,
    /// not to a list position; -1 means no link is under the cursor.
    /// </summary>
    public int SelectedWordID = -1;                //records the ID of the word last clicked
    /// <summary>
    /// ClearInfoParts resets this to -1, so a later click on the same link reloads the details
    /// instead of only replaying the sound.
    /// </summary>
    public int LastGoodID = -1;                    //track last good word ID so a new retrieval/start isn't necessary
    /// <summary>
    /// Zero-based position in CurrentListEntries, parsed from the clicked link's ID minus one;
    /// LoadSound uses it to pick the sound path.
    /// </summary>
    private int CompleteWordListIndex = -1;        //track the Word the user selects in the WORD LIST

    //ID selector Switches
    public const float SizeOfWordSearchComponent = 5189.44f;
    public TextAsset CompleteWordList;
    /// <summary>
    /// Full parsed list; only LoadCompleteMasterList fills it, and lesson entries never enter it.
    /// </summary>
    public List<WordSearchEntry> MasterWordListEntries = new List<WordSearchEntry>();
    /// <summary>
    /// The list currently rendered; link numbers map into it, so it must not change between a
    /// render and a click without a re-render.
    /// </summary>
    public List<WordSearchEntry> CurrentListEntries = new List<WordSearchEntry>();
    public int visibleTopIndex;
    /// <summary>
    /// Scratch character positions used while inserting colour tags around one link; both hovering
    /// and clicking overwrite them.
    /// </summary>
    public int startingIndex;
    public int endingIndex;
    /// <summary>
    /// Kept so CursorExitedWordList can stop the same poll that CursorEnteredWordList started.
    /// </summary>
    private IEnumerator HighlightWordsCoroutine;
    public bool isCursorHand;
    public Texture2D handCursor;
    public Vector2 hotSpot = Vector2.zero;

    /// <summary>
    /// One word-list row. Master entries take all four strings from '$'-separated fields, while
    /// lesson entries build soundPath from the lesson name and line number and are the only ones
    /// given an internalIndex.
    /// </summary>
    public class WordSearchEntry
    {
        public string english;
        public string greek;
        public string soundPath;
        public string ImageString;
        public int internalIndex;
    }

    //List Scale based on devicescreens
    public WordListManager wordListManager;

    //Word List input Related
    public RectTransform WordSearch_Container;
    public TMP_InputField wordInput;
    public GameObject ExitButton;
    /// <summary>
    /// Blocks past the last used one are deactivated, which is where RecalibrateBlocksAndContainer
    /// stops stacking.
    /// </summary>
    public GameObject[] WordSearchBlocks = new GameObject[14];
    /// <summary>
    /// Block the hover poll last highlighted in; WordClicked reads link info from it.
    /// </summary>
    public TMP_Text theTextFromBlock;
    /// <summary>
    /// Block holding the green highlight, so the next click can strip it.
    /// </summary>
    public TMP_Text oldTextBlock;
    public string previousString = string.Empty;
    public bool clickedAtLeastOnce;
    public Transform AlphabetStrip;
    public Color Orange;
    public GameObject scrollArea, wordSearchScrollBar;
    /// <summary>
    /// True while the list is hidden for lesson choice; the reset and selection methods check it so
    /// Hide and Show each run only when the state changes.
    /// </summary>
    public bool itemsHidden;
    public Sprite OrangeFrame, OrangeFrameWithExit;
    public RectTransform scrollAreaRect;
    public GameObject ModuleLessonLabel;
    public TabController TabSystemForWordSearch;
    /// <summary>
    /// Non-null only while a sound load is pending; the load coroutine clears it when it finishes.
    /// </summary>
    public IEnumerator LoadSoundCoroutine;
    public GameObject WordSearchBlockingCanvas;
    private string lastLoadedImagePath = string.Empty;
    /// <summary>
    /// WordClicked compares the chosen entry's sound path with this to decide whether to drop the
    /// current clip.
    /// </summary>
    private string lastLoadedSoundPath = string.Empty;
    /// <summary>
    /// Child index in AlphabetStrip of the letter shown orange, or -1 when none is chosen.
    /// </summary>
    public int LastPressedLetterID = -1;
    /// <summary>
    /// A lesson's index in the lesson asset list is unit times this plus the lesson button index.
    /// </summary>
    private const int numberOfLessonsPerUnit = 5;
    /// <summary>
    /// Vertical gap between stacked blocks, in the container's units.
    /// </summary>
    [SerializeField]
    private int blockSpacing = 10;

    //cached references
    [HideInInspector]public int UnitSelected;
    public GameObject SelectByLessonButtonsContainer, BlackBackGround, ColourBackGround;

    #region Canvas Related
    /// <summary>
    /// Parses the master list when the component loads, so searches have data before any input
    /// arrives.
    /// </summary>
    public void Awake()
    {
            LoadCompleteMasterList();
    }

    public void InstantiateCanvas()
    {
        LoadCompleteMasterList();
    }
    #endregion

    /// <summary>
    /// Fills the current list with the same entry objects as the master list; entries are shared
    /// references, not copies.
    /// </summary>
    public void CopyMasterListToCurrentList()
    {
        CurrentListEntries.Clear();
        for (int i = 0; i < MasterWordListEntries.Count; i++)
        {
            CurrentListEntries.Add(MasterWordListEntries[i]);
        }
    }

    #region Loading Word List and Image
    public void LoadCompleteMasterList()
    {

        // The speaker stays hidden until WordClicked shows it, which keeps LoadSound from running
        // before a word is chosen.
        speaker.gameObject.SetActive(false);

        MasterWordListEntries.Clear();
        // Splitting on the characters of "\r\n" separately leaves an empty string between each CR
        // and LF; the loop below drops those along with real blank lines.
        string[] linesOfWordList = CompleteWordList.text.Split("\r\n".ToCharArray());
        List<string> tempLinesOfWordList = new List<string>();
        for (int i = 0; i < linesOfWordList.Length; i++)
        {
            if(linesOfWordList[i] != string.Empty)
                tempLinesOfWordList.Add(linesOfWordList[i]);
        }
        for (int i = 0; i < tempLinesOfWordList.Count; i++)
        {
                WordSearchEntry LocalWordSearchEntry = new WordSearchEntry();
                // Field order is english$greek$image$sound; a line with fewer than four fields
                // throws when a missing index is read.
                string[] LocalWordData = tempLinesOfWordList[i].Split(new Char[] { '$' });
                // Control characters are stripped from the display fields so that comparisons and
                // rendering see only visible text.
                LocalWordSearchEntry.english = new string(LocalWordData[0].Where(c => !char.IsControl(c)).ToArray()); // removes invisible white spacing characters
                LocalWordSearchEntry.greek = new string(LocalWordData[1].Where(c => !char.IsControl(c)).ToArray()); // removes invisible white spacing characters
                LocalWordSearchEntry.soundPath = LocalWordData[3];
                LocalWordSearchEntry.ImageString = new string(LocalWordData[2].Where(c => !char.IsControl(c)).ToArray()); // removes invisible white spacing characters
                MasterWordListEntries.Add(LocalWordSearchEntry); // ADDS EACH ENTRY TO our FULL MASTERLIST
                // The current list is filled alongside the master list, so the full list is
                // available before any filter runs.
                CurrentListEntries.Add(LocalWordSearchEntry); // ADDS EACH ENTRY TO our CURRENTLIST

        }
        // A fixed container height stands in until a render triggers
        // RecalibrateBlocksAndContainer, which computes the real height.
        WordSearch_Container.sizeDelta = new Vector2(WordSearch_Container.sizeDelta.x, 10895.0f);
        // Scrolls back to the top of the list.
        WordSearch_Container.anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// Cancels an unfinished load and releases its handle, then starts loading the entry at
    /// CompleteWordListIndex, using its soundPath as the Addressables key.
    /// </summary>
    public void LoadSound()
    {
        if (LoadSoundCoroutine != null)
        {
            StopCoroutine(LoadSoundCoroutine);
            Addressables.Release(soundHandle);
        }

        print(CompleteWordListIndex);
        print(CurrentListEntries[CompleteWordListIndex].soundPath);
        LoadSoundCoroutine = LoadSoundByName_coroutine(CurrentListEntries[CompleteWordListIndex].soundPath);
        StartCoroutine(LoadSoundCoroutine);
    }

    /// <summary>
    /// Releases the earlier finished handle first, so one clip is held at a time, then waits frame
    /// by frame for the new load before assigning and playing the clip.
    /// </summary>
    private IEnumerator LoadSoundByName_coroutine(string name)
    {
        Debug.Log(name);
        if (soundHandle.IsValid())
        {
            Addressables.Release(soundHandle);
        }

        // The new handle stays held after playback, so the clip on audioSource remains loaded
        // until the next load releases it.
        soundHandle =  Addressables.LoadAssetAsync<AudioClip>(name);
        while (!soundHandle.IsDone)
        {
            yield return null;
        }
        if (soundHandle.IsValid())
        {
            audioSource.clip = (AudioClip)soundHandle.Result;
            audioSource.Play();
        }

        // Cleared so that a later LoadSound sees no pending load and does not stop or release this
        // handle again.
        LoadSoundCoroutine = null;
    }

    #endregion

    #region Search Parts
    /// <summary>
    /// Empty input restores and renders the whole master list; any other text goes to
    /// GenerateListThatStartsWith as a fresh filter over the master list.
    /// </summary>
    public void ValueChangedInSearchInputField()
    {
        if (wordInput.text.Length == 0)
        {
            CopyMasterListToCurrentList();
            //this is the default screen with all words
            WordSearchBlocks[0].SetActive(true);
            TMP_Text activeText = WordSearchBlocks[0].GetComponent<TMP_Text>();
            int activeIndex = -1;
            // Links are numbered 1 to Count across all blocks. With 250 entries, block 0 holds
            // links 1–100, block 1 holds 101–200 and block 2 holds 201–250; WordClicked subtracts
            // one from the number to get the list position.
            for (int i = 1; i < CurrentListEntries.Count + 1; i++)
            {
                // Opens a new block at i = 1, 101, 201 and so on, clearing its old text first.
                if (i == 1 || (i - 1) % 100 == 0)
                { //So total count of current block is either 0 or divisble by 100
                    ++activeIndex;
                    activeText = WordSearchBlocks[activeIndex].GetComponent<TMP_Text>();
                    activeText.text = string.Empty;
                    WordSearchBlocks[activeIndex].SetActive(true);
                }
                // '@' marks a line break in the detail panel, so the list view drops it.
                activeText.text += "<link=" + i.ToString() + ">" + CurrentListEntries[i - 1].english.Replace("@", string.Empty) + "</link>" + System.Environment.NewLine;
            }
            // Forces the last filled block's layout now, so its size is current when the
            // recalibration reads it.
            LayoutRebuilder.ForceRebuildLayoutImmediate(WordSearchBlocks[activeIndex].GetComponent<RectTransform>());
            // Hides leftover blocks from a longer earlier list.
            for (int i = activeIndex + 1; i < WordSearchBlocks.Length; i++)
            {
                WordSearchBlocks[i].SetActive(false);
            }

            RecalibrateBlocksAndContainer();
        }
        else
        {
            GenerateListThatStartsWith(wordInput.text, true);
        }
        previousString = wordInput.text;
    }

    /// <summary>
    /// Empties the detail panel and hides the speaker; resetting LastGoodID makes the next click
    /// load the details again.
    /// </summary>
    public void ClearInfoParts()
    {
        LastGoodID = -1;
        
        englishText.text = string.Empty;
        greekText.text = string.Empty;
        ImageStringTMP.text = string.Empty;

        speaker.gameObject.SetActive(false);
    }

    /// <summary>
    /// With newList true, matches every master entry against searchText; with false, removes
    /// non-matching entries from the current list in place, narrowing an earlier result. Either way
    /// the result is rendered, or a red message is shown when nothing matches.
    /// </summary>
    public void GenerateListThatStartsWith(string searchText, bool newList)
    {
        ClearInfoParts();

        if (searchText.IndexOf('\'') != -1) 
        {
            // A typed straight apostrophe is compared as the right single quotation mark.
            searchText = searchText.Replace("'", "’");
        }
        if (newList)
        {
            CurrentListEntries.Clear();
            for (int i = 0; i < MasterWordListEntries.Count; i++)
            {
                // Entries beginning with a parenthesised part are also matched on the text after
                // it.
                if (MasterWordListEntries[i].english[0] == '(' && searchText.Length > 0)
                {
                    int indexGone = MasterWordListEntries[i].english.IndexOf(')');
                    if (indexGone != -1)
                    {
                        string checkWithout2nd;
                        // Skips the ')' and the character after it; for "(x) abc", ')' is at 2, so
                        // Substring(4, 3) gives "abc".
                        checkWithout2nd = MasterWordListEntries[i].english.Substring(indexGone+2, MasterWordListEntries[i].english.Length-2 - indexGone);
                        if (DoesTheWordContainOurSearch(checkWithout2nd, searchText))
                            CurrentListEntries.Add(MasterWordListEntries[i]);
                    }
                }
                // The whole entry is also tested, so a search can match the parenthesised part
                // itself.
                if (DoesTheWordContainOurSearch(MasterWordListEntries[i].english, searchText))
                    CurrentListEntries.Add(MasterWordListEntries[i]);
            }
        }
        else // take away non compliant words
        {
            // In-place filter: an entry is kept if either the whole text or, for a parenthesised
            // entry, the text after the parentheses matches.
            for (int i = 0; i < CurrentListEntries.Count; i++)
            {
                if (i > CurrentListEntries.Count) break;
                if (!DoesTheWordContainOurSearch(CurrentListEntries[i].english, searchText))
                {
                    if (CurrentListEntries[i].english[0] == '(' && searchText.Length > 0)
                    {
                        int indexGone = CurrentListEntries[i].english.IndexOf(')');
                        string checkWithout2nd;
                        checkWithout2nd = CurrentListEntries[i].english.Substring(indexGone + 2, CurrentListEntries[i].english.Length - 2 - indexGone);
                      
                        if (!DoesTheWordContainOurSearch(checkWithout2nd, searchText))
                        {
                            //things like E as in E.E. or Eheu as in the word
                            CurrentListEntries.RemoveAt(i);
                            // Steps back so the entry that shifted into slot i is tested next.
                            --i;
                        }
                    } 
                    else
                    {
                        //things like @amica 
                        CurrentListEntries.RemoveAt(i);
                        --i;
                    }
                }
            }
        }
        // Same block-filling scheme as the empty-search render, applied to the filtered list.
        if (CurrentListEntries.Count > 0)
        {
            WordSearchBlocks[0].SetActive(true);
            TMP_Text activeText = WordSearchBlocks[0].GetComponent<TMP_Text>();
            int activeIndex = -1;
            for (int i = 1; i < CurrentListEntries.Count + 1; i++)
            {
                if (i == 1 || (i - 1) % 100 == 0)
                { //So total count of current block is either 0 or divisble by 100
                    ++activeIndex;
                    activeText = WordSearchBlocks[activeIndex].GetComponent<TMP_Text>();
                    activeText.text = string.Empty;
                    WordSearchBlocks[activeIndex].SetActive(true);
                }
                activeText.text += "<link=" + i.ToString() + ">" + CurrentListEntries[i - 1].english.Replace("@", string.Empty) + "</link>" + System.Environment.NewLine;
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(WordSearchBlocks[activeIndex].GetComponent<RectTransform>());
            for (int i = activeIndex + 1; i < WordSearchBlocks.Length; i++)
            {
                WordSearchBlocks[i].SetActive(false);
            }

            RecalibrateBlocksAndContainer();
        }
        else
        {
            WordSearchBlocks[0].SetActive(true);
            // The message block holds no links, so hovering and clicking find nothing in it.
            WordSearchBlocks[0].GetComponent<TMP_Text>().text = "<color=red> No words found containing </color>" + searchText;
            // A zero-size container means nothing is left to scroll.
            WordSearch_Container.sizeDelta = Vector2.zero;
            for (int i = 1; i < WordSearchBlocks.Length; i++)
            {
                WordSearchBlocks[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Case-insensitive substring test. A word shorter than the search cannot contain it, and an
    /// empty Search matches every word.
    /// </summary>
    public bool DoesTheWordContainOurSearch(string Word, string Search)
    {
        // This is a case-insensitive substring test, not a prefix test.
        if (Word.Length < Search.Length) return false;
        if (Word.ToLower().Contains(Search.ToLower())) return true;
        else return false;
    }

    /// <summary>
    /// Loads the details for the link the hover poll last recorded. A second click on the same link
    /// in the same block only replays the sound; otherwise the texts are filled, the speaker is
    /// shown and the green highlight moves to the new link.
    /// </summary>
    public void WordClicked(TMP_Text newTextBlock)
    {
        print(" WORDclicked +++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
     
        // -1 means the poll saw no link under the cursor, so the click is ignored.
        if (SelectedWordID != -1)
        {
            // the same word was clicked again, so play it again
            if (SelectedWordID == LastGoodID && newTextBlock == oldTextBlock)
            {
                speaker.PlaySound();
                return;
            }

            //make sure the speaker is there
            if(!speaker.gameObject.activeInHierarchy)
                speaker.gameObject.SetActive(true);

            // Stops the previous word's audio before switching words.
            if (audioSource.isPlaying) audioSource.Stop();
           
            //this is a new word we haven't loaded the info for yet
            LastGoodID = SelectedWordID;

            // SelectedWordID indexes the linkInfo of the block the poll saw, and the link ID read
            // from it is the 1-based list number.
            TMP_LinkInfo linkInfo = theTextFromBlock.textInfo.linkInfo[SelectedWordID];
            String linkText = linkInfo.GetLinkID();
            // For example, link "101" gives index 100, the first entry in the second block.
            CompleteWordListIndex = Int32.Parse(linkText) - 1;
            // '@' becomes a line break in the detail panel.
            englishText.text = CurrentListEntries[CompleteWordListIndex].english.Replace("@", System.Environment.NewLine);
            greekText.text = CurrentListEntries[CompleteWordListIndex].greek.Replace("@", System.Environment.NewLine);

            ImageStringTMP.text = CurrentListEntries[CompleteWordListIndex].ImageString;
           
            Debug.Log("the last sound path loaded was= " + lastLoadedSoundPath + ".");
            Debug.Log("CurrentListEntries[CompleteWordListIndex].soundPath = " + CurrentListEntries[CompleteWordListIndex].soundPath + ".");
            // When the sound path differs, any pending load is aborted and the clip is cleared, so
            // the speaker's next press goes through LoadSound.
            if (lastLoadedSoundPath != CurrentListEntries[CompleteWordListIndex].soundPath) //the next sound is diff
            {
                if (LoadSoundCoroutine != null) // there is currently a load going on. so abort.
                {
                    StopCoroutine(LoadSoundCoroutine);
                    LoadSoundCoroutine = null;
                    Addressables.Release(soundHandle);
                }
                audioSource.clip = null; //will only play if user clicks on speaker
            }

            if (oldTextBlock != null)
            {
                // The closing tag "</color=#009900>" differs from the hover's "</color>", so the
                // hover cleanup never removes the green tags and this step must.
                oldTextBlock.text = oldTextBlock.text.Replace("<color=#009900>", string.Empty);
                oldTextBlock.text = oldTextBlock.text.Replace("</color=#009900>", string.Empty);
            }
            // The '>' in the search string keeps "<link=1>" from matching "<link=10>".
            startingIndex = newTextBlock.text.IndexOf("<link=" + linkText + ">");
            newTextBlock.text = newTextBlock.text.Insert(startingIndex, "<color=#009900>");
            // Searching from startingIndex finds the "</link>" that closes this link, and the
            // colour close is inserted just before it.
            endingIndex = newTextBlock.text.IndexOf("</link>", startingIndex);
            newTextBlock.text = newTextBlock.text.Insert(endingIndex, "</color=#009900>");
            oldTextBlock = newTextBlock;
        }
    }

    /// <summary>
    /// Starts the hover poll for the block the cursor entered.
    /// </summary>
    public void CursorEnteredWordList(TMP_Text theTextBlock)
    {
        HighlightWordsCoroutine = HighlightWords_coroutine(theTextBlock);
        StartCoroutine(HighlightWordsCoroutine);
    }

    /// <summary>
    /// Stops the poll, restores the default cursor and strips the blue tags from that block.
    /// </summary>
    public void CursorExitedWordList(TMP_Text theTextBlock)
    {
        StopCoroutine(HighlightWordsCoroutine);
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        isCursorHand = false;
        theTextBlock.text = theTextBlock.text.Replace("<color=blue>", string.Empty);
        theTextBlock.text = theTextBlock.text.Replace("</color>", string.Empty);
    }

    /// <summary>
    /// Every tenth of a second, finds the link under the mouse. When the link or block changes, it
    /// moves the blue tags there and sets SelectedWordID and theTextFromBlock; when no link is
    /// under the mouse, it clears the tint and resets SelectedWordID to -1.
    /// </summary>
    private IEnumerator HighlightWords_coroutine(TMP_Text theTextBlock)
    {

        var tenthOfASecond = new WaitForSeconds(0.1f);
        while (true)
        {
            // Returns an index into the block's textInfo.linkInfo, or -1 when the mouse is over no
            // link.
            int wordIndex = TMP_TextUtilities.FindIntersectingLink(theTextBlock, Input.mousePosition, null);

            if (wordIndex != -1)
            {
                // Text is only rewritten when the hovered link or block changes, not on every
                // tick.
                if (wordIndex != SelectedWordID || theTextBlock != theTextFromBlock)
                {
                    // While the cursor is already a hand, a previous blue tint in this block is
                    // removed first; otherwise the cursor is switched to the finger.
                    if (isCursorHand)
                    {
                        theTextBlock.text = theTextBlock.text.Replace("<color=blue>", string.Empty);
                        theTextBlock.text = theTextBlock.text.Replace("</color>", string.Empty);
                    }
                    else
                    {
                        CursorControllerStatic.CursorToFinger();
                        isCursorHand = true;
                    }
                    SelectedWordID = wordIndex;
                    TMP_LinkInfo linkInfo = theTextBlock.textInfo.linkInfo[SelectedWordID];
                    String linkText = linkInfo.GetLinkID();

                    // The colour tags wrap the link tag: "<color=blue>" goes before "<link=N>" and
                    // "</color>" just before the closing "</link>".
                    startingIndex = theTextBlock.text.IndexOf("<link=" + linkText + ">");
                    theTextBlock.text = theTextBlock.text.Insert(startingIndex, "<color=blue>");
                    endingIndex = theTextBlock.text.IndexOf("</link>", startingIndex);
                    theTextBlock.text = theTextBlock.text.Insert(endingIndex, "</color>");
                    theTextFromBlock = theTextBlock;
                }
            }
            else
            {
                // Leaving all links undoes the hover once, then SelectedWordID stays -1 until
                // another link is found.
                if (SelectedWordID != -1)
                {
                    CursorControllerStatic.CursorToDefault();
                    isCursorHand = false;
                    theTextBlock.text = theTextBlock.text.Replace("<color=blue>", string.Empty);
                    theTextBlock.text = theTextBlock.text.Replace("</color>", string.Empty);
                    SelectedWordID = -1;
                }
            }
            yield return tenthOfASecond;
        }
    }

    /// <summary>
    /// Lists master entries whose fourth character is the chosen letter, moves the orange highlight
    /// to that letter and renders the result.
    /// </summary>
    public void LoadTheAlphabetList(int alphabetIndex)
    {
        ClearInfoParts();
        bool check = false;
        CurrentListEntries.Clear();
        if (LastPressedLetterID != -1)
            AlphabetStrip.GetChild(LastPressedLetterID).GetComponent<TMP_Text>().color = Color.white;

        LastPressedLetterID = alphabetIndex;
        AlphabetStrip.GetChild(LastPressedLetterID).GetComponent<TMP_Text>().color = Orange;

        // 97 is 'a', so index 0 gives 'a' and index 2 gives 'c'.
        char alphabetToChar = Convert.ToChar(alphabetIndex + 97);
        for (int i = 0; i < MasterWordListEntries.Count; i++)
        {
            // Compares the fourth character; a '(' there means the entry is also tested after its
            // parenthesised part.
            if (MasterWordListEntries[i].english[3] == '(')
            {
                int indexGone = MasterWordListEntries[i].english.IndexOf(')');
                string checkWithout2nd;
                // Same cut as in GenerateListThatStartsWith: everything after ')' and the next
                // character.
                checkWithout2nd = MasterWordListEntries[i].english.Substring(indexGone + 2, MasterWordListEntries[i].english.Length - 2 - indexGone);

                if (checkWithout2nd[3] == alphabetToChar)
                    CurrentListEntries.Add(MasterWordListEntries[i]);
            }
            // Accepts the letter in either case.
            if (MasterWordListEntries[i].english[3] == alphabetToChar || MasterWordListEntries[i].english[3] == Char.ToUpper(alphabetToChar))
            {
                CurrentListEntries.Add(MasterWordListEntries[i]);
                // Once a run of matches has started, the first non-matching entry ends the loop,
                // so only the first contiguous run for the letter is collected.
                check = true;
            }
            else if (check)
                break;
        }
        // When nothing matches, the blocks keep whatever they showed before.
        if (CurrentListEntries.Count > 0)
        {
            WordSearchBlocks[0].SetActive(true);
            TMP_Text activeText = WordSearchBlocks[0].GetComponent<TMP_Text>();
            int activeIndex = -1;
            for (int i = 1; i < CurrentListEntries.Count + 1; i++)
            {
                if (i == 1 || (i - 1) % 100 == 0)
                { //So total count of current block is either 0 or divisble by 100
                    ++activeIndex;
                    activeText = WordSearchBlocks[activeIndex].GetComponent<TMP_Text>();
                    activeText.text = string.Empty;
                    WordSearchBlocks[activeIndex].SetActive(true);
                }
                activeText.text += "<link=" + i.ToString() + ">" + CurrentListEntries[i - 1].english.Replace("@", string.Empty) + "</link>" + System.Environment.NewLine;
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(WordSearchBlocks[activeIndex].GetComponent<RectTransform>());
            for (int i = activeIndex + 1; i < WordSearchBlocks.Length; i++)
            {
                WordSearchBlocks[i].SetActive(false);
            }

            RecalibrateBlocksAndContainer();
        }
    }

    /// <summary>
    /// Replaces the current list with the entries parsed from one lesson text asset and renders
    /// them under a label showing the lesson's name.
    /// </summary>
    public void LoadTheUnitLessonList(int _buttonindex)
    {
        // For example, unit 2 and button 3 give 2 * 5 + 3 = 13.
        int index = UnitSelected * numberOfLessonsPerUnit + _buttonindex;
        // Moves the list's top edge down to make room for the lesson label.
        scrollAreaRect.offsetMax = new Vector2(scrollAreaRect.offsetMax.x, -70);
        wordSearchScrollBar.GetComponent<RectTransform>().offsetMax = new Vector2(wordSearchScrollBar.GetComponent<RectTransform>().offsetMax.x, -70);
       
        ModuleLessonLabel.SetActive(true);
        ModuleLessonLabel.GetComponent<TMP_Text>().text = wordListManager.wordsData.EnglishGreekTextLessonList[index].name;

        ClearInfoParts();

        CurrentListEntries.Clear();
        WordSearch_Container.anchoredPosition = Vector2.zero;
        //split by lines in text
        string[] linesOfLesson = wordListManager.wordsData.EnglishGreekTextLessonList[index].text.Split("\r\n".ToCharArray());

        //remove Blank Lines
        List<string> tempLinesOfLesson = new List<string>();
        for (int j = 0; j < linesOfLesson.Length; j++)
        {
            if (linesOfLesson[j] != string.Empty)
                tempLinesOfLesson.Add(linesOfLesson[j]);
        }
        
        //Data on each line/word 
        for (int i = 0; i < tempLinesOfLesson.Count; i++)
        {
            WordSearchEntry LocalWordSearchEntry = new WordSearchEntry();
            // Fields are english$greek with an optional third image field; the sound path comes
            // from the lesson name, not from the line.
            string[] Words = tempLinesOfLesson[i].Split(new Char[] { '$' });
            // Bold tags are removed and '@' becomes a line break here, before rendering.
            LocalWordSearchEntry.english = Words[0].Replace("<b>","").Replace("</b>","").Replace("@", System.Environment.NewLine);
            LocalWordSearchEntry.greek = Words[1].Replace("@", System.Environment.NewLine);
            string tempName = wordListManager.wordsData.EnglishGreekTextLessonList[index].name;
            print("WORK NEEDD HERE "+ tempName);
            tempName = wordListManager.wordsData.EnglishGreekTextLessonList[index].name;
            // Sound key is the lesson name, a dash and the 1-based line number, such as "name-3"
            // for the third line.
            tempName = tempName + "-" + (i + 1).ToString();
            print(tempName);
            LocalWordSearchEntry.soundPath = tempName;
            if (Words.Length > 2)
            {
                LocalWordSearchEntry.ImageString = Words[2].Replace("@", System.Environment.NewLine);
                
            }
            else
            {
                LocalWordSearchEntry.ImageString = null;
            }
            // Records the entry's 0-based line position within its lesson.
            LocalWordSearchEntry.internalIndex = i;
            // Lesson entries go only into the current list; the master list is left untouched.
            CurrentListEntries.Add(LocalWordSearchEntry); // ADDS EACH ENTRY TO our CURRENTLIST
        }
        if (CurrentListEntries.Count > 0)
        {
            WordSearchBlocks[0].SetActive(true);
            TMP_Text activeText = WordSearchBlocks[0].GetComponent<TMP_Text>();
            int activeIndex = -1;
            for (int i = 1; i < CurrentListEntries.Count + 1; i++)
            {
                if (i == 1 || (i - 1) % 100 == 0)
                { //So total count of current block is either 0 or divisble by 100
                    ++activeIndex;
                    activeText = WordSearchBlocks[activeIndex].GetComponent<TMP_Text>();
                    activeText.text = string.Empty;
                    WordSearchBlocks[activeIndex].SetActive(true);
                }
                activeText.text += "<link=" + i.ToString() + ">" + CurrentListEntries[i - 1].english.Replace("@", string.Empty) + "</link>" + System.Environment.NewLine;
            }
            // Regenerates the text mesh so the last block's size reflects its new text before the
            // layout rebuild.
            WordSearchBlocks[activeIndex].GetComponent<TMP_Text>().ForceMeshUpdate();
            LayoutRebuilder.ForceRebuildLayoutImmediate(WordSearchBlocks[activeIndex].GetComponent<RectTransform>());
            for (int i = activeIndex + 1; i < WordSearchBlocks.Length; i++)
            {
                WordSearchBlocks[i].SetActive(false);
            }
            RecalibrateBlocksAndContainer();
        }
        // Shows the list even when the lesson has no entries.
        ShowItemsForLessonUnitSearchList();
    }
    /// <summary>
    /// Restores the search tab layout and clears the input, then renders the full list again.
    /// </summary>
    public void ResetTheSearchTab()
    {
        // Top offsets specific to the search tab layout.
        scrollAreaRect.offsetMax = new Vector2(scrollAreaRect.offsetMax.x, -109);
        wordSearchScrollBar.GetComponent<RectTransform>().offsetMax = new Vector2(wordSearchScrollBar.GetComponent<RectTransform>().offsetMax.x, -116);

        ModuleLessonLabel.SetActive(false);
        ClearInfoParts();
        WordSearch_Container.anchoredPosition = Vector2.zero;
        if (itemsHidden) ShowItemsForLessonUnitSearchList();
        wordInput.text = string.Empty;
        GenerateListThatStartsWith(string.Empty, true); // with an Empty string list should be full;
    }
    /// <summary>
    /// Restores the alphabet tab layout and resets the letter highlight; the list stays empty until
    /// a letter is pressed.
    /// </summary>
    public void ResetTheAlphabetTab()
    {
        scrollAreaRect.offsetMax = new Vector2(scrollAreaRect.offsetMax.x, -146);
        wordSearchScrollBar.GetComponent<RectTransform>().offsetMax = new Vector2(wordSearchScrollBar.GetComponent<RectTransform>().offsetMax.x, -148);

        ModuleLessonLabel.SetActive(false);
        ClearInfoParts();
        WordSearch_Container.anchoredPosition = Vector2.zero;
        if (itemsHidden) ShowItemsForLessonUnitSearchList();
        if (LastPressedLetterID != -1)
        {
            AlphabetStrip.GetChild(LastPressedLetterID).GetComponent<TMP_Text>().color = Color.white;
            LastPressedLetterID = -1;
        }
        // Hides every block, so no stale list shows before a letter is chosen.
        for (int i = 0; i < WordSearchBlocks.Length; i++)
        {
            WordSearchBlocks[i].SetActive(false);
        }
    }
    /// <summary>
    /// Prepares the lesson tab by hiding the list until a unit and lesson are chosen.
    /// </summary>
    public void ResetTheLessonTab()
    {
        ModuleLessonLabel.SetActive(false);
        WordSearch_Container.anchoredPosition = Vector2.zero;
        wordSearchScrollBar.GetComponent<RectTransform>().offsetMax = new Vector2(wordSearchScrollBar.GetComponent<RectTransform>().offsetMax.x, -216);

        ClearInfoParts();
        if (!itemsHidden) HideItemsForLessonUnitSearchList();
    }

    /// <summary>
    /// Hides the list and scrollbar and empties the detail panel, so nothing from the previous tab
    /// shows while a lesson is being chosen.
    /// </summary>
    public void HideItemsForLessonUnitSearchList()
    {
        itemsHidden = true;
        englishText.text = string.Empty;
        greekText.text = string.Empty;
        ImageStringTMP.text = string.Empty;
        speaker.gameObject.SetActive(false);
        
        scrollArea.SetActive(false);
        wordSearchScrollBar.SetActive(false);
    }
    /// <summary>
    /// Brings back the list and hides the lesson-choice buttons and backgrounds.
    /// </summary>
    public void ShowItemsForLessonUnitSearchList()
    {
        itemsHidden = false;
        scrollArea.SetActive(true);
        wordSearchScrollBar.SetActive(true);
        ImageStringTMP.gameObject.SetActive(true);
        SelectByLessonButtonsContainer.SetActive(false);
        BlackBackGround.SetActive(false);
        ColourBackGround.SetActive(false);
    }
    #endregion


    /// <summary>
    /// After 0.2 seconds, sizes the container to a block's bottom edge and sets each block's wheel
    /// step from that height.
    /// </summary>
    private IEnumerator ResizeContainerAfterAFrame(int blockIndex)
    {
        print(blockIndex);
        print(WordSearchBlocks[blockIndex].name);
        print(WordSearchBlocks[blockIndex].GetComponent<RectTransform>().rect.height);
        yield return new WaitForSeconds(0.2f);
        // Blocks sit at negative y, so subtracting anchoredPosition.y adds the block's distance
        // from the top.
        float curHeight = WordSearchBlocks[blockIndex].GetComponent<RectTransform>().rect.height - WordSearchBlocks[blockIndex].GetComponent<RectTransform>().anchoredPosition.y;
        print(curHeight);
        WordSearch_Container.sizeDelta = new Vector2(WordSearch_Container.sizeDelta.x, curHeight);
        WordSearch_Container.anchoredPosition = Vector2.zero;
        // Equals 50 / curHeight, so one wheel notch moves about 50 units; a 5000-unit height gives
        // 0.01.
        float add = 1f / (curHeight / 50f);
        for (int i = 0; i < blockIndex + 1; i++)
        {
            WordSearchBlocks[i].GetComponent<WordSearchVerticalScroll>().AddValue = add;
        }
    }

    /// <summary>
    /// Stores the unit for LoadTheUnitLessonList's index and hides the list until a lesson is
    /// picked.
    /// </summary>
    internal void UnitSelectionMade(int unitIndex)
    {
        UnitSelected = unitIndex;
        ModuleLessonLabel.GetComponent<TMP_Text>().text = string.Empty;
        if (!itemsHidden) HideItemsForLessonUnitSearchList();
    }

    /// <summary>
    /// Runs the stacking as a coroutine because block heights are only correct after layout frames
    /// have passed.
    /// </summary>
    internal void RecalibrateBlocksAndContainer()
    {
        StartCoroutine(RecalibrateBlocksAndContainer_coroutine());
    }

    /// <summary>
    /// Places each active block under the previous one, then sets the container height to the
    /// stack's total.
    /// </summary>
    private IEnumerator RecalibrateBlocksAndContainer_coroutine()
    {
        //first wait a frame in case layout has not completed
        yield return null;
        
        // With heights 300 and 200 and spacing 10, block 1 goes to y = -310 and the final height
        // is 310 + 210 - 10 = 510.
        float currentHeight = (WordSearchBlocks[0].transform as RectTransform).sizeDelta.y + blockSpacing;
        for (int i = 1; i < WordSearchBlocks.Length; i++)
        {
            //wait next frame to get next Blocks height correctly incase of size change
            yield return null;
            
            //if the next component is not active then don't move it down the list - otherwise there will be 
            // a gap between in the scroll below the last active block
            if (!WordSearchBlocks[i].activeInHierarchy)
                break;

            //move the next Block down the list
            (WordSearchBlocks[i].transform as RectTransform).anchoredPosition = Vector2.down * currentHeight;
            
            //add the newly moved Blocks height
            currentHeight += (WordSearchBlocks[i].transform as RectTransform).sizeDelta.y + blockSpacing;
        }
        
        //take away the bottom block space so that the last block sits at same point as the scrolling container edge
        currentHeight -= blockSpacing;
        // Container width is fixed at 700; only the height follows the blocks.
        WordSearch_Container.sizeDelta = new Vector2(700, currentHeight);
    }
}
