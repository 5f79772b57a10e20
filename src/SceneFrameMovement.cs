/*
 * Pans a strip of film frames so that one frame, given by position, is centred and in colour,
 * while the others are sepia and faded. Start greys every frame except frame 0. MoveTheFrame moves
 * position by an offset, tweens the strip, greys the old frame and colours the new one, then
 * updates the arrows. BackToTheStart returns to frame 0. StoryKaraokeLogic reads position and
 * calls these methods to step through the frames during play-all.
 */
using UnityEngine;
using TMPro; //needed to ANIMATE THE ALHPA OF THE TEXT
using UnityEngine.UI;
using Coffee.UIEffects;

public class SceneFrameMovement : MonoBehaviour
{
    /// <summary>
    /// Index into filmFrameDetails of the frame that is in colour. MoveTheFrame only changes it to
    /// values from 0 to Length - 1.
    /// </summary>
    public int position;

    public LeanTweenType easeType;
    public AudioSource audioSource;
    internal float transitionBetweenFramesDuration; //set by the storymason main script, so everything is consitstent in terms of stimulous movement, sound play timings and celebration sounds

    public AnimationCurve mycurve;

    /// <summary>
    /// Inactive speech bubbles are tinted to this half-grey at half alpha.
    /// </summary>
    Color disabledGrey = new Color(0.5f, 0.5f, 0.5f, 0.5f);

    /// <summary>
    /// The UIShiny sweep in BringToColor tweens effectFactor between these two values.
    /// </summary>
    float shineStartPosition = 0.349f;
    float shineEndPosition = 0.692f;

    public float TextFadeInOutDuration = 1.6f;


    public FilmFrameDetails[] filmFrameDetails;
    public bool moveFreely = false;
    public RectTransform scrollArea;

    public Image previousArrow;
    public Image nextArrow;


    // Start is called before the first frame update
    public void Start()
    {
        if (moveFreely)
        {

            // In free mode the strip moves on both axes so that the frame's anchored position ends
            // up half the scroll height below the origin. For example, with a height of 800 and a
            // frame at (300, -100), the target is (-300, -300).
            LeanTween.moveLocal(this.gameObject, Vector2.down * scrollArea.rect.height / 2 
                - (filmFrameDetails[0].transform as RectTransform).anchoredPosition
                , 1f).setEase(mycurve);
        }

        // The loop starts at 1, so frame 0 stays in colour at startup.
        for (int i = 1; i < filmFrameDetails.Length; i++)
        {



            for (int j = 0; j < filmFrameDetails[i].Images.Length; j++)
            {
                UIEffect sepiaEffect = filmFrameDetails[i].Images[j].GetComponent<UIEffect>();

                // These are the values AnimateToGrey tweens to, so frames greyed here match frames
                // greyed later.
                sepiaEffect.effectFactor = 1f;
                sepiaEffect.colorFactor = 0.1f;

            }

            for (int j = 0; j < filmFrameDetails[i].SpeachBubbles.Length; j++)
            {
                Debug.Log(i.ToString() + "  " + j.ToString());

                filmFrameDetails[i].SpeachBubbles[j].GetComponent<Image>().color = disabledGrey;

                for (int l = 0; l < filmFrameDetails[i].SpeachBubbles[j].transform.childCount; l++)
                {
                    if (filmFrameDetails[i].SpeachBubbles[j].transform.GetChild(l).GetComponent<TMP_Text>()) //the child of a speech bubble is either text or an empty parenting group 
                    {
                        ColoredTextMaker coloredTextMaker = filmFrameDetails[i].SpeachBubbles[j].transform.GetChild(l).GetComponent<ColoredTextMaker>();
                        // Text children without a ColoredTextMaker are left at full alpha.
                        if (coloredTextMaker == null)
                            continue;

                        coloredTextMaker.coloredTMP = coloredTextMaker.transform.GetComponent<TMP_Text>();

                        Color newColor = coloredTextMaker.coloredTMP.color;
                        // An alpha of 0.1 matches the fade target used by AnimateToGrey.
                        newColor.a = 0.1f;

                        coloredTextMaker.coloredTMP.color = newColor;

                    }

                }
            }


            // Only the frame in colour shows its solo play button.
            filmFrameDetails[i].SinglePlayButton.gameObject.SetActive(false);


        }

    }


    //Handles the transition between frames used when interacting solely or with playallbutton
    //when the movefreely is on
    public void MoveTheFrame(int value, bool showSoloPlayButton)
    {
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
      
        }

        // This must run before position changes, because it resets the text of the frame being
        // left.
        StopTheCoroutinesAndSetOriginalText();

