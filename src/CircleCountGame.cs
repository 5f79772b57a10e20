/*
 * Shows or hides numbers[i] from the textures of two parallel lists of RawImages. It also checks a
 * ShowAll toggle found at Awake. A coroutine polls every 0.1 s: while the toggle is on, every
 * number is shown. Otherwise a number is shown when its blue image shows the correct texture or
 * its show-correct image shows the orange pen texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CircleCountGame : MonoBehaviour
{
    [SerializeField] UnityEngine.Texture correct;
    [SerializeField] UnityEngine.Texture penOrange;

    [SerializeField] List<RawImage> buttonsActiveBlueImages = new List<RawImage>();
    [SerializeField] List<RawImage> buttonsShowCorrect = new List<RawImage>();
    [SerializeField] List<GameObject> numbers = new List<GameObject>();

    /// <summary>
    /// Cached once and yielded on every loop pass, so polling creates no new wait object each tick.
    /// </summary>
    WaitForSeconds pointOne = new WaitForSeconds(0.1f);

    [SerializeField] MyUIToggle myShowAllToggle;

    private void Awake()
    {
        // Overwrites any inspector value with the ShowAll button's toggle, so
        // ButtonsSetUpController must exist in the scene before Awake runs.
        myShowAllToggle = FindFirstObjectByType<ButtonsSetUpController>().InteractionButtons[(int)UIButton.ShowAll].GetComponent<MyUIToggle>();
        print(myShowAllToggle.gameObject.name);
        StartCoroutine(CircleChecks_coroutine());
    }

    void ShowCorrect()
    {
        for (int i = 0; i < buttonsShowCorrect.Count; i++)
        {
            if (buttonsShowCorrect[i].texture == penOrange)
            {
                numbers[i].SetActive(true);
            }
            else
            {
                numbers[i].SetActive(false);
            }
        }
    }

    void BlueImages()
    {
        for (int i = 0; i < buttonsActiveBlueImages.Count; i++)
        {
            if (buttonsActiveBlueImages[i].texture == correct)
            {
                numbers[i].SetActive(true);
            }
            else
            {
                numbers[i].SetActive(false);
            }
        }
    }

    public IEnumerator CircleChecks_coroutine()
    {
        while (true)
        {
            yield return pointOne;

            // While ShowAll is on, continue skips the per-item checks. The tick after it is
            // switched off, each number is re-evaluated from the textures again.
            if(myShowAllToggle.isToggled)
            {
                RevealAll();
                continue;
            }

            // The loop runs over buttonsActiveBlueImages.Count, so buttonsShowCorrect and numbers
            // need at least that many entries.
            for (int i = 0; i < buttonsActiveBlueImages.Count; i++)
            {
                if (buttonsActiveBlueImages[i].texture == correct)
                {
                    numbers[i].SetActive(true);
                }
                else if (buttonsShowCorrect[i].texture == penOrange)
                {
                    numbers[i].SetActive(true);
                }
                else
                {
                    numbers[i].SetActive(false);
                }
            }
        }
    }

    void RevealAll()
    {
        for (int i = 0; i < numbers.Count; i++)
        {
            numbers[i].SetActive(true);
        }
    }
}
