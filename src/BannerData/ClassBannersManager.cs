/*
 * Lets the user create, edit, delete and pick up to eight class banners. Each banner is shown as a
 * box in a two-row layout and stored as one JSON line in SchoolClassesDetails.txt. Start makes
 * sure the file exists, waits until it can be opened exclusively, reads it into
 * AllTheExistingBanners and then builds one box per frame. The list order, the file's line order
 * and the child order of Banner_Container are kept the same, so a box's sibling index is also its
 * list index. Each banner also owns a separate text file named after its crest texture, and a
 * crest in use is greyed out and made unclickable in CrestIconContainer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BannerData
{
/// <summary>
/// One saved banner, written by JsonUtility as a single line. The two indexes point into CrestIcons
/// and BannerColors, and the crest index also picks the matching child of CrestIconContainer.
/// </summary>
[Serializable]
public class BannerDetails
{
    public int UserSelectedCrestIconIndex;
    public int UserSelectedBannerColorIndex;
    public string Nickname;
}

public class ClassBannersManager : MonoBehaviour
{
    #region Variables


    /// <summary>
    /// Set when Start had to create the folder or the data file, which adds 0.7 seconds to the wait
    /// before reading.
    /// </summary>
    private bool extraDelayNeeded;
    public Canvas Canvas_ClassSelect;

    public Transform CrestIconContainer;
    public Texture[] CrestIcons;
    public Color[] BannerColors;
    /// <summary>
    /// Matches the two rows of four slots; SetButtons hides the Create button once the list reaches
    /// this count.
    /// </summary>
    const int maxNumberOfBanners = 8;
    /// <summary>
    /// Kept in the same order as the data file's lines and the boxes under Banner_Container;
    /// ReadSchoolClassesData replaces it with a fresh list.
    /// </summary>
    public List<BannerDetails> AllTheExistingBanners;

    public Transform Banner_Container;
    BannerButton lastSelectedBanner;
    /// <summary>
    /// -1 means nothing is selected; otherwise it is the sibling index of the selected box, used
    /// directly as a list index.
    /// </summary>
    int lastSelectedBannerIndex = -1;

    public GameObject CreateButton;
    public GameObject EditButton;
    public GameObject DeleteButton;
    public GameObject StartButton;

    public GameObject CreateEditBannerPanel;
    public GameObject DeleteConfirmationPanel;
    public TMP_InputField TMP_Nickname;

    public BannerDetails schoolClassDetails;

    [SerializeField] GameObject BannerBoxPrefab;
    /// <summary>
    /// Holds the deleted box between DELETEBannerConfirmed and the delayed DestroyBanner call.
    /// </summary>
    GameObject gameObjectToDelete;
    #endregion

    public RawImage MainMenuCrestIcon;

    #region UnityMethods
    public void OnEnable()
    {
        SoundManager_static.StopMusic();
    }

    public void OnDisable()
    {

    }

    /// <summary>
    /// Unity runs this Start as a coroutine because it returns IEnumerator. The order matters: the
    /// file must exist before IsFileInUse is polled, and ReadSchoolClassesData must fill the list
    /// before boxes are built from it.
    /// </summary>
    public IEnumerator Start()
    {
        
        CheckIfSchollClassesDataFileExists();
        // Polls once per frame until the data file can be opened with no sharing, so reading waits
        // for any other open handle to close.
        while (IsFileInUse(ClassStoredDetails_Static.SchoolClassDataPath + "/"+ "SchoolClassesDetails" + ".txt"))
            yield return null;

        if (extraDelayNeeded)
            yield return new WaitForSeconds(0.7f);
        // The 0.3 second pause always applies, so the wait is 0.3 s for an existing file and 1.0 s
        // in total after a fresh one.
        yield return new WaitForSeconds(0.3f);
        ReadSchoolClassesData();
        StartCoroutine(CreateTheExistingBanners_coroutine());
    }
    #endregion


    /// <summary>
    /// Builds one box per stored banner. Slot i on the first row (i from 0 to 3) is at x = 30*(i+1)
    /// + 330*i; the second row uses the same formula with i-4 at y = -360. For example, i = 5 gives
    /// x = 390, y = -360. First-row boxes are offset from the prefab's own anchored position, while
    /// second-row boxes are placed absolutely.
    /// </summary>
    IEnumerator CreateTheExistingBanners_coroutine()
    {
        for (int i = 0; i < AllTheExistingBanners.Count; i++)
        {
            GameObject newBannerBox = Instantiate(BannerBoxPrefab, Banner_Container);
            if (i < 4)
            {
                (newBannerBox.transform as RectTransform).anchoredPosition += Vector2.right * 330 * i + Vector2.right * 30 * (i + 1);
            }
            else
            {
                (newBannerBox.transform as RectTransform).anchoredPosition = new Vector2(330 * (i - 4) + 30 * (i - 4 + 1), -360);
            }
            // Waits one frame after instantiating before the box is filled in and its crest is
            // greyed.
            yield return null;
            newBannerBox.GetComponent<ClassPostItController>().SetUpBanner(
                CrestIcons[AllTheExistingBanners[i].UserSelectedCrestIconIndex],
                AllTheExistingBanners[i].Nickname);

            // Gives the box's BannerButton this manager and the colour picked by the stored colour
            // index.
            newBannerBox.transform.GetComponentInChildren<BannerButton>().ReceiveDetails(
                this, 
                BannerColors[AllTheExistingBanners[i].UserSelectedBannerColorIndex],
                false);

            // The box is named after its crest texture, the same name used for the class's own
            // text file.
            newBannerBox.name = CrestIcons[AllTheExistingBanners[i].UserSelectedCrestIconIndex].name;


            // A crest already used by a banner is greyed and ignores pointer input, so it cannot
            // be picked for another banner.
            RawImage rawImage = CrestIconContainer.GetChild(AllTheExistingBanners[i].UserSelectedCrestIconIndex).GetComponent<RawImage>();
            rawImage.raycastTarget = false;
            rawImage.color = Color.grey;
        }

        // With exactly one banner, it is selected automatically. Both this manager's state and the
        // button itself are updated; the button is the box's first child.
        if (AllTheExistingBanners.Count == 1)
        {
            BannerButton temp = Banner_Container.GetChild(0).GetChild(0).GetComponent<BannerButton>();
            BannerSelected(temp);
            temp.BannerSelected();
        }
    }

    /// <summary>
    /// Parses each line of the data file as one BannerDetails JSON object, so an empty file gives
    /// an empty list. SetButtons then shows the action buttons or, if there are no banners, opens
    /// the create panel straight away.
    /// </summary>
    private void ReadSchoolClassesData()
    {
        AllTheExistingBanners = new List<BannerDetails>();
        using (StreamReader inputFile = new StreamReader(ClassStoredDetails_Static.SchoolClassDataPath + "/SchoolClassesDetails" + ".txt"))
        {
            while (!inputFile.EndOfStream)
            {
                string schoolclass = inputFile.ReadLine();
                BannerDetails details = new BannerDetails();
                details = JsonUtility.FromJson<BannerDetails>(schoolclass);
                AllTheExistingBanners.Add(details);
            }
        }
        SetButtons();
    }

    /// <summary>
    /// Opens the create panel, asks its ClassBannerCreator for a fresh banner and hides every
    /// action button while the panel is open.
    /// </summary>
    void ActivateCreateBannerPanel()
    {
        CreateEditBannerPanel.SetActive(true);
        CreateEditBannerPanel.GetComponent<ClassBannerCreator>().InstantiateThePrefabBanner();
        TurnOffButtons();
    }

    /// <summary>
    /// Returns false only if the file opens with read-write access and no sharing; any IOException
    /// counts as in use. A missing file also throws an IOException, so the file must exist before
    /// this is polled.
    /// </summary>
    bool IsFileInUse(string filename)
    {
        try
        {
            using (FileStream fs = File.Open(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                return false;
            }
        }
        catch (IOException)
        {
            return true;
        }
    }

    /// <summary>
    /// Frees the selected banner's current crest (white and clickable again) so the user can keep
    /// it or choose another. It then opens the panel with that box and its stored details.
    /// </summary>
    void ActivateEditBannerPanel()
    {
        int index = lastSelectedBanner.transform.parent.GetSiblingIndex();
        RawImage rawImage = CrestIconContainer.GetChild(AllTheExistingBanners[index].UserSelectedCrestIconIndex).GetComponent<RawImage>();
        rawImage.raycastTarget = true;
        rawImage.color = Color.white;


        CreateEditBannerPanel.SetActive(true);
        CreateEditBannerPanel.GetComponent<ClassBannerCreator>().SetupExistingBanner(Banner_Container.GetChild(index).gameObject, AllTheExistingBanners[index]);
        TurnOffButtons();
    }


    /// <summary>
    /// Creates the data folder and an empty data file when they are missing, and sets
    /// extraDelayNeeded. Dispose closes the stream File.Create leaves open, which would otherwise
    /// make IsFileInUse report the file as in use.
    /// </summary>
    void CheckIfSchollClassesDataFileExists()
    {
        if (!Directory.Exists(ClassStoredDetails_Static.SchoolClassDataPath))
        {
            Directory.CreateDirectory(ClassStoredDetails_Static.SchoolClassDataPath);
            extraDelayNeeded = true;
        }
        if (!File.Exists(ClassStoredDetails_Static.SchoolClassDataPath + "/" + "SchoolClassesDetails" + ".txt"))
        {
            File.Create(ClassStoredDetails_Static.SchoolClassDataPath + "/" + "SchoolClassesDetails" + ".txt").Dispose();
            extraDelayNeeded = true;
        } 
    }


    /// <summary>
    /// Hands the selected banner's crest texture, colour and nickname to ClassStoredDetails_Static,
    /// hides this screen and shows the crest on the main menu. It needs lastSelectedBannerIndex to
    /// be a valid index; SetButtons and BannerSelected show the Start button only while a selection
    /// exists.
    /// </summary>
    public void StartButtonPressedToExit()
    {
        ClassStoredDetails_Static.BannerSelected(
            CrestIcons[AllTheExistingBanners[lastSelectedBannerIndex].UserSelectedCrestIconIndex],
            BannerColors[AllTheExistingBanners[lastSelectedBannerIndex].UserSelectedBannerColorIndex],
            AllTheExistingBanners[lastSelectedBannerIndex].Nickname);

        // Deactivating the GameObject does not stop this method, so the main menu crest is still
        // set on the next line.
        gameObject.SetActive(false);
        MainMenuCrestIcon.texture = CrestIcons[AllTheExistingBanners[lastSelectedBannerIndex].UserSelectedCrestIconIndex];
    }

    /// <summary>
    /// Writes the new class's own file, greys its crest, deselects any previous banner, appends one
    /// JSON line to the data file and adds the entry to the list. The new box is expected to be the
    /// last child of Banner_Container, so its child index equals the new list index (Count - 1) and
    /// it becomes the selection.
    /// </summary>
    internal void CreateNewSchoolClass(int _userSelectedCrestIconIndex, int _userSelectedBannerColorIndex, string _nickname)
    {
        

        CreateAClassTXT(CrestIcons[_userSelectedCrestIconIndex].name);
        //class txt file created here

        RawImage rawImage = CrestIconContainer.GetChild(_userSelectedCrestIconIndex).GetComponent<RawImage>();
        rawImage.raycastTarget = false;
        rawImage.color = Color.grey;

        if (lastSelectedBanner != null)
            lastSelectedBanner.BannerDeselected();//if there was already a selected banner deselect it 


        BannerDetails _tempBannerDetails = new BannerDetails();
        _tempBannerDetails.UserSelectedCrestIconIndex = _userSelectedCrestIconIndex;
        _tempBannerDetails.UserSelectedBannerColorIndex = _userSelectedBannerColorIndex;
        _tempBannerDetails.Nickname = _nickname;
        // File.AppendText keeps existing lines, so only the new banner is written here; edits and
        // deletes rewrite the whole file instead.
        using (StreamWriter outputFile = File.AppendText(ClassStoredDetails_Static.SchoolClassDataPath + "/" + "SchoolClassesDetails" + ".txt"))
        {
            outputFile.WriteLine(JsonUtility.ToJson(_tempBannerDetails));
        }

        AllTheExistingBanners.Add(_tempBannerDetails);
        lastSelectedBanner = Banner_Container.GetChild(Banner_Container.childCount - 1).GetComponentInChildren<BannerButton>();
        lastSelectedBannerIndex = Banner_Container.childCount - 1;
        // The action buttons are refreshed by SetButtons when this animation finishes.
        AnimateTheBannerIntoPosition(Banner_Container.childCount - 1);

    }

    /// <summary>
    /// Hides the create/edit panel and tweens box index into its slot, using the same formula as
    /// the first layout. It scales the box's first child to full size over 0.9 s, moves the box
    /// over 1 s and scales it to full size over 1 s, then calls SetButtons. For index 6 the target
    /// is x = 30*3 + 330*2 = 750, y = -360.
    /// </summary>
    void AnimateTheBannerIntoPosition(int index)
    {
        CreateEditBannerPanel.SetActive(false);
        RectTransform bannerBox = Banner_Container.GetChild(Banner_Container.childCount - 1) as RectTransform;
        bannerBox = Banner_Container.GetChild(index) as RectTransform;

        LeanTween.scale(bannerBox.GetChild(0).gameObject, Vector3.one, 0.9f);
        if (index < 4)
        {
            LeanTween.move(bannerBox, new Vector3(30 * (index + 1) + 330 * index, 0, 0), 1);
        }
        else
        {
            LeanTween.move(bannerBox, new Vector3(30 * (index - 4 + 1) + 330 * (index - 4), -360, 0), 1);
        }
        LeanTween.scale(bannerBox, Vector3.one, 1).setOnComplete(SetButtons);

    }

    /// <summary>
    /// Chooses which action buttons show from the list and the selection. With no banners the
    /// create panel opens and every button is hidden. Otherwise Edit, Delete and Start show only
    /// while a selection exists, and Create hides when the count equals maxNumberOfBanners, so with
    /// 8 banners Create is gone.
    /// </summary>
    internal void SetButtons()
    {
        if (AllTheExistingBanners.Count == 0)
        {
            ActivateCreateBannerPanel();
            TurnOffButtons();
            return;
        }

        if (lastSelectedBanner == null)
        {
            EditButton.SetActive(false);
            DeleteButton.SetActive(false);
        }
        else
        {
            EditButton.SetActive(true);
            DeleteButton.SetActive(true);
        }

        if (AllTheExistingBanners.Count == maxNumberOfBanners)
        {
            CreateButton.SetActive(false);
        }
        else
        {
            CreateButton.SetActive(true);
        }
        if (lastSelectedBanner != null)
        {
            StartButton.SetActive(true);
        }
        else
        {
            StartButton.SetActive(false);
        }

    }

    void TurnOffButtons()
    {
        CreateButton.SetActive(false);
        EditButton.SetActive(false);
        DeleteButton.SetActive(false);
        StartButton.SetActive(false);
    }

    /// <summary>
    /// Rewrites the data file from scratch, since StreamWriter truncates by default. It writes one
    /// JSON line per banner in list order, keeping file lines aligned with the list after edits and
    /// deletes.
    /// </summary>
    void OverwriteAllTheSchoolClasses()
    {
        using (StreamWriter outputFile = new StreamWriter(ClassStoredDetails_Static.SchoolClassDataPath + "/" + "SchoolClassesDetails" + ".txt"))
        {
            for (int i = 0; i < AllTheExistingBanners.Count; i++)
            {
                outputFile.WriteLine(JsonUtility.ToJson(AllTheExistingBanners[i]));
            }
        }
    }

    #region Button Methods

    /// <summary>
    /// Deselects the previous banner, shows Edit, Delete and Start, and stores the new selection.
    /// The index is the sibling index of the button's parent box, which matches its list index.
    /// </summary>
    internal void BannerSelected(BannerButton bannerButton)
    {
        if (lastSelectedBanner != null)
            lastSelectedBanner.BannerDeselected();

        EditButton.SetActive(true);
        DeleteButton.SetActive(true);
        StartButton.SetActive(true);

        lastSelectedBanner = bannerButton;
        lastSelectedBannerIndex = bannerButton.transform.parent.GetSiblingIndex();
    }

    public void CREATEButtonPressed()
    {
        ActivateCreateBannerPanel();
    }

    public void EDITButtonPressed()
    {
        ActivateEditBannerPanel();
    }

    /// <summary>
    /// Moves the selected box out of Banner_Container into a holder inside the confirmation panel,
    /// at 0.8 scale and centred. Once it leaves, the boxes after it drop one sibling index;
    /// DELETEBannerConfirmed relies on this and DELETEBannerCanceled undoes it.
    /// </summary>
    public void DELETEButtonPressed()
    {
        DeleteConfirmationPanel.SetActive(true);
        Transform selectedBanner = Banner_Container.GetChild(lastSelectedBannerIndex);
        selectedBanner.transform.SetParent(DeleteConfirmationPanel.transform.GetChild(0).GetChild(4));
        selectedBanner.localScale = Vector3.one * 0.8f;
        (selectedBanner.transform as RectTransform).anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// Removes the class's own file and frees its crest while the list entry still exists. It then
    /// drops the holder the box sits in to y = -2000, slides the later boxes back one slot, removes
    /// the entry, rewrites the data file and clears the selection.
    /// </summary>
    public void DELETEBannerConfirmed()
    {
        DeleteAClassTXT(CrestIcons[AllTheExistingBanners[lastSelectedBannerIndex].UserSelectedCrestIconIndex].name);
        DeleteConfirmationPanel.SetActive(false);
        RawImage rawImage = CrestIconContainer.GetChild(AllTheExistingBanners[lastSelectedBannerIndex].UserSelectedCrestIconIndex).GetComponent<RawImage>();
        rawImage.raycastTarget = true;
        rawImage.color = Color.white;


        // The box was moved into the confirmation holder, so lastSelectedBanner's grandparent is
        // that holder, not Banner_Container.
        LeanTween.moveLocalY(lastSelectedBanner.transform.parent.parent.gameObject, -2000, 0.8f).setEaseInQuad();

        print("lastselectedBannerIndexs= " + lastSelectedBannerIndex);
        // The deleted box is no longer in the container, so child i is the box that was at i+1,
        // and it slides into slot i after 0.4 s. For example, with 5 banners and index 1 deleted,
        // former boxes 2, 3 and 4 move to slots 1, 2 and 3.
        for (int i = lastSelectedBannerIndex; i < AllTheExistingBanners.Count - 1; i++)
        {
            RectTransform bannerBox = Banner_Container.GetChild(i) as RectTransform;
            if (i < 4)
            {
                LeanTween.move(bannerBox, new Vector2(30 * (i + 1) + 330 * (i), 0), 0.4f).setDelay(0.4f);
            }
            else
            {
                LeanTween.move(bannerBox, new Vector2(30 * (i - 4 + 1) + 330 * (i - 4), -360), 0.4f).setDelay(0.4f);
            }
        }
        AllTheExistingBanners.RemoveAt(lastSelectedBannerIndex);
        OverwriteAllTheSchoolClasses();

        gameObjectToDelete = lastSelectedBanner.transform.parent.gameObject;
        // The box is destroyed after 0.8 s, the length of the drop tween. Invoke finds
        // DestroyBanner by its name string, so renaming the method breaks this call.
        Invoke("DestroyBanner", 0.8f);
        lastSelectedBanner = null;
        lastSelectedBannerIndex = -1;
        // With nothing selected, SetButtons hides Edit, Delete and Start, or opens the create
        // panel if the last banner was removed.
        SetButtons();
        StartButton.SetActive(false);
    }

    /// <summary>
    /// Puts the box back from the confirmation holder at its old sibling index, which restores the
    /// match between list and children. It then animates the box back to full size in its slot.
    /// </summary>
    public void DELETEBannerCanceled()
    {
        Transform selectedBanner = DeleteConfirmationPanel.transform.GetChild(0).GetChild(4).GetChild(0);
        selectedBanner.SetParent(Banner_Container);
        selectedBanner.SetSiblingIndex(lastSelectedBannerIndex);
        DeleteConfirmationPanel.SetActive(false);

        AnimateTheBannerIntoPosition(lastSelectedBannerIndex);

    }

    void DestroyBanner()
    {
        Destroy(gameObjectToDelete);
    }
    #endregion

    #region External Callbacks

    /// <summary>
    /// The edited box is taken from the last child of Banner_Container and put back at the selected
    /// index, renamed after the new crest, and the new crest is greyed. Colour and nickname are
    /// always stored; the whole data file is then rewritten and the box animated into place.
    /// </summary>
    internal void EditSchoolClass(int _userSelectedCrest_Index, int _userSelectedColor_Index, string _userSetNickname)
    {
        Transform bannerBoxOfEdittedBanner = Banner_Container.GetChild(Banner_Container.transform.childCount - 1);
        bannerBoxOfEdittedBanner.SetSiblingIndex(lastSelectedBannerIndex);
        bannerBoxOfEdittedBanner.gameObject.name = CrestIcons[_userSelectedCrest_Index].name;

        RawImage rawImage = CrestIconContainer.GetChild(_userSelectedCrest_Index).GetComponent<RawImage>();
        rawImage.raycastTarget = false;
        rawImage.color = Color.grey;

        // When the crest changes, the class's own file is renamed to the new crest's name. Any
        // file already at the destination is deleted first, because File.Move fails when the
        // target exists. A missing source or an IOException is only logged, and the stored crest
        // index is updated anyway.
        if (_userSelectedCrest_Index != AllTheExistingBanners[lastSelectedBannerIndex].UserSelectedCrestIconIndex)
        {
            string sourceFilePath = Path.Combine(ClassStoredDetails_Static.SchoolClassDataPath, CrestIcons[AllTheExistingBanners[lastSelectedBannerIndex].UserSelectedCrestIconIndex].name + ".txt");
            string destinationFilePath = Path.Combine(ClassStoredDetails_Static.SchoolClassDataPath, CrestIcons[_userSelectedCrest_Index].name + ".txt");

            try
            {
                if (File.Exists(sourceFilePath))
                {
                    if (File.Exists(destinationFilePath))
                    {
                        File.Delete(destinationFilePath);
                    }

                    File.Move(sourceFilePath, destinationFilePath);
                }
                else
                {
                    Debug.LogError("to arxeio pou prosthetis den iparxei: " + sourceFilePath);
                }
            }
            catch (IOException e)
            {
                Debug.LogError("sfalma me tin metakinisi tou arxeiou: " + e.Message);
            }

            AllTheExistingBanners[lastSelectedBannerIndex].UserSelectedCrestIconIndex = _userSelectedCrest_Index;
        }
        AllTheExistingBanners[lastSelectedBannerIndex].UserSelectedBannerColorIndex = _userSelectedColor_Index;
        AllTheExistingBanners[lastSelectedBannerIndex].Nickname = _userSetNickname;

        OverwriteAllTheSchoolClasses();

        AnimateTheBannerIntoPosition(lastSelectedBannerIndex);
    }

    /// <summary>
    /// Restores the box from the stored details and takes its crest again. No file is changed.
    /// </summary>
    internal void RevertTheLastSelectedBanner()
    {
        // As in EditSchoolClass, the box being edited is expected to be the last child and is
        // moved back to its slot.
        Transform bannerBoxOfEdittedBanner = Banner_Container.GetChild(Banner_Container.transform.childCount - 1);
        bannerBoxOfEdittedBanner.SetSiblingIndex(lastSelectedBannerIndex);

        // Greys the stored crest again, since opening the edit panel had freed it.
        RawImage rawImage = CrestIconContainer.GetChild(AllTheExistingBanners[lastSelectedBannerIndex].UserSelectedCrestIconIndex).GetComponent<RawImage>();
        rawImage.raycastTarget = false;
        rawImage.color = Color.grey;

        bannerBoxOfEdittedBanner.GetComponent<ClassPostItController>().SetUpBanner(
                CrestIcons[AllTheExistingBanners[lastSelectedBannerIndex].UserSelectedCrestIconIndex],
                AllTheExistingBanners[lastSelectedBannerIndex].Nickname);

        bannerBoxOfEdittedBanner.transform.GetComponentInChildren<BannerButton>().ReceiveDetails(
            this,
            BannerColors[AllTheExistingBanners[lastSelectedBannerIndex].UserSelectedBannerColorIndex],
            false);

        bannerBoxOfEdittedBanner.transform.GetComponentInChildren<BannerButton>().SetBannerColor();

        AnimateTheBannerIntoPosition(lastSelectedBannerIndex);

    }
    #endregion

    #region Creation & File Management

    /// <summary>
    /// Creates or overwrites a class's own file, named after a crest texture, with the JSON of a
    /// new ClassForInputTableData in UTF-8.
    /// </summary>
    public static void CreateAClassTXT(string _fileName)
    {
        ClassForInputTableData _tempNewTable = new ClassForInputTableData();
        using (StreamWriter outputFile = new StreamWriter(ClassStoredDetails_Static.SchoolClassDataPath + "/" + _fileName + ".txt", false, System.Text.Encoding.UTF8))
        {
            outputFile.Write(JsonUtility.ToJson(_tempNewTable));
        }
    }

    /// <summary>
    /// Deletes the class's file if it exists; a missing file only produces the log line.
    /// </summary>
    internal static void DeleteAClassTXT(string _fileName)
    {
        Debug.Log("delete attempt" + ClassStoredDetails_Static.SchoolClassDataPath + "/" + _fileName + ".txt");
        if (File.Exists(ClassStoredDetails_Static.SchoolClassDataPath + "/" + _fileName + ".txt"))
        {
            Debug.Log("Deleting");
            File.Delete(ClassStoredDetails_Static.SchoolClassDataPath + "/" + _fileName + ".txt");
        }
    }

    #endregion
}
}
