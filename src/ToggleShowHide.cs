/*
 * Sets a show/hide toggle to a given state. Each method sets isShow, swaps the Image sprite, and
 * plays toggleSound once if asked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleShowHide : MonoBehaviour
{
    public bool isShow;
    public int ID;
    public Sprite toggleShow;
    public Sprite toggleHide;
    public Image imageComponent;
    public AudioSource audioSource;
    public AudioClip toggleSound;

    public void ShowPressed(bool playSound)
    {
        isShow = true;
        imageComponent.sprite = toggleShow;
        // With false, the state and sprite change without any sound.
        if (playSound)
        {
            // PlayOneShot does not stop clips already playing on the source, so quick presses
            // overlap rather than cut each other off.
            audioSource.PlayOneShot(toggleSound);
        }

    }

    public void HidePressed(bool playSound)
    {
        isShow = false;
        imageComponent.sprite = toggleHide;
        if (playSound)
        {
            audioSource.PlayOneShot(toggleSound);
        }
    }
}
