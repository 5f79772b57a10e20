/*
 * Drives a character-reveal scene. Clicking a character's button hides it, makes every character
 * button unclickable, opens that character's image, plays its audio and fills its speech text. The
 * close button reverses this for all characters. Each distinct character clicked is recorded in a
 * set. Once the set's size equals the character list's, every character's
 * WhereIsHannahsringNowButtons is shown and made clickable; clicking one writes that character's
 * TextAnswers into the answers panel. Schedule buttons each reveal their first child.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TTF_MysteryAttheKookyCornerRaces_Manager : MonoBehaviour
{

    [SerializeField]
    private List<CharacterElements> characterElements = new List<CharacterElements>();

    [SerializeField] private List<Button> scheduleButtons; 
    [SerializeField] private TMP_Text answers;
    [SerializeField] private GameObject answersGameObject;

    /// <summary>
    /// A set, so clicking the same character twice still counts once toward the reveal.
    /// </summary>
    private HashSet<CharacterElements> clickedButtons = new HashSet<CharacterElements>();


    private void Start()
    {
        foreach (var scheduleButton in scheduleButtons)
        {
            // The lambda carries no button reference; the handler finds the clicked one through
            // the EventSystem.
            scheduleButton.onClick.AddListener(() => ScheduleOnClickOnButtonClicked());
        }

        foreach (var character in characterElements)
        {
            // C# foreach gives each iteration its own variable, so each lambda keeps its own
            // character.
            character.buttons.onClick.AddListener(() => OnButtonClicked(character));
            character.buttonsClose.onClick.AddListener(() => CloseRawImagesAndOpenButtons(character));
            character.WhereIsHannahsringNowButtons.onClick.AddListener(() => OnWhereIsHannahsringNowButtonClicked(character));
        }
    }


    private void OnWhereIsHannahsringNowButtonClicked(CharacterElements character)
    {
        if (answersGameObject != null && !answersGameObject.activeInHierarchy)
        {
            answersGameObject.SetActive(true);
        }

        if (answers != null)
        {
            answers.text = character.TextAnswers;
        }


        // Pulse: scales to 1.2 over 0.1 s, then back to 1 over 0.1 s.
        LeanTween.scale(character.WhereIsHannahsringNowButtons.gameObject, new Vector3(1.2f, 1.2f, 1f), 0.1f)
            .setEase(LeanTweenType.easeOutQuad)
            .setOnComplete(() =>
            {
               
                LeanTween.scale(character.WhereIsHannahsringNowButtons.gameObject, Vector3.one, 0.1f)
                    .setEase(LeanTweenType.easeInQuad);
            });
    }

    private void OnButtonClicked(CharacterElements character)
    {
        RawImage rawImage = character.buttons.gameObject.GetComponent<RawImage>();

        if (rawImage != null)
        {
            rawImage.raycastTarget = false;
            character.buttons.GetComponent<RawImage>().raycastTarget = false;
            rawImage.gameObject.SetActive(false);
        }

        clickedButtons.Add(character);

        // Blocks every character button while one image is open; CloseRawImagesAndOpenButtons
        // restores them.
        foreach (var characterElement in characterElements)
        {
            characterElement.buttons.gameObject.GetComponent<RawImage>().raycastTarget = false;
        }



        // Runs on each click. The first click that brings the set up to the list count reveals the
        // answer buttons.
        CheckIfAllButtonsClicked();

        character.rawImages.gameObject.SetActive(true);

        if (character.AudioCharacter != null)
        {
            character.AudioCharacter.Play();
        }

        if (character.TMP_TextBublles != null)
        {
            // A null ElementString shows as blank text.
            character.TMP_TextBublles.text = character.ElementString ?? "";
        }
    }

    private void CloseRawImagesAndOpenButtons(CharacterElements character)
    {
        character.rawImages.gameObject.SetActive(false);

        RawImage rawImage = character.buttons.gameObject.GetComponent<RawImage>();

        if(rawImage != null)
        {
            rawImage.raycastTarget = true;
            rawImage.gameObject.SetActive(true);
        }

        // Re-enables clicks on all character buttons, matching the blanket disable in
        // OnButtonClicked.
        foreach (var characterElement in characterElements)
        {

            characterElement.buttons.gameObject.GetComponent<RawImage>().raycastTarget = true;

        }

    }

    /// <summary>
    /// Relies on the clicked button being EventSystem.current's selected object. Only child 0 is
    /// activated, and buttons outside scheduleButtons or without children do nothing.
    /// </summary>
    private void ScheduleOnClickOnButtonClicked()
    {
        Button clickedButton = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<Button>();

        if (scheduleButtons.Contains(clickedButton))
        {
            Transform buttonContainer = clickedButton.transform;

            if (buttonContainer.childCount > 0)
            {

                GameObject child = buttonContainer.GetChild(0).gameObject;


                child.SetActive(true);
            }
        }
    }


    private void CheckIfAllButtonsClicked()
    {
        if (clickedButtons.Count == characterElements.Count)
        {
            ActivateAllWhereIsHannahsringNowButtons();
        }
    }

    /// <summary>
    /// Shows every answer button and, where it has a RawImage, makes it clickable.
    /// </summary>
    private void ActivateAllWhereIsHannahsringNowButtons()
    {
        foreach (var character in characterElements)
        {
            character.WhereIsHannahsringNowButtons.gameObject.SetActive(true);
            RawImage rawImage = character.WhereIsHannahsringNowButtons.gameObject.GetComponent<RawImage>();

            if ( rawImage != null )
            {
                rawImage.raycastTarget = true;
            }
        }
    }

}
