using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the lesson panel for a chosen unit: sets each button's title and the scene path it loads,
/// then replays the button pop-in animation.
/// </summary>
public class LessonSelector : MonoBehaviour
{
    #region Public_Values

    /// <summary>
    /// array of all the texts for all the buttons in the lesson selector panel
    /// </summary>
    [SerializeField]
    public LessonDetails[] lessonDetails;

    /// <summary>
    /// Here we define if the task names should start from 1 or zero
    /// </summary>
    private const int LessonsStartFromOne = 1;

    /// <summary>
    /// here we get all the names of the lesson buttons and order them in a array
    /// </summary>
    
    [SerializeField]
    private TMP_Text[] lessonButtonsText;
    [SerializeField]
    private LoadSceneOnClick[] ButtonsLinks;

    [SerializeField]
    private string StartingPath;

    /// <summary>
    /// Indexed by button slot: slot 0 is the intro, slots 1 to 5 are lessons, slot 6 is fun time
    /// and slot 7 is the review, so it needs at least eight entries.
    /// </summary>
    public string[] ArrayOfTaskNames = { "Intro_", "Lesson_", "Lesson_", "Lesson_", "Lesson_", "Lesson_", "TimeForFun_", "Review_" };

    public RectTransform Unit_SelectorRectTransform;

    public float middleLocalbuttonPosY;
    public float[] buttonsStartingPosY;
    #endregion

    public Vector2 unitSelectorOffset = Vector2.zero;
    [SerializeField] bool isCoursebook = true;

    public float speed = 2f;
    public void Awake()
    {
        // Takes the world Y of the middle button, e.g. index 3 of 8 buttons, as the point every
        // button collapses to before it springs back out.
        middleLocalbuttonPosY = ButtonsLinks[(ButtonsLinks.Length-1)/2].transform.position.y;
        buttonsStartingPosY = new float[ButtonsLinks.Length];
        for(int i = 0; i < ButtonsLinks.Length; i++)
        {
            // Records each button's resting anchored Y so AnimateButtons can return it there after
            // the collapse.
            buttonsStartingPosY[i] = (ButtonsLinks[i].transform as RectTransform).anchoredPosition.y;
        }
    }

    #region Event_Methods

    // this function places the data we implented in the array onto the lesson selection panel
    public void ButtonSelected(UnitButton unitButton)
    {

        lessonButtonsText[0].text = lessonDetails[unitButton.ID].Title[0];
        // Intro path uses the one-based unit number twice, e.g. unit ID 2 gives StartingPath +
        // "3/Intro_3.unity".
        ButtonsLinks[0].linkedScenePath = StartingPath + (unitButton.ID + 1).ToString() + "/" + ArrayOfTaskNames[0] + (unitButton.ID + 1).ToString() + ".unity";
        // Stops two short of the end because slots 6 and 7 take unit-based names instead of lesson
        // numbers; this assumes eight text slots.
        for(int i = 1; i < lessonButtonsText.Length - 2; i++)
        {
            lessonButtonsText[i].text = lessonDetails[unitButton.ID].Title[i];

            if (isCoursebook)
            {
                // Coursebook lessons are numbered by slot, e.g. unit ID 0, slot 2 gives
                // StartingPath + "1/Lesson_2.unity".
                ButtonsLinks[i].linkedScenePath = StartingPath + (unitButton.ID + 1).ToString() + "/" + ArrayOfTaskNames[i] + i.ToString() + ".unity";
            }
            else
            {
                // Other book types give each lesson its own folder, six per unit, e.g. unit ID 1,
                // slot 2 gives StartingPath + "9/Lesson_0.unity".
                ButtonsLinks[i].linkedScenePath = StartingPath + (6*unitButton.ID + 1+i).ToString() + "/"+"Lesson_0" + ".unity";
            }

            // Slots 6 and 7 and the selector move do not depend on i, so they repeat on every loop
            // pass with the same result.
            lessonButtonsText[6].text = lessonDetails[unitButton.ID].Title[6];
            ButtonsLinks[6].linkedScenePath = StartingPath + (unitButton.ID + 1).ToString() + "/" + ArrayOfTaskNames[6] + (unitButton.ID + 1).ToString() + ".unity";

            lessonButtonsText[7].text = lessonDetails[unitButton.ID].Title[7];
            ButtonsLinks[7].linkedScenePath = StartingPath + (unitButton.ID + 1).ToString() + "/" + ArrayOfTaskNames[7] + (unitButton.ID + 1).ToString() + ".unity";

            // Slides the unit highlight under the pressed unit button over 0.8 seconds;
            // unitSelectorOffset lines it up.
            LeanTween.moveLocal(Unit_SelectorRectTransform.gameObject, (unitButton.transform as RectTransform).anchoredPosition + unitSelectorOffset, 0.8f).setEaseOutBounce();
        }

        AnimateButtons(unitButton);

    }
    /// <summary>
    /// Sets every slot's path in coursebook mode with the same names as ButtonSelected.
    /// Each title array must be at least as long as lessonButtonsText.
    /// </summary>
    public void ButtonSelectedByCode(int _ID)
    {
        for (int i = 0; i < lessonButtonsText.Length; i++)
        {
            lessonButtonsText[i].text = lessonDetails[_ID].Title[i];
            if (isCoursebook)
            {
                ButtonsLinks[i].linkedScenePath = StartingPath + (_ID + 1).ToString() + "/" + ArrayOfTaskNames[i] + ((i == 0 || i >= 6) ? _ID + 1 : i).ToString() + ".unity";
            }
            else
            {
                ButtonsLinks[i].linkedScenePath = StartingPath + (6*_ID + 1 + i).ToString() + "/" + "Lesson_0" + ".unity";
            }
            // Assumes unit buttons are children of the first child, after one leading child, so
            // unit ID n sits at child n+1.
            LeanTween.moveLocal(Unit_SelectorRectTransform.gameObject, (transform.GetChild(0).GetChild(_ID+1) as RectTransform).anchoredPosition + unitSelectorOffset, 0.8f).setEaseOutBounce();
        }
    }
    /// <summary>
    /// Iterates ButtonsLinks but also indexes lessonButtonsText, so both arrays must be the same
    /// length.
    /// </summary>
    private void AnimateButtons(UnitButton unitButton)
    {
        for (int i = 0; i < ButtonsLinks.Length; i++)
        {
            // Cancels running tweens first so a quick second unit pick does not stack moves or
            // scales.
            LeanTween.cancel(ButtonsLinks[i].gameObject);
            LeanTween.cancel(lessonButtonsText[i].gameObject);
            lessonButtonsText[i].transform.localScale = Vector3.zero;
            LeanTween.moveY(ButtonsLinks[i].gameObject, middleLocalbuttonPosY, 0.1f);
            // Starts just after the 0.1 s collapse tween ends, because of the 0.11 s delay, and
            // returns each button to the Y stored in Awake.
            LeanTween.moveY(ButtonsLinks[i].transform as RectTransform, buttonsStartingPosY[i],0.23f).setDelay(0.11f).setEaseOutCirc();
            LeanTween.scale(lessonButtonsText[i].gameObject, Vector2.one, 0.23f).setDelay(0.11f);
        }
    }
    #endregion
    [System.Serializable]
    public class LessonDetails
    {
        /// <summary>
        /// Here we are going to define all the different diffrent texts that we are going to 
        /// see throughout the program
        /// this will will be stored per book,per unit,per lesson
        /// </summary>
        public string[] Title;
    }
}
