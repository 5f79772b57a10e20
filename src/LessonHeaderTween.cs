/*
 * Intro animation for a header. Awake records the designed width, shrinks the width to 60 and
 * moves the header to y = 20. Start slides it down to y = -38.7 after 0.5 s. From 0.8 s it grows
 * the width back to the recorded value over 2 s with elastic easing, through ChangeMyX.
 */
using UnityEngine;
using TMPro;

public class LessonHeaderTween : MonoBehaviour
{
    RectTransform myTransform;
    int targetX = 0;

    const int startingValue = 60;
    const float posY = -38.7f;
    public void Awake()
    {
        myTransform = GetComponent<RectTransform>();
        // The width is truncated to an int, so 312.7 becomes 312.
        targetX = (int)myTransform.sizeDelta.x;

        myTransform.anchoredPosition = new Vector2(myTransform.anchoredPosition.x, 20);
        myTransform.sizeDelta = new Vector2(startingValue, myTransform.sizeDelta.y);
    }

    // Start is called before the first frame update
    public void Start()
    {
        LeanTween.value(gameObject, ChangeMyX, startingValue, targetX, 2).setDelay(0.8f).setEaseOutElastic();
        LeanTween.moveY(myTransform, posY, 0.4f).setDelay(0.5f).setEaseInOutCirc();

    }

    private void ChangeMyX(float value)
    {
        myTransform.sizeDelta = new Vector2(value, myTransform.sizeDelta.y);

    }

  


}