        // An out-of-range step changes neither position nor any animation, but the arrow checks
        // below still run.
        if (position + value >= 0 && position + value < filmFrameDetails.Length) 
        {
            if(moveFreely)
            {
                LeanTween.moveLocal(this.gameObject, Vector2.down * scrollArea.rect.height / 2 
                    - (filmFrameDetails[value + position].transform as RectTransform).anchoredPosition
                    , transitionBetweenFramesDuration).setEase(mycurve);

            }
            else
            {
                // In horizontal mode only X moves, which puts the target frame's x at the strip's
                // origin.
                LeanTween.moveLocalX(this.gameObject, -(filmFrameDetails[value + position].transform as
                    RectTransform).anchoredPosition.x, transitionBetweenFramesDuration).setEase(mycurve);
            }


            // The old frame is greyed before position is updated, because both calls take explicit
            // indices worked out from the old position.
            AnimateToGrey(position);
            BringToColor(position + value, showSoloPlayButton);

            position += value;

            // Arrows disabled at an end are switched back on after stepping one frame away from
            // it. For example, with 5 frames, stepping from 4 to 3 gives 3 == Length - 2 and
            // re-enables next.
            if(previousArrow && position == 1)
            {
                previousArrow.raycastTarget = true;
                previousArrow.color = Color.white;
            }

            if( position == filmFrameDetails.Length-2)
            {
                nextArrow.raycastTarget = true;
                nextArrow.color = Color.white;
            }
           
        }

