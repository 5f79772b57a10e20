/*
 * Fills the lesson buttons for a chosen unit and animates the selection. A unit button press runs
 * ButtonSelected: it sets each label from lessonDetails and builds each button's scene path,
 * tweens the selector marker to the pressed button, then plays the button animation.
 * ButtonSelectedByCode does the same from an index without the animation. Awake must run first,
 * since it records the button positions that the animation returns to.
 */
using TMPro;
using UnityEngine;

public class UnitSelector : MonoBehaviour
{
    [System.Serializable]
    public class LessonDetails
    {
        public string[] Title;
    }

    public Vector2 unitSelectorOffset = Vector2.zero;
    public float speed = 2;
    [SerializeField] public LessonDetails[] lessonDetails;

    [SerializeField] private TMP_Text[] lessonButtonsText;
    [SerializeField] private LoadSceneOnClick[] ButtonsLinks;

    [SerializeField] private string StartingPath = "Assets/Scenes/PE1/CB/Module ";

    [SerializeField] private bool isCoursebook = true;

    public RectTransform Unit_SelectorRectTransform;

    public float middleLocalbuttonPosY;
    public float[] buttonsStartingPosY;

    private int selectedUnit;
    private int selectedLesson;

    public void Awake()
    {
        // World-space y of the middle button, index (Length - 1) / 2, so six buttons use index 2.
        middleLocalbuttonPosY = ButtonsLinks[(ButtonsLinks.Length - 1)/2].transform.position.y;

        buttonsStartingPosY = new float[ButtonsLinks.Length];
        for (int x = 0; x < ButtonsLinks.Length; x++)
        {
            // Anchored y, in contrast to the world y above; AnimateButtons tweens each value with
            // the matching LeanTween.moveY overload.
            buttonsStartingPosY[x] = (ButtonsLinks[x].transform as RectTransform).anchoredPosition.y;
        }
    }

    public void ButtonSelected(UnitButton unitButton)
    {
        // Needs ButtonsLinks and lessonDetails[ID].Title to be at least as long as
        // lessonButtonsText.
        for(int x = 0; x < lessonButtonsText.Length; x++)
        {
            lessonButtonsText[x].text = lessonDetails[unitButton.ID].Title[x];

            if (isCoursebook)
            {
                // ID 0 with x 2 gives StartingPath + "1/Lesson2.unity".
                ButtonsLinks[x].linkedScenePath = StartingPath + (unitButton.ID + 1).ToString() + "/Lesson" + x.ToString() + ".unity";
            }
            else
            {

                if(x <= 4)
                {
                    // Each unit covers five consecutive modules, so ID 1 maps buttons 0..4 to
                    // modules 6..10.
                    ButtonsLinks[x].linkedScenePath = StartingPath + ((5 * unitButton.ID) + 1 + x).ToString() + "/Lesson0.unity";                   
                }
                else
                {
                    ButtonsLinks[x].linkedScenePath = "Assets/Scenes/PE1/GR/Revision" + (unitButton.ID + 1).ToString() + "/Revision" + (unitButton.ID + 1).ToString() + ".unity";
                }
          
            }

            // Started once per label, with the same target each time.
            LeanTween.moveLocal(Unit_SelectorRectTransform.gameObject, (unitButton.transform as RectTransform).anchoredPosition + unitSelectorOffset, 0.8f).setEaseOutBounce();
        }
        AnimateButtons(unitButton);
    }

    public void ButtonSelectedByCode(int _ID)
    {
        for (int x = 0; x < lessonButtonsText.Length; x++)
        {
            lessonButtonsText[x].text = lessonDetails[_ID].Title[x];
            if (isCoursebook)
            {
                ButtonsLinks[x].linkedScenePath = StartingPath + (_ID + 1).ToString() + "/Lesson" + x.ToString() + ".unity";
            }
            else
            {
                if (x <= 4)
                {
                    // For x above 4 the path set earlier is kept.
                    ButtonsLinks[x].linkedScenePath = StartingPath + ((5 * _ID) + 1 + x).ToString() + "/Lesson0.unity";
                }
                
            }

            // The target is child ID + 1 of the first child, so the first grandchild is not
            // counted as a unit.
            LeanTween.moveLocal(Unit_SelectorRectTransform.gameObject, (transform.GetChild(0).GetChild(_ID + 1) as RectTransform).anchoredPosition + unitSelectorOffset, 0.8f).setEaseOutBounce();
        }
    }

    private void AnimateButtons(UnitButton unitButton)
    {
        // Indexes lessonButtonsText by ButtonsLinks.Length, so the two arrays need matching
        // lengths.
        for(int x = 0; x < ButtonsLinks.Length; x++)
        {
            LeanTween.cancel(ButtonsLinks[x].gameObject);
            LeanTween.cancel(lessonButtonsText[x].gameObject);

            

            lessonButtonsText[x].transform.localScale = Vector3.zero;
            // The buttons first gather at the middle in 0.1 s. After a 0.11 s delay they spread
            // back to their stored positions as their labels scale up from zero.
            LeanTween.moveY(ButtonsLinks[x].gameObject, middleLocalbuttonPosY, 0.1f);
            LeanTween.moveY(ButtonsLinks[x].transform as RectTransform, buttonsStartingPosY[x], 0.23f).setDelay(0.11f).setEaseOutCirc();
            LeanTween.scale(lessonButtonsText[x].gameObject, Vector2.one, 0.23f).setDelay(0.11f);
            
           
        }
    }

}
