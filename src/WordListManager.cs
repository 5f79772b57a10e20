/*
 * Runs a word-list panel. A lesson index selects a text asset from wordsData, whose lines are
 * split into English, Greek and image-text columns, written into pre-built WordListComponent rows,
 * and matched with audio clips loaded through Addressables. Callers set the lesson with
 * AttemptToLoadWordListTextAsset; InstantiateCanvas then rebuilds rows only when that index
 * changed and resets the toggles and picture panel. A blinds panel, resized by LeanTween, reveals
 * the image text for one row at a time, and lastPhotoUsed records which row is open (-1 for none)
 * across PlaySound, ShowPicture, HideImage and ResetWordList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class WordListManager : MonoBehaviour
{
    public GameMaster gameMaster;
    public WordsData wordsData;

    public GameObject content_Container;
    public IEnumerator WaitingToloadImageCoroutine;
    IEnumerator FinishPopulatingEntriesCoroutine;


    public TMP_Text ImageOfText;

    public RectTransform Blinds;
    private const int blindsSizeOpen = 670;
    public GameObject blinds2;
    /// <summary>
    /// Size that ResetWordList writes to blinds2's sizeDelta to show the panel closed.
    /// </summary>
    private Vector2 BlindsClosedPosition = new Vector2((float)536.73, (float)50);

    public AudioClip[] wordSounds;
    public string AudioClipPath;

    /// <summary>
    /// Upward shift per extra line of Greek text when rows are laid out.
    /// </summary>
    private const float lineIncreacement = 19.3f;
    public AudioSource audioSource;

    public List<WordListComponent> WordListEntries = new List<WordListComponent>();


    private const float BlindsMovementDuration = .35f;

    public LeanTweenType easeType;


    //LESSON MANAGEMENT
    public int index = 0;
    /// <summary>
    /// Index whose rows were last built; -1 forces the first FirstLoadTasks call to build.
    /// </summary>
    private int lastLoadedWordList = -1;
    public string firstSoundHalf;
    public string alltext;

    public GameObject PhotoGlow;

    private Vector2 englishThreeLinePosition = new Vector2((float)197, -7);

    private Vector2 englishNormalLinePosition = new Vector2(197, 22.4f);

    private Vector2 greekThreeLinePosition = new Vector2((float)971, -4);

    /// <summary>
    /// Anchored position of one-line Greek text; taller text is raised from here.
    /// </summary>
    private Vector2 greek1LinePosition = new Vector2((float)971, -45f);



    /// <summary>
    /// One-based id of the row whose picture is shown, or -1 when the blinds are closed.
    /// </summary>
    public int lastPhotoUsed = -1;


   
    public TextAsset LoadedTextAsset = null;
    public List<string> EnglishSentencesList = new List<string>();
    public List<string> GreekSentencesList = new List<string>();
    public List<string> ImageString = new List<string>();
    /// <summary>
    /// Zero-based clip index last played by PlaySound; ShowPicture clears it to -1 when it stops
    /// audio.
    /// </summary>
    public int LastPlayedSound = -1;
    public int IndexOfLastPressedImage = -1;
    /// <summary>
    /// Non-empty lines of the loaded asset, each still in its '$'-separated form.
    /// </summary>
    public List<string> CleanEntries = new List<string>();

    public void AttemptToLoadWordListTextAsset(int _index)
    {
        print("INDEX " + _index);
        // The incoming index is shifted by one, so only -2 reaches the -1 branch, which clears the
        // asset and turns the word-list button off.
        index = _index + 1;
        if (index == -1)
        {
            LoadedTextAsset = null;
            ButtonActions.TurnOff(UIButton.WordList);
            return;
        }
        // The most recently added loaded scene decides the block offset. _index 2 in a scene whose
        // path holds "Lessons_11-15." gives 3 + 10 = 13, and other paths add nothing.
        string loadedScenePath = SceneManager.GetSceneAt(SceneManager.sceneCount - 1).path;
        if (loadedScenePath.Contains("Lessons_6-10."))
        {
            index += 5;
        }
        else if (loadedScenePath.Contains("Lessons_11-15."))
        {
            index += 10;
        }
        else if (loadedScenePath.Contains("Lessons_16-20."))
        {
            index += 15;
        }
        else if (loadedScenePath.Contains("Lessons_21-25."))
        {
            index += 20;
        }
        else if (loadedScenePath.Contains("Lessons_26-30."))
        {
            index += 25;
        }
        else if (loadedScenePath.Contains("Lessons_31-35."))
        {
            index += 30;
        }
        print("Secondindex ====" + index);


        // A different non-null asset replaces the loaded one without touching the button, and a
        // null slot clears it and turns the button off. With nothing loaded, a non-null slot loads
        // and turns the button on, while a null slot changes nothing. The list must have an
        // element at index.
        if (LoadedTextAsset != null)
        {
            if (LoadedTextAsset != wordsData.EnglishGreekTextLessonList[index])
            {
                if (wordsData.EnglishGreekTextLessonList[index] != null)
                {
                    LoadedTextAsset = wordsData.EnglishGreekTextLessonList[index];

                }
                else
                {
                    LoadedTextAsset = null;
                    ButtonActions.TurnOff(UIButton.WordList);
                }
            }
        }
        else
        {
            if (wordsData.EnglishGreekTextLessonList[index] != null)
            {
                LoadedTextAsset = wordsData.EnglishGreekTextLessonList[index];
                ButtonActions.TurnOn(UIButton.WordList);
            }
        }
    }

    /// <summary>
    /// Applies the same selection as AttemptToLoadWordListTextAsset to the stored index, without
    /// the scene offset; index -1 clears the asset and turns the button off.
    /// </summary>
    void LoadTheTextAsset()
    {
        if (index != -1)
        {
            if (LoadedTextAsset != null)
            {
                if (LoadedTextAsset != wordsData.EnglishGreekTextLessonList[index])
                {
                    if (wordsData.EnglishGreekTextLessonList[index]!=null)
                    {
                        LoadedTextAsset = wordsData.EnglishGreekTextLessonList[index];

                    }
                    else
                    {
                        LoadedTextAsset = null;
                        ButtonActions.TurnOff(UIButton.WordList);
                    }
                }
            }
            else
            {
                if (wordsData.EnglishGreekTextLessonList[index] != null)
                {
                    LoadedTextAsset = wordsData.EnglishGreekTextLessonList[index];
                    ButtonActions.TurnOn(UIButton.WordList);
                }
            }
        }
        else
        {
            LoadedTextAsset = null;
            ButtonActions.TurnOff(UIButton.WordList);
        }

    }

    /// <summary>
    /// FirstLoadTasks loads no sounds for indices from this value upward.
    /// </summary>
    private const int indexOfFirstReviewOnList = 64;

    /// <summary>
    /// Rebuilds only when index differs from the last built one, and LoadedTextAsset must be set
    /// because parsing reads it. The sound coroutine may still be running after this returns.
    /// </summary>
    public void FirstLoadTasks()
    {
        if (lastLoadedWordList != index)
        {
            LoadTextAssetIntoList();
            GenerateListComponents();
            if (index < indexOfFirstReviewOnList)
            {
                StartCoroutine(LoadSounds_coroutine());
            }
            lastLoadedWordList = index;
        }
    }

    public IEnumerator LoadSounds_coroutine()
    {
        // Clips load one at a time under keys made of the asset name and a one-based line number,
        // e.g. "X-1" and "X-2" for an asset named X. Each slot stays null until its load finishes.
        wordSounds = new AudioClip[EnglishSentencesList.Count];

     
        for (int i = 0; i < EnglishSentencesList.Count; i++)
        {
            string combinedPath = LoadedTextAsset.name +"-"+ (i+1).ToString();
            AsyncOperationHandle<AudioClip> resourceOperation = Addressables.LoadAssetAsync<AudioClip>(combinedPath);
            while (!resourceOperation.IsDone)
            {
                yield return null;
            }
            wordSounds[i] = resourceOperation.Result;

        }
    }


    public void LoadTextAssetIntoList()
    {
        CleanEntries.Clear();
        EnglishSentencesList.Clear();
        GreekSentencesList.Clear();
        ImageString.Clear();
        // Splitting on each newline character turns "\r\n" into an empty string between lines,
        // which the empty check drops.
        string[] array = LoadedTextAsset.text.Split(Environment.NewLine.ToCharArray());
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] != string.Empty)
            {
                CleanEntries.Add(array[i]);
            }
        }



        for (int i = 0; i < CleanEntries.Count; i++)
        {
            // Each line needs at least three '$'-separated parts or indexing throws, and extra
            // parts are ignored. Control characters such as a stray '\r' are removed from the
            // image part, so "a$b$" yields an empty image string and no picture button.
            string[] subArray = CleanEntries[i].Split('$');
            EnglishSentencesList.Add(subArray[0]);
            GreekSentencesList.Add(subArray[1]);
            ImageString.Add(new String(subArray[2].Where(c => !char.IsControl(c)).ToArray()));
        }
    }


    void GenerateListComponents()
    {
        GenerateListComponentsFromTo(0, EnglishSentencesList.Count);
    }


    void GenerateListComponentsFromTo(int start, int end)
    {



        // WordListEntries must hold at least end rows; the rows are reused, not created.
        for (int i = start; i < end; i++)
        {
            print(i);
            WordListEntries[i].EnglishText.text = EnglishSentencesList[i];
            WordListEntries[i].GreekText.text = GreekSentencesList[i];
            if (WordListEntries[i].gameObject.activeInHierarchy == false)
            {
                WordListEntries[i].gameObject.SetActive(true);

            }

            // ForceMeshUpdate refreshes textInfo so lineCount matches the new text before
            // positioning. Three lines raise the text by 2 × 19.3, from y -45 to -6.4.
            WordListEntries[i].GreekText.ForceMeshUpdate();
              ((RectTransform)WordListEntries[i].GreekText.gameObject.transform).anchoredPosition = greek1LinePosition + (Vector2.up * lineIncreacement * (WordListEntries[i].GreekText.textInfo.lineCount - 1));
            
            // A non-empty image string shows the picture button and child 0; the pair is switched
            // only when the button's active state differs.
            if (ImageString[i] != string.Empty)
            {
                if (WordListEntries[i].pictureButton.activeInHierarchy == false)
                {
                    WordListEntries[i].pictureButton.SetActive(true);
                    WordListEntries[i].transform.GetChild(0).gameObject.SetActive(true);
                }
            }
            else
            {
                if (WordListEntries[i].pictureButton.activeInHierarchy )
                {
                    WordListEntries[i].pictureButton.SetActive(false);
                    WordListEntries[i].transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }


        // Rows beyond the parsed lines are hidden so rows from a longer earlier list do not stay
        // visible.
        for (int i = end; i < WordListEntries.Count; i++)
        {
            WordListEntries[i].gameObject.SetActive(false);
        }
    }


    public ToggleShowHide englishToggle, greekToggle;

    public void ShowAndHideAll(ToggleShowHide toggleShowHide)
    {
        // ID 0 drives the English column via child 2 of every row, and any other ID drives the
        // Greek column via child 4. All rows are updated, hidden ones included.
        if (toggleShowHide.ID == 0)
        {
            if (toggleShowHide.isShow)
            {
                for (int i = 0; i < WordListEntries.Count; i++)
                {
                    WordListEntries[i].ShowEnglishText();
                    WordListEntries[i].isEnglishVisible = true;
                    WordListEntries[i].transform.transform.GetChild(2).GetComponent<SimpleToggleButton>().SetToVisible();
                    WordListEntries[i].transform.transform.GetChild(2).GetComponent<SimpleToggleButton>().isPressed = true;
                }
            }
            else
            {
                for (int i = 0; i < WordListEntries.Count; i++)
                {
                    WordListEntries[i].HideEnglishText();
                    WordListEntries[i].isEnglishVisible = false;
                    WordListEntries[i].transform.transform.GetChild(2).GetComponent<SimpleToggleButton>().SetToHidden();
                    WordListEntries[i].transform.transform.GetChild(2).GetComponent<SimpleToggleButton>().isPressed = false;
                }
            }
        }
        else
        {
            if (toggleShowHide.isShow)
            {
                for (int i = 0; i < WordListEntries.Count; i++)
                {
                    WordListEntries[i].ShowGreekText();
                    WordListEntries[i].isGreekVisible = true;
                    WordListEntries[i].transform.transform.GetChild(4).GetComponent<SimpleToggleButton>().SetToVisible();
                    WordListEntries[i].transform.transform.GetChild(4).GetComponent<SimpleToggleButton>().isPressed = true;
                }
            }
            else
            {
                for (int i = 0; i < WordListEntries.Count; i++)
                {
                    WordListEntries[i].HideGreekText();
                    WordListEntries[i].isGreekVisible = false;
                    WordListEntries[i].transform.transform.GetChild(4).GetComponent<SimpleToggleButton>().SetToHidden();
                    WordListEntries[i].transform.transform.GetChild(4).GetComponent<SimpleToggleButton>().isPressed = false;
                }
            }
        }
    }




    public void PlaySound(int id)
    {
        // Playing a row other than the open picture first closes the blinds from 670 to 50.2 and
        // hides the glow and image text.
        if (id != lastPhotoUsed && lastPhotoUsed != -1)
        {
            LeanTween.value(blinds2, 670f, 50.2f, BlindsMovementDuration).setOnUpdate(UpdateHeight).setEase(easeType);
            LeanTween.scaleY(ImageOfText.gameObject, 0, 0.1f);
            PhotoGlow.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);


            lastPhotoUsed = -1;
        }

        // ids are one-based, so id 3 plays wordSounds[2]; this local shadows the lesson index
        // field.
        int index = id - 1;
 
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }

        audioSource.PlayOneShot(wordSounds[index]);
        LastPlayedSound = index;



       
    }

    public void ShowPicture(int id, Transform pictureButtonTransform)
    {
        // Playing audio is stopped only when id differs from LastPlayedSound.
        if (audioSource.isPlaying && id!=LastPlayedSound)
        {
            audioSource.Stop(); 
            LastPlayedSound = -1;
        }
        // Pressing the open picture again closes the blinds over 0.4 s and clears the glow.
        if (lastPhotoUsed == id)
        {

            LeanTween.value(blinds2, 670f, 50.2f, 0.4f).setOnUpdate(UpdateHeight).setEase(easeType);
            LeanTween.scaleY(ImageOfText.gameObject, 0, 0.1f);
            Blinds.sizeDelta = new Vector2((float)536.73, (float)50.2);
            PhotoGlow.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            lastPhotoUsed = -1;
        }
        else
        {

            PhotoGlow.transform.position = pictureButtonTransform.position;
            PhotoGlow.transform.SetParent(pictureButtonTransform);
            PhotoGlow.transform.localScale = Vector3.one * 0.8f;
            PhotoGlow.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

            ImageOfText.text = ImageString[id - 1];


            // The blinds open from 60 to 670 only when none was shown; switching rows keeps them
            // open and just swaps the text and glow.
            if (lastPhotoUsed == -1)
            {
                LeanTween.value(blinds2, 60f, 670f, BlindsMovementDuration).setOnUpdate(UpdateHeight).setEase(easeType);
                LeanTween.scaleY(ImageOfText.gameObject, 1, 0.2f).setEaseInCirc();
            }


            lastPhotoUsed = id;
        }
    }


    /// <summary>
    /// LeanTween callback that sets the blinds height while the width stays 536.73.
    /// </summary>
    void UpdateHeight(float val)
    {
        Blinds.sizeDelta = new Vector2((float)536.73, val);
    }

    public void InstantiateCanvas()
    {
        // FirstLoadTasks must run before ResetWordList, which loops over EnglishSentencesList and
        // the matching rows.
        FirstLoadTasks();


        ResetWordList();

        PhotoGlow.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

    }

    public void HideImage()
    {
        // Collapses the panel and forgets the shown picture; its tween starts from 536.73.
        LeanTween.value(blinds2, 536.73f, 50.2f, BlindsMovementDuration).setOnUpdate(UpdateHeight).setEase(easeType);
        PhotoGlow.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        LeanTween.scaleY(ImageOfText.gameObject, 0, 0.1f);

        lastPhotoUsed = -1;
    }

    public void ResetWordList()
    {
        content_Container.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        PhotoGlow.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        lastPhotoUsed = -1;
        blinds2.GetComponent<RectTransform>().sizeDelta = BlindsClosedPosition;
        ImageOfText.text = string.Empty;
        // A scale of (1, 0, 0) keeps the image text collapsed until a ScaleY tween to 1 reveals
        // it.
        ImageOfText.transform.localScale = Vector3.right;
        englishToggle.isShow = true;
        englishToggle.imageComponent.sprite = englishToggle.toggleShow;
        greekToggle.isShow = false;
        greekToggle.imageComponent.sprite = greekToggle.toggleHide;

        // Sets every parsed row to English shown and Greek hidden, matching the two master toggles
        // set above.
        for (int i = 0; i < EnglishSentencesList.Count; i++)
        {

            WordListEntries[i].transform.transform.GetChild(2).GetComponent<SimpleToggleButton>().SetToVisible();
            WordListEntries[i].transform.transform.GetChild(2).GetComponent<SimpleToggleButton>().isPressed = true;
            WordListEntries[i].ShowEnglishText();
            WordListEntries[i].isEnglishVisible = true;
            WordListEntries[i].transform.transform.GetChild(4).GetComponent<SimpleToggleButton>().SetToHidden();
            WordListEntries[i].transform.transform.GetChild(4).GetComponent<SimpleToggleButton>().isPressed = false;
            WordListEntries[i].HideGreekText();
            WordListEntries[i].isGreekVisible = false;
        }
    }
}
