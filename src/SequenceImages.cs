/*
 * Plays a sprite-by-sprite animation on an Image, either on enable or when PlaySequence is called.
 * PlaySequence picks the single-pass or looped coroutine and keeps it in PlaySequenceCoroutine,
 * which OnDisable and RewindToStart_coroutine use to stop it. Each frame swaps the sprite, resizes
 * the Image to the sprite's native size and waits frameTime. At the end the object is destroyed or
 * deactivated, and the stored coroutine is cleared.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SequenceImages : MonoBehaviour {
    public Sprite[] Sprites;
    public Image myImage;
    public bool DestroyAtEnd = true;
    public float frameTime;
    private WaitForSeconds frameWait;

    public bool ActivateOnEnable, DeactivateAtEnd;

    public bool loop;
    public int numberOfLoops = 1;
    private int loopCounter;
    public bool pingPong;
    public float loopPause;
    public float delayTime;

    private IEnumerator PlaySequenceCoroutine;

    public void OnEnable() {
        if (ActivateOnEnable) {
            PlaySequence();
        }
    }

    public void OnDisable() {
        if (ActivateOnEnable) {
            if (PlaySequenceCoroutine != null)
                StopCoroutine(PlaySequenceCoroutine);
        }
    }

    public void Awake() {
        // frameWait is built once here, so changing frameTime after Awake does not change the
        // frame duration.
        frameWait = new WaitForSeconds(frameTime);
    }

    public void PlaySequence() {
        myImage.enabled = true;
        if (loop) {
            PlaySequenceCoroutine = PlaySequenceLooped_coroutine();
        } else {
            PlaySequenceCoroutine = PlaySequence_coroutine();
        }
        StartCoroutine(PlaySequenceCoroutine);
    }

    private IEnumerator PlaySequenceLooped_coroutine() {
        loopCounter = 0;
        yield return new WaitForSeconds(delayTime);
        WaitForSeconds loopTime = new WaitForSeconds(loopPause);

        // loopCounter counts completed passes, so the loop repeats until numberOfLoops passes have
        // played or it is stopped or disabled.
        do {
            for (int i = 0; i < Sprites.Length; i++) {
                myImage.sprite = Sprites[i];
                myImage.SetNativeSize();
                yield return frameWait;
            }

            yield return loopTime;

            if (pingPong) {
                // The backward pass starts at the last sprite, which the forward pass just showed,
                // so that frame stays up for two frame times; the next pass likewise repeats
                // sprite 0.
                for (int i = Sprites.Length - 1; i >= 0; i--) {
                    myImage.sprite = Sprites[i];
                    myImage.SetNativeSize();
                    yield return frameWait;
                }

                yield return loopTime;
            }
            loopCounter++;
        } while (loopCounter < numberOfLoops);

        // Unlike the single-pass path, this deactivates whenever DestroyAtEnd is false, without
        // checking DeactivateAtEnd.
        if (DestroyAtEnd) {
            Destroy(gameObject);
        } else {
            gameObject.SetActive(false);
        }
        PlaySequenceCoroutine = null;
    }

    private IEnumerator PlaySequence_coroutine() {
        yield return new WaitForSeconds(delayTime);

        for (int i = 0; i < Sprites.Length; i++) {
            myImage.sprite = Sprites[i];
            myImage.SetNativeSize();
            yield return frameWait;
        }

        if (pingPong) {
            for (int i = Sprites.Length - 1; i >= 0; i--) {
                myImage.sprite = Sprites[i];
                myImage.SetNativeSize();
                yield return frameWait;
            }

            // The single-pass ping-pong ends with one extra frame wait rather than loopPause,
            // which only the looped path uses.
            yield return frameWait;
        }

        if (DestroyAtEnd) {
            Destroy(gameObject);
        } else if (DeactivateAtEnd) {
            gameObject.SetActive(false);
        }
        PlaySequenceCoroutine = null;
    }

    /// <summary>
    /// The caller must run this with StartCoroutine. It stops current playback, then steps back
    /// from the shown sprite to the first, waiting _rewindSpeed seconds per step, without resizing
    /// the Image.
    /// </summary>
    internal IEnumerator RewindToStart_coroutine(float _rewindSpeed) {
        WaitForSeconds delay = new WaitForSeconds(_rewindSpeed);
        StopCoroutine(PlaySequenceCoroutine);
        print("all stoped");
        // IndexOf matches the sprite reference; if the shown sprite is not in Sprites it returns
        // -1 and no step runs.
        int currentIndex = System.Array.IndexOf(Sprites, myImage.sprite);

        for (int i = currentIndex; i >= 0; i--) {
            myImage.sprite = Sprites[i];
            yield return delay;
        }
    }
}
