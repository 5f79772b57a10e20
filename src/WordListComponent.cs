/*
 * Controls one row of a word list. It toggles the row's English and Greek texts and forwards
 * picture and sound requests to the shared WordListManager, using an id taken from the row's
 * position among its siblings. Before toggling, ButtonClick hides another row's picture and stops
 * another row's sound by checking the manager's lastPhotoUsed and LastPlayedSound.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WordListComponent : MonoBehaviour
{
    private int id;
    public WordListManager wordListManager;
    public TMP_Text EnglishText, GreekText, ExampleText;
    public GameObject pictureButton;
    public bool isEnglishVisible = true;
    public bool isGreekVisible;
    public bool isExampleVisible;
        public Image PictureGlow;

    public void Awake()
    {
        // The id is one-based, so the first sibling gets 1 and no row's id can equal -1.
        id = transform.GetSiblingIndex() + 1;
    }
    public void ButtonClick(int siblingIndex)
    {
        print(siblingIndex);
        // A picture belonging to this same row stays visible.
        if (id != wordListManager.lastPhotoUsed)
        {
            if (wordListManager.lastPhotoUsed != -1) // there is no image showing, so skip hide
            {
                wordListManager.HideImage();
            }
        }
        if (id != wordListManager.LastPlayedSound)
        {
            wordListManager.audioSource.Stop();
        }

        // Only 2 and 4 toggle a text; any other value just runs the hide and stop steps above.
        switch (siblingIndex)
        {
            case 2:
                isEnglishVisible = !isEnglishVisible;
                if (isEnglishVisible)
                {
                    ShowEnglishText();
                }
                else
                {
                    HideEnglishText();
                }
                break;
            case 4:
                isGreekVisible = !isGreekVisible;
                if (isGreekVisible)
                {
                    ShowGreekText();
                }
                else
                {
                    HideGreekText();
                }
                break;

        }
    }


    /// <summary>
    /// Greek text is hidden by making its color transparent, and English text by setting its alpha
    /// to zero.
    /// </summary>
    public void HideGreekText() => GreekText.color = Color.clear;
    public void HideEnglishText() => EnglishText.alpha = 0;
    public void ShowGreekText() => GreekText.color = Color.black; // restores color
    public void ShowEnglishText() => EnglishText.alpha = 1; // restores color
    public void ShowExampleText() => ExampleText.color = Color.black; // restores color
    public void HideExampleText() => ExampleText.alpha = 0;
    public void AskTheModuleToPlaySound() 
    {
        wordListManager.PlaySound(id);
    }
    public void AskTheModuleToShowPicture()
    {
        wordListManager.ShowPicture(id, pictureButton.transform);
    }
}
