/*
 * Animates a menu of unit panels and loads lesson scenes. ShowSelectedPanel brings one panel to
 * the front, straightens it, moves it to TargetPoint, widens it and dims the other panels with
 * their white overlays. HideDeselectedPanel tilts the panel back, returns it to its stored start
 * and narrows it. MenuLocked toggles a lock that blocks both of these and slides the lesson
 * buttons in or out, and GoToLesson builds a scene path from the last selected unit and the lesson
 * index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DKTestMenuAnimation : MonoBehaviour
{
    GameMaster gameMaster;
    public GameObject TargetPoint;
    [SerializeField] float masksFinalWidth = 700f;
    [SerializeField] GameObject[] panels;
    [SerializeField] RawImage[] whiteImages;
    public GameObject[] ActivePanels = new GameObject[8];
    public AnimationCurve MyAnimationCurve;

    const int turnAngle = 13;

    int counter = 0;
    Vector2[] panelsStartingPosition = new Vector2[8];
    [SerializeField] string[] lessonPaths = new string[8];

    public GameObject glow;
    bool menuLocked = false;
    public RectTransform[] lessonButtons;

    int lastSelectedUnit;

    public void Awake()
    {

        // The loop runs over whiteImages but also indexes panels and an eight-slot position array,
        // so panels needs at least as many entries as whiteImages, and there can be no more than
        // eight overlays.
        for (int i = 0; i < whiteImages.Length; i++)
        {
            
            // A fade of zero length makes every overlay transparent at once.
            whiteImages[i].CrossFadeAlpha(0, 0, true);
            panelsStartingPosition[i] = (panels[i].transform as RectTransform).anchoredPosition;
        }


    }

    public void ShowSelectedPanel(int _selectedPanelIndex)
    {
        if (menuLocked)
            return;
        lastSelectedUnit = _selectedPanelIndex;
        // The single glow object moves onto the chosen panel and becomes its first child, so it
        // draws behind the panel's content.
        glow.transform.SetParent(panels[_selectedPanelIndex].transform);
        glow.transform.SetSiblingIndex(0);
        glow.transform.localPosition = Vector3.zero;
        glow.transform.localScale = Vector3.one * 0.9f;
        glow.SetActive(true);
        // Stopping the tweens on the panel and its first child keeps a half-finished show or hide
        // from fighting the new one.
        LeanTween.cancel(panels[_selectedPanelIndex]);
        LeanTween.cancel(panels[_selectedPanelIndex].transform.GetChild(0).gameObject);
        counter++;
     

      

       

        panels[_selectedPanelIndex].transform.SetAsLastSibling();
        LeanTween.rotateZ(panels[_selectedPanelIndex], 0, 1).setEaseInOutCirc();
        LeanTween.rotateZ(panels[_selectedPanelIndex].transform.GetChild(0).gameObject, 0, 0.9f).setEaseInOutCirc();
        LeanTween.move(panels[_selectedPanelIndex], TargetPoint.transform.position, 1.3f);
       



        // Tweens sizeDelta from its current value to masksFinalWidth by 1160; with the default of
        // 700, a panel 140 wide grows to 700 over 1.2 seconds.
        LeanTween.value(panels[_selectedPanelIndex].gameObject, (panels[_selectedPanelIndex].transform as RectTransform).sizeDelta, new Vector2(masksFinalWidth, 1160), 1.2f)
           .setOnUpdate((Vector2 val) =>
           {
               (panels[_selectedPanelIndex].transform as RectTransform).sizeDelta = val;
           });


        for (int i = 0; i < whiteImages.Length; i++)
        {
            if (i != _selectedPanelIndex)
            {
                whiteImages[i].CrossFadeAlpha(0.6f, 0.8f, true);
            }
            else
            {
                whiteImages[i].CrossFadeAlpha(0f, 0, true);
            }
        }

    }

    public void HideDeselectedPanel(int _deselectedPanelIndex)
    {
        if (menuLocked)
            return;
        glow.SetActive(false);
        LeanTween.cancel(panels[_deselectedPanelIndex]);
        LeanTween.cancel(panels[_deselectedPanelIndex].transform.GetChild(0).gameObject);
        counter--;


      

        for (int i = 0; i < whiteImages.Length; i++)
        {
            whiteImages[i].CrossFadeAlpha(0f, 0.5f, true);
        }

        // The panel and its first child turn opposite ways, to -13 and 13 degrees, so the child's
        // content stays upright while the panel tilts.
        LeanTween.rotateZ(panels[_deselectedPanelIndex], -13, 0.5f).setEaseInOutCirc();
        LeanTween.rotateZ(panels[_deselectedPanelIndex].transform.GetChild(0).gameObject, 13, 0.6f).setEaseInOutCirc();

        LeanTween.move(panels[_deselectedPanelIndex].transform as RectTransform, panelsStartingPosition[_deselectedPanelIndex], 0.9f);
        LeanTween.value(panels[_deselectedPanelIndex].gameObject, (panels[_deselectedPanelIndex].transform as RectTransform).sizeDelta, new Vector2(140, 1160), 0.7f)
             .setOnUpdate((Vector2 val) =>
             {
                 (panels[_deselectedPanelIndex].transform as RectTransform).sizeDelta = val;
             });

    }

    internal void MenuLocked()
    {
        
        menuLocked = !menuLocked;
        if (menuLocked)
        {
            

            for (int i = 0; i < lessonButtons.Length; i++)
            {
                LeanTween.cancel(lessonButtons[i].gameObject);
                // Locking drops each button to y -90 and raises it to 0, with each button starting
                // 0.2 seconds after the one before. Unlocking snaps the buttons to 0 and slides
                // them down to -90.
                lessonButtons[i].anchoredPosition = Vector2.up*-90;
                LeanTween.moveY(lessonButtons[i], lessonButtons[i].anchoredPosition.y + 90, 0.4f).setDelay(i * 0.2f);
            }


        }
        else
        {
            for (int i = 0; i < lessonButtons.Length; i++)
            {
                LeanTween.cancel(lessonButtons[i].gameObject);
                lessonButtons[i].anchoredPosition = Vector2.zero;

               
                LeanTween.moveY(lessonButtons[i], lessonButtons[i].anchoredPosition.y - 90, 0.3f);
            }
        }
    }

    internal void GoToLesson(int ID)
    {
        
        string lessonPath = lessonPaths[ID];

         gameMaster = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        // Units are stored 0-based, so lastSelectedUnit 2 with lessonPaths[ID] of "L1" gives
        // "Assets/Scenes/B1+/CB/Module 3/Module 3-Lessons/L1.unity".
        string finalPath = "Assets/Scenes/B1+/CB/Module "+(lastSelectedUnit+1)+"/Module "+ (lastSelectedUnit + 1) + "-Lessons/" + lessonPath + ".unity";
        gameMaster.LoadSceneByPath(finalPath);
    }
}