        if (previousArrow)
        {
            // At frame 0 the previous arrow is greyed, and at the last frame the next arrow is
            // greyed.
            if (position == 0)
            {
                previousArrow.raycastTarget = false;
                previousArrow.color = Color.grey;

            }
            else if(position == filmFrameDetails.Length -1)
            {
                nextArrow.raycastTarget = false;
                nextArrow.color = Color.grey;

            }
        }

    }

    void StopTheCoroutinesAndSetOriginalText()
    {
        // The text makers come from the current frame's play button, so that button must carry
        // BeginColoringTextOnclick.
        ColoredTextMaker[] coloredTextMakers = filmFrameDetails[position].SinglePlayButton.GetComponent<BeginColoringTextOnclick>().coloredTextMakers;

        for (int i = 0; i < coloredTextMakers.Length; i++)
        {
            coloredTextMakers[i].StopAllCoroutines();
            coloredTextMakers[i].colorTextCoroutine = null;
            // Clearing the coroutine handle and restoring originalText leaves the text ready for a
            // fresh colouring pass.
            coloredTextMakers[i].coloredTMP.text = coloredTextMakers[i].originalText;

        }
    }
    void AnimateToGrey(int index)
    {
        for (int i = 0; i < filmFrameDetails[index].Images.Length; i++)
        {
            // Get the UI Effect component from the image GameObject
            UIEffect sepiaEffect = filmFrameDetails[index].Images[i].GetComponent<UIEffect>();
            // The effect goes from 0 to 1 over 1 s and the colour factor from 0 to 0.1 over 1.4 s.
            // Both tweens start from 0, not from the current value.
            LeanTween.value(filmFrameDetails[index].Images[i].gameObject, 0f, 1f, 1f).setOnUpdate((float val) =>
            {
                sepiaEffect.effectFactor = val;

            }).setEaseInOutSine();

            LeanTween.value(filmFrameDetails[index].Images[i].gameObject, 0f, 0.1f, 1.4f).setOnUpdate((float val) =>
            {
                sepiaEffect.colorFactor = val;

            }).setEaseInOutSine();
        }

        for (int i = 0; i < filmFrameDetails[index].SpeachBubbles.Length; i++)
        {
            // On a RectTransform, LeanTween.color tints the attached graphic towards disabledGrey.
            LeanTween.color(filmFrameDetails[index].SpeachBubbles[i].GetComponent<RectTransform>(), disabledGrey, 1.4f);

            for (int j = 0; j < filmFrameDetails[index].SpeachBubbles[i].transform.childCount; j++)
            {
                if (filmFrameDetails[index].SpeachBubbles[i].transform.GetChild(j).GetComponent<TMP_Text>()) //the child of a speech bubble is either text or an empty parenting group 
                {
                    ColoredTextMaker coloredTextMaker = filmFrameDetails[index].SpeachBubbles[i].transform.GetChild(j).GetComponent<ColoredTextMaker>();
                    if (coloredTextMaker == null)
                        continue;

                    coloredTextMaker.coloredTMP.LeanAlphaText(0.1f,TextFadeInOutDuration);
                }
            }

        }

        // A greyed frame always hides its solo play button.
        if (filmFrameDetails[index].SinglePlayButton)
        {
            filmFrameDetails[index].SinglePlayButton.gameObject.SetActive(false);
        }
       

    }

    void BringToColor(int index, bool showSoloPlayButton)
    {
        for (int i = 0; i < filmFrameDetails[index].Images.Length; i++)
        {
            UIEffect sepiaEffect = filmFrameDetails[index].Images[i].GetComponent<UIEffect>();
            // These tweens reverse AnimateToGrey, going from 1 to 0 and from 0.1 to 0 over 1.4 s.
            LeanTween.value(filmFrameDetails[index].Images[i].gameObject, 1f, 0f, 1.4f).setOnUpdate((float val) =>
            {
                sepiaEffect.effectFactor = val;
            }).setEaseOutCubic();

            LeanTween.value(filmFrameDetails[index].Images[i].gameObject, 0.1f, 0f, 1.4f).setOnUpdate((float val) =>
            {
                sepiaEffect.colorFactor = val;
            }).setEaseOutCubic();

        }

        for (int i = 0; i < filmFrameDetails[index].SpeachBubbles.Length; i++)
        {
            LeanTween.color(filmFrameDetails[index].SpeachBubbles[i].GetComponent<RectTransform>(), Color.white, 1.4f);

            if (filmFrameDetails[index].SpeachBubbles[i])
            {
                for (int j = 0; j < filmFrameDetails[index].SpeachBubbles[i].transform.childCount; j++)
                {
                    if (filmFrameDetails[index].SpeachBubbles[i].transform.GetChild(j).GetComponent<TMP_Text>()) //the child of a speech bubble is either text or an empty parenting group 
                    {
                        ColoredTextMaker coloredTextMaker = filmFrameDetails[index].SpeachBubbles[i].transform.GetChild(j).GetComponent<ColoredTextMaker>();
                        if (coloredTextMaker == null)
                            continue;

                        coloredTextMaker.coloredTMP.LeanAlphaText(1f, TextFadeInOutDuration);
                    }
                }
            }

        }

        // The button only appears when the caller asks for it. Play-all passes false and keeps it
        // hidden.
        if (showSoloPlayButton && filmFrameDetails[index].SinglePlayButton)
        {
            filmFrameDetails[index].SinglePlayButton.gameObject.SetActive(true);

            // Child 1 is the same icon child that PlayImageSound swaps sprites on.
            UIShiny shiny = filmFrameDetails[index].SinglePlayButton.transform.GetChild(1).GetComponent<UIShiny>();

            if (shiny)
            {
                //light sweeps down after the transition between frames
                LeanTween.value(filmFrameDetails[index].SinglePlayButton.transform.GetChild(1).gameObject, shineStartPosition, shineEndPosition,
                    1f)
                    .setOnUpdate((float val) =>
                    {
                        // The first sweep starts after the 1.4 s colour tweens and moves from
                        // 0.349 to 0.692 over 1 s.
                        shiny.effectFactor = val;
                    }).setEaseInOutSine().setDelay(1.4f);


                //light sweeps up after a significant delay
                LeanTween.value(filmFrameDetails[index].SinglePlayButton.transform.GetChild(1).gameObject, 0f, shineStartPosition,
                    0.2f)
                    .setOnUpdate((float val) =>
                    {
                        // The second sweep starts at 2.4 s, just as the first ends, and moves from
                        // 0 back to 0.349 in 0.2 s, leaving the shine at its start position.
                        shiny.effectFactor = val;
                    }).setEaseOutSine().setDelay(2.4f);
            }


        }

        if (filmFrameDetails[index].SinglePlayButton && showSoloPlayButton)
        {
            filmFrameDetails[index].SinglePlayButton.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Returns true when it had to move. It returns false when position is already 0 and the
    /// parent's y is already 0, in which case nothing is animated.
    /// </summary>
    public bool BackToTheStart(float transitiontime = 1.45f)
    {
        StopTheCoroutinesAndSetOriginalText();

        if (position != 0 || (transform.parent).GetComponent<RectTransform>().anchoredPosition.y != 0)
        {
            if(position!= 0)
            {
                AnimateToGrey(position);
            }

            position = 0;
            (transform.parent).GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

            if (moveFreely)
            {

                LeanTween.moveLocal(this.gameObject, Vector2.down * scrollArea.rect.height / 2 - (filmFrameDetails[0].transform as RectTransform).anchoredPosition, transitiontime).setEase(mycurve);
                
            }
            else
            {
                LeanTween.moveLocalX(this.gameObject, -(filmFrameDetails[0].transform as RectTransform).anchoredPosition.x, transitiontime).setEase(mycurve);
            }

            BringToColor(0,false);
            // The last frame is greyed as well, because play-all ends on it without greying it.
            AnimateToGrey(filmFrameDetails.Length - 1);

            previousArrow.raycastTarget = false;
            previousArrow.color = Color.grey;

            nextArrow.raycastTarget = true;
            nextArrow.color = Color.white;

            return true;

        }

        return false;
    }

    public void StopPlayingSoloFrame()
    {
        // Called without animate, this toggles the button's playback, so it stops audio that is
        // already playing.
        filmFrameDetails[position].SinglePlayButton.SinglePlayButtonPressed();
        filmFrameDetails[position].SinglePlayButton.GetComponent<BeginColoringTextOnclick>().BeginColoring(false);

    }

}
