/*
 * Each ImageClicked call recounts the images, writes how many are left into the TMP_Text on this
 * object, and at zero opens the well-done panel and stops the first CountdownTimer it finds. When
 * the timer calls TimerHasEnded, the time-is-up panel is shown instead.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemCounterByAlpha : MonoBehaviour, ITimerEnded //keeps track of how many target items are still to be picked by counting the items whose alpha value is 1
{
    public List<Image> imagesToCount = new List<Image>();
    private TMP_Text TextBox;

    [SerializeField] private GameObject wellDonePanel;
    [SerializeField] private GameObject timeIsUpPanel;

    public void Awake()
    {
        TextBox = GetComponent<TMP_Text>();

    }

    public void ImageClicked()
    {
        int itemsLeft = imagesToCount.Count;
        for (int i = 0; i < imagesToCount.Count; i++)
        {
            // Uses an exact float comparison, so an image counts as picked only when its alpha is
            // exactly 1. For example, 5 images with 2 at alpha 1 shows 3.
            if (imagesToCount[i].color.a == 1)
            {
                itemsLeft--;
            }
        }
       
        TextBox.text = itemsLeft.ToString();

        // With no wellDonePanel assigned, reaching zero neither shows a panel nor stops the timer.
        if (itemsLeft == 0 && wellDonePanel != null)
        {
            wellDonePanel.SetActive(true);

            var countdown = FindFirstObjectByType<CountdownTimer>();
            if (countdown != null)
            {
                countdown.StopTimer();
            }
        }
    }

    public void TimerHasEnded()
    {
        if (timeIsUpPanel != null)
        {
            timeIsUpPanel.SetActive(true);
        }
    }


}
