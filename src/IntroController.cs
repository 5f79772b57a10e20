/*
 * Runs the character-selection screen. Awake records each character's starting position and wires
 * the exit button. SelectCharacter shows the chosen character's first child, centres it, greys the
 * others and turns off their raycasts, moves it in the sibling order, raises the blurred overlay,
 * shows the exit button and plays its clip. The exit button undoes this by restoring colours,
 * raycasts and positions, hiding every character's children, clearing the overlay, stopping the
 * audio and hiding itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroController : MonoBehaviour
{
    public GameObject[] allCharacters; 
    public GameObject exitButton; 
    public RawImage blurredImage; 
    public AudioSource audioSource; 

    /// <summary>
    /// In the same order as allCharacters; an entry without a RectTransform keeps Vector2.zero and
    /// is never moved anyway.
    /// </summary>
    private Vector2[] originalPositions; 

    private void Awake()
    {
        originalPositions = new Vector2[allCharacters.Length];
        for (int i = 0; i < allCharacters.Length; i++)
        {
            RectTransform rect = allCharacters[i].GetComponent<RectTransform>();
            if (rect != null)
            {
                originalPositions[i] = rect.anchoredPosition;
            }
        }

        if (exitButton != null)
        {
            Button exitBtn = exitButton.GetComponent<Button>();
            if (exitBtn != null)
            {
                exitBtn.onClick.AddListener(OnExitButtonClicked);
            }
        }
    }

    public void OnCharacterSelected(GameObject selectedCharacter, AudioClip characterAudio)
    {
        SelectCharacter(selectedCharacter, characterAudio);
    }

    public void SelectCharacter(GameObject selectedCharacter, AudioClip characterAudio)
    {
        // GetChild(0) needs at least one child; ResetCharacters hides this child again.
        Transform childTransform = selectedCharacter.transform.GetChild(0);
        if (childTransform != null)
        {
            childTransform.gameObject.SetActive(true);
        }

        MoveCharacterToCenter(selectedCharacter);

        SetCharactersGray(selectedCharacter);

        ChangeHierarchy(selectedCharacter);

        SetBlurredImageAlpha(1f);

        ShowExitButton();

        PlayAudio(characterAudio);
    }

    private void ChangeHierarchy(GameObject _selectedCharacter)
    {
        _selectedCharacter.transform.SetSiblingIndex(5);
        //Behind the book
    }

    private void MoveCharacterToCenter(GameObject character)
    {
        RectTransform rect = character.GetComponent<RectTransform>();
        if (rect != null)
        {
            // The starting position stays in originalPositions so ResetCharacterPositions can
            // restore it.
            rect.anchoredPosition = Vector2.zero;
        }
    }

    private void SetCharactersGray(GameObject selectedCharacter)
    {
        Color grayColor = new Color(0.2735849f, 0.2735849f, 0.2735849f);
        // Every character loses raycasts first and only the selected one gets them back, so the
        // others cannot be clicked until exit.
        foreach (var character in allCharacters)
        {
            Image image = character.GetComponent<Image>();
            image.raycastTarget = false;
            if (character != selectedCharacter && image != null)
            {
                image.color = grayColor;
            }
            else if(image != null)
            {
                image.color = Color.white;
                image.raycastTarget = true;
            }
        }
    }

    private void SetBlurredImageAlpha(float alpha)
    {
        Color color = blurredImage.color;
        color.a = alpha;
        blurredImage.color = color;
    }

    private void ShowExitButton()
    {
        exitButton.SetActive(true);
    }

    private void PlayAudio(AudioClip characterAudio)
    {
        if (audioSource != null && characterAudio != null)
        {
            audioSource.clip = characterAudio;
            audioSource.Play();
        }
    }

    /// <summary>
    /// SetAsFirstSibling runs in array order, so afterwards the characters sit before all other
    /// siblings in reverse array order.
    /// </summary>
    private void ResetCharacters()
    {
        foreach (var character in allCharacters)
        {
            Image image = character.GetComponent<Image>();
            if (image != null)
            {
                image.color = Color.white;
                image.raycastTarget = true;
            }

            for (int i = 0; i < character.transform.childCount; i++)
            {
                character.transform.GetChild(i).gameObject.SetActive(false);
            }

            character.transform.SetAsFirstSibling();
        }

        // Alpha 0 hides the overlay that SelectCharacter raised to 1.
        SetBlurredImageAlpha(0f);
    }

    private void ResetCharacterPositions()
    {
        for (int i = 0; i < allCharacters.Length; i++)
        {
            RectTransform rect = allCharacters[i].GetComponent<RectTransform>();
            if (rect != null)
            {
                rect.anchoredPosition = originalPositions[i];
            }
        }
    }

    private void OnExitButtonClicked()
    {
        ResetCharacters();
        ResetCharacterPositions();

        audioSource.Stop();

        exitButton.SetActive(false);
    }
}
