/*
 * Plays interface sounds through SoundManager_static on hover and on press, and prefers an
 * assigned custom clip over the default sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSounds : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler
{
    public AudioClip customHighlightedSound;
    public AudioClip customPressedSound;
    public bool isStrongClick;


    public void OnPointerEnter(PointerEventData eventData)
    {
        if (customHighlightedSound == null)
            SoundManager_static.PlayHover();
        else
            SoundManager_static.PlaySound(customHighlightedSound, false);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (customPressedSound != null)
        {
            SoundManager_static.PlaySound(customPressedSound, false);
        }
        else
        {
            // Without a custom press clip, isStrongClick chooses between the strong click and the
            // normal one.
            if(!isStrongClick)
            {
                SoundManager_static.PlayClick();
            }else
            {
                SoundManager_static.PlayStrongClick();
            }
        }
    }

}
