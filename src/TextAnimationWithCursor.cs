/*
 * Types completeText into a TMP_Text one character at a time, with a block cursor that blinks on
 * the newest character and a typing sound around the run. textVisibleCoroutine records whether a
 * run is active, so StartAnimation won't start a second one and EndTyping only acts during a run.
 * Start must run first, because it looks up the cursor object and its height.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TextAnimationWithCursor : MonoBehaviour
{
    public TMP_Text tmpText;
    [SerializeField]
    private string originalText ;
    [SerializeField]
    private string completeText ;
    [SerializeField]
    private float displayCharTimeOriginal ;
    float displayCharTime;

    WaitForSeconds displayCharTimeInSeconds;

    public RectTransform fakeCursorRect;
    private GameObject fakeCursor;

    private float fakeCursorHeight;
    public Vector2 offset;

    public bool StartOnAwake;

    IEnumerator textVisibleCoroutine;


    public void Start()
    {
        // Turns "<br>" markers into real line breaks before anything else reads the text.
        completeText = completeText.Replace("<br>", Environment.NewLine);
        fakeCursor = fakeCursorRect.gameObject;
        fakeCursorHeight = fakeCursorRect.sizeDelta.y;
        fakeCursor.SetActive(false);

        // The fallback text is taken after the replacement, so any "<br>" it contains stays as
        // written.
        if (completeText == string.Empty)
        {
            completeText = tmpText.text;
        }


        if (StartOnAwake)
        {
            textVisibleCoroutine = TextVisible_coroutine();
            StartCoroutine(textVisibleCoroutine);
        }

    }

    public IEnumerator TextVisible_coroutine()
    {
        // The per-character delay is reset from the inspector value on each run, because
        // DisplayLine shortens it.
        displayCharTime = displayCharTimeOriginal;
        SoundManager_static.PlayTextAppearingSound();
        tmpText.text = string.Empty;
        string[] lines = completeText.Split(new string[] { "<br>" }, StringSplitOptions.None);

        foreach (var line in lines)
        {            
            // Waiting on each nested coroutine makes the lines type one after another instead of
            // all at once.
            yield return StartCoroutine(DisplayLine(line));
        }
        SoundManager_static.StopAudioFX();
        // Clearing the handle lets StartAnimation start a new run.
        textVisibleCoroutine = null;

    }

    IEnumerator DisplayLine(string _line)
    {

        // One cached WaitForSeconds serves every blink of this line.
        displayCharTimeInSeconds = new WaitForSeconds(displayCharTime);

        // Each later line types faster: starting from 0.1, the first line waits 0.1 per
        // half-blink, the second 0.076 and the third 0.052.
        displayCharTime -= 0.024f;


        for (int i = 0; i < _line.Length; i++)
        {
            tmpText.text += _line[i];

            // Rebuilds the layout so textInfo includes the character just added before its
            // position is read.
            tmpText.ForceMeshUpdate();

            var lastCharIndex = tmpText.textInfo.characterCount - 1;

            // When the text has no rendered characters yet, nothing is placed and this character
            // adds no delay.
            if (lastCharIndex >= 0)
            {
                var characterPosition = tmpText.textInfo.characterInfo[lastCharIndex].bottomLeft;
                var charWidth = tmpText.textInfo.characterInfo[lastCharIndex].bottomRight.x - tmpText.textInfo.characterInfo[lastCharIndex].bottomLeft.x;


                // The cursor sits at the last character's bottom-left plus offset, as wide as that
                // character and at its initial height.
                fakeCursorRect.anchoredPosition = (Vector2)characterPosition + offset;
                fakeCursorRect.sizeDelta = new Vector2(charWidth, fakeCursorHeight);

                fakeCursor.SetActive(true);
                // Each character takes two waits, cursor on then off, so it appears to blink once.
                yield return displayCharTimeInSeconds;
                fakeCursor.SetActive(false);
                yield return displayCharTimeInSeconds;
            }

        }

    }



    internal void StartAnimation()
    {
        if (textVisibleCoroutine != null) return;

        textVisibleCoroutine = TextVisible_coroutine();
        StartCoroutine(textVisibleCoroutine);
    }

    internal void SetToOriginalText()
    {
        tmpText.text = originalText;
    }

    internal void SetToCompleteText()
    {
        tmpText.text = completeText;
    }

    internal void EndTyping()
    {

        if (textVisibleCoroutine == null) return;

        SoundManager_static.StopAudioFX();
        fakeCursor.SetActive(false);
        // Stops the outer coroutine together with its nested line coroutine, and any other
        // coroutine on this behaviour. The text stays part-typed until SetToCompleteText is
        // called.
        StopAllCoroutines();
        textVisibleCoroutine = null;
    }

}
