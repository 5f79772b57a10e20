/*
 * Makes a character button on the intro screen: a click hands characterPrefab and its clip to
 * IntroController, and hovering swaps the image to hoverSprite and back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class IntroCharacter : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public IntroController introController;
    public GameObject characterPrefab;
    public AudioClip AudioCharacters;

    private Button button;

    public Image characterImage;
    public Sprite hoverSprite;  
    /// <summary>
    /// Captured in Awake, so on pointer exit the image returns to the sprite it had at that time.
    /// </summary>
    private Sprite originalSprite; 

    private AudioSource audioSource;

    private void Awake()
    {
        button = GetComponent<Button>();
        if (button == null)
        {
            Debug.LogError("Button component is missing.");
        }
        else
        {
            button.onClick.AddListener(OnCharacterButtonClicked);
        }

        if (characterImage != null)
        {
            originalSprite = characterImage.sprite;
        }
    }

    private void OnCharacterButtonClicked()
    {
        if (introController != null)
        {
            // IntroController moves and reorders the object passed here and keeps lit only the
            // allCharacters entry equal to it.
            introController.OnCharacterSelected(characterPrefab, AudioCharacters);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (characterImage != null && hoverSprite != null)
        {
            characterImage.sprite = hoverSprite;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (characterImage != null)
        {
            characterImage.sprite = originalSprite;
        }
    }

}
