/*
 * Runs the lesson index: a row of tabs, each with a lesson page in Lessons. The lists LessonIndex,
 * TaskCount, LessonContainerWidth, DoubleSidedBookCover, FullBook and PageShades are all indexed
 * by tab position. Awake restores the lesson stored in SceneDetails.LastSelectedLesson without
 * animation and asks WordListManager for that lesson's word list. TabSelected stores the new
 * lesson, resizes the slider's container and starts a page transition: the new page appears behind
 * the old one, the old page drops away, and about two seconds later it is reset and hidden.
 * oldSelectedTab and newSelectedTab carry state between these steps.
 */
using TMPro;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LessonIndexTabController : MonoBehaviour
{
    public SubMenuLogic lessonIndexLogic;
    public List<GameObject> Lessons = new List<GameObject>();

    [Tooltip("intro=-1 / lessons 0-4 / time for fun=5  / review=6")]
    public List<int> LessonIndex = new List<int>();
    public List<Image> Tabs = new List<Image>();


    /// <summary>
    /// Container width for each tab. The container height is always set to 800.
    /// </summary>
    public int[] LessonContainerWidth;
    public SliderMovesRectTransformHorizontal sliderMovesRectTransformHorizontal;
    public int oldSelectedTab;
    public int newSelectedTab;

    public int lastAnimationType = -1;




    /// <summary>
    /// Non-null only while a page transition runs. TabSelected uses it to finish a running
    /// transition at once before starting the next.
    /// </summary>
    IEnumerator PageTransitionCoroutine;

    public int[] TaskCount;


    WordListManager wordListManager;
    PopUpCanvasesController popCanvasController;
    public RawImage[] DoubleSidedBookCover;
    public Texture[] FullBook;
    public Texture[] PageShades;
    public GameObject[] reviewButtons = new GameObject[0];
    public GameObject[] presentationButtons = new GameObject[0];
    Color darkGrey = new Color(0.254f, 0.254f, 0.254f, 1);
    Color lightGrey = new Color(0.726f, 0.726f, 0.726f, 1);

    public void Awake()
    {
        DecideWhichTabToSetAsSelected();
        popCanvasController = FindFirstObjectByType<PopUpCanvasesController>();
        wordListManager = FindFirstObjectByType<WordListManager>();
        AttemptToLoadTheWordList();


    }

    /// <summary>
    /// When started as a coroutine, waits one second and then darkens and re-enables the first
    /// tab's button.
    /// </summary>
    public IEnumerator ResetFirstButton()
    {
        yield return new WaitForSeconds(1);
        DarkenAndEnableButton(0);





    }

    /// <summary>
    /// A stored value of -1 means no lesson has been chosen yet. A lesson missing from LessonIndex
    /// also falls back to the first entry, and in both cases tab 0 stays current. Index 0 needs no
    /// change. Any other index swaps that page in without animation, with tab 0 as the old tab.
    /// </summary>
    private void DecideWhichTabToSetAsSelected()
    {
        print(SceneDetails.LastSelectedLesson);

        if (SceneDetails.LastSelectedLesson == -1)
        {
            SceneDetails.LastSelectedLesson = LessonIndex[0];
            return;

        }

        int index = LessonIndex.IndexOf(SceneDetails.LastSelectedLesson);
        print(index);

        print(SceneDetails.PreviousBookType);
        if (SceneDetails.PreviousBookType != (int)SceneDetails.Enviroment)
        {
            print("COMING FROM A BOOK CHANGE PreviousBookType=" + SceneDetails.PreviousBookType + "  current=" + SceneDetails.Enviroment);
        }


        if (index == -1)
        {
            SceneDetails.LastSelectedLesson = LessonIndex[0];
            return;
        }
        else if (index == 0)
        {
            return;
        }


        newSelectedTab = index;
        oldSelectedTab = 0;

        TabSelectedNoAnimation();
        // TabSelectedNoAnimation put the page first among its siblings. Moving it last here places
        // the restored page after its siblings in draw order.
        Lessons[index].transform.SetAsLastSibling();


    }


    /// <summary>
    /// Reads SceneDetails.LastSelectedLesson, so that value must be set before this call, as both
    /// Awake and TabSelected do.
    /// </summary>
    private void AttemptToLoadTheWordList()
    {

        wordListManager.AttemptToLoadWordListTextAsset(SceneDetails.LastSelectedLesson);
    }

    /// <summary>
    /// The chosen tab turns white and stops taking raycasts, so it cannot be pressed again while it
    /// is current.
    /// </summary>
    private void LightUpAndDisableButton(Transform newlySelectedTabTransform)
    {

        newlySelectedTabTransform.GetComponent<Image>().color = Color.white;
        newlySelectedTabTransform.GetComponent<Image>().raycastTarget = false;
        newlySelectedTabTransform.GetChild(0).GetComponent<TMP_Text>().color = Color.cyan;

    }

    private void DarkenAndEnableButton(int index)
    {
        print(index);
        DarkenButton(index);
        EnableButton(index);

    }

    private void EnableButton(int index)
    {

        // Each tab button is child 1 of a direct child of this object. This matches TabSelected,
        // which takes the index from the clicked button's parent.
        transform.GetChild(index).GetChild(1).GetComponent<Image>().raycastTarget = true;
        transform.GetChild(index).GetChild(1).GetComponent<Image>().color = Color.gray;

    }

    private void DarkenButton(int index)
    {
        transform.GetChild(index).GetChild(1).GetComponent<Image>().color = darkGrey;
        transform.GetChild(index).GetChild(1).GetChild(0).GetComponent<TMP_Text>().color = lightGrey;
    }



    /// <summary>
    /// Closes pop-up panel 3 first if it is open. It then stores the lesson, reloads its word list
    /// and sets the task count, even when the clicked tab is already the current one.
    /// </summary>
    public void TabSelected(Transform newlySelectedTabTransform)
    {

        if (popCanvasController.isCanvasOpen[3])
        {           
            popCanvasController.ShowAndHidePopUpPanels(3);     
        }

        

        // The tab index is the sibling position of the button's parent. For example, a button
        // under the third child gives 2.
        int index = newlySelectedTabTransform.parent.GetSiblingIndex();

        // The clicked tab's cover gets its full-book texture and the current tab's cover gets its
        // page-shade texture. Null cover entries are skipped.
        if (DoubleSidedBookCover[index] != null)
        {
            DoubleSidedBookCover[index].texture = FullBook[index];
        }
        if (DoubleSidedBookCover[newSelectedTab] != null)
        {
            DoubleSidedBookCover[newSelectedTab].texture = PageShades[newSelectedTab];
        }

        SceneDetails.LastSelectedLesson = LessonIndex[index];
        print(LessonIndex[index]);

        AttemptToLoadTheWordList();
        SceneDetails.TaskCount = TaskCount[index];

        if (PageTransitionCoroutine == null)
        {
            // When no transition is running, selecting the current tab starts nothing, and only
            // the slider reset below happens.
            if (index != newSelectedTab)
            {



                oldSelectedTab = newSelectedTab;
                newSelectedTab = index;

                LightUpAndDisableButton(newlySelectedTabTransform);

                DarkenButton(oldSelectedTab);

                // The container is resized before the transition starts. CanvasHasChanged lets the
                // slider update for the new width.
                sliderMovesRectTransformHorizontal.ContainerRect.sizeDelta = new Vector2(LessonContainerWidth[index], 800);
                sliderMovesRectTransformHorizontal.CanvasHasChanged();

                PageTransitionCoroutine = PageTransition_coroutine();
                StartCoroutine(PageTransitionCoroutine);
            }
        }

        else
        {
            // A transition is already running. It is stopped and its old page is reset and hidden
            // at once, and the new transition then starts from the tab that was current.
            StopCoroutine(PageTransitionCoroutine);
            LeanTween.cancel(oldSelectedTab);
            TaskToDoWhenOldPageIsDone(oldSelectedTab, newSelectedTab);

            oldSelectedTab = newSelectedTab;
            newSelectedTab = index;

            LightUpAndDisableButton(newlySelectedTabTransform);

            DarkenButton(oldSelectedTab);

            sliderMovesRectTransformHorizontal.ContainerRect.sizeDelta = new Vector2(LessonContainerWidth[index], 800);
            sliderMovesRectTransformHorizontal.CanvasHasChanged();

            PageTransitionCoroutine = PageTransition_coroutine();
            StartCoroutine(PageTransitionCoroutine);


        }

        // Every selection scrolls the slider back to the start.
        sliderMovesRectTransformHorizontal.mySlider.value = 0;
    }


    /// <summary>
    /// Swaps pages instantly. The new page is shown at the origin with no rotation, and the old
    /// page is reset and hidden. The container is sized for the new tab, and the old tab's button
    /// is enabled again.
    /// </summary>
    private void TabSelectedNoAnimation()
    {

        Lessons[newSelectedTab].transform.SetAsFirstSibling();
        Lessons[newSelectedTab].SetActive(true);
        Lessons[newSelectedTab].GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        Lessons[newSelectedTab].GetComponent<RectTransform>().eulerAngles = Vector3.zero;

        Tabs[newSelectedTab].raycastTarget = false;
        Tabs[newSelectedTab].color = lightGrey;

        Lessons[oldSelectedTab].GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        Lessons[oldSelectedTab].GetComponent<RectTransform>().eulerAngles = Vector3.zero;
        Lessons[oldSelectedTab].SetActive(false);

        Tabs[newSelectedTab].raycastTarget = true;
        Tabs[newSelectedTab].color = Color.white;

        sliderMovesRectTransformHorizontal.ContainerRect.sizeDelta = new Vector2(LessonContainerWidth[newSelectedTab], 800);

        EnableButton(oldSelectedTab);

    }



    /// <summary>
    /// Waits one frame, then puts the new page first among its siblings and activates it, so the
    /// old page still draws over it while dropping.
    /// </summary>
    IEnumerator PageTransition_coroutine()
    {
        yield return null;
        Lessons[newSelectedTab].transform.SetAsFirstSibling();
        Lessons[newSelectedTab].SetActive(true);
        Lessons[newSelectedTab].GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        Lessons[newSelectedTab].GetComponent<RectTransform>().eulerAngles = Vector3.zero;




        

        // These arrays may be empty or hold null entries. The old tab's button is parked at y =
        // -200 after its tweens are cancelled.
        if (reviewButtons.Length != 0)
        {
            if (reviewButtons[oldSelectedTab])
            {
                LeanTween.cancel(reviewButtons[oldSelectedTab]);
                (reviewButtons[oldSelectedTab].transform as RectTransform).anchoredPosition = Vector2.down * 200;
            }
        }

        if (presentationButtons.Length != 0)
        {
            if (presentationButtons[oldSelectedTab])
            {
                LeanTween.cancel(presentationButtons[oldSelectedTab]);
                (presentationButtons[oldSelectedTab].transform as RectTransform).anchoredPosition = Vector2.down * 200;
            }
        }






        ActivateAPageDropSequence();







        // The two waits plus one frame add up to just over the 2 s drop tween, so the old page is
        // reset only after it has fallen.
        yield return new WaitForSeconds(0.2f);



        yield return new WaitForSeconds(1.8f);
        yield return null;

        TaskToDoWhenOldPageIsDone(oldSelectedTab, newSelectedTab);



        // Marks the transition as finished, so the next TabSelected takes the normal path.
        PageTransitionCoroutine = null;

    }












    /// <summary>
    /// The old page falls to local y = -900 over 2 s while it drifts to x = 59 and tilts.
    /// Random.Range with the ints -12 and 12 gives a whole-number angle from -12 to 11.
    /// </summary>
    private void ActivateAPageDropSequence()
    {


        LeanTween.moveLocalY(Lessons[oldSelectedTab], -900, 2).setEaseInOutSine();   
        LeanTween.moveLocalX(Lessons[oldSelectedTab], 59, 1.3f).setDelay(0.3f).setEaseInOutSine();  
        LeanTween.rotateZ(Lessons[oldSelectedTab], Random.Range(-12, 12), 1.2f).setDelay(0.3f).setEaseInOutCirc();   
    }







    public void ParentPage(Transform child, Transform father)
    {
        // SetParent with one argument keeps the child's world position.
        child.SetParent(father);
      
    }

    /// <summary>
    /// Cancels every tween on the old page and restores its position and rotation, so it is ready
    /// to be shown again. It then hides the page and re-enables the old tab's button.
    /// </summary>
    public void TaskToDoWhenOldPageIsDone(int myOldTab, int myNewTab)
    {
        LeanTween.cancel(Lessons[myOldTab]);
        Lessons[myOldTab].transform.SetAsFirstSibling();
        Lessons[myOldTab].GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        Lessons[myOldTab].GetComponent<RectTransform>().eulerAngles = Vector3.zero;

        Lessons[myOldTab].SetActive(false);

        EnableButton(oldSelectedTab);
    }





    

    /// <summary>
    /// Adds up the children of each earlier tab's Pin_container. As a side effect it sets
    /// SceneDetails.TaskCount to the current tab's pin count. For example, two earlier tabs with 3
    /// and 4 pins return 7.
    /// </summary>
    internal int ReturnTheNumberOfPinsFromTheTabsBefore()
    {
        int PinSum = 0;
        int PinOfOneTab = 0;
        for (int i = 0; i < newSelectedTab; i++)
        {
            PinOfOneTab = MyGameUtilities.ReturnDecendantOfParent(Lessons[i], "Pin_container").transform.childCount;
            PinSum += PinOfOneTab;
        }

        SceneDetails.TaskCount = MyGameUtilities.ReturnDecendantOfParent(Lessons[newSelectedTab], "Pin_container").transform.childCount;

        return PinSum;
    }



}
