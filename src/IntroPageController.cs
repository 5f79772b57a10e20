/*
 * Plays the intro and hands over to the UI scene. Start begins the intro coroutine and loads build
 * index 1 additively in the background. The intro waits for the logo animation, scales in the
 * book, whitens and clears the screen, lets UI_InitialLoad activate its held scene and unloads
 * scene 0. A press before the hand-over stops the intro, fades the audio and takes the same
 * coroutine with unloading; both paths set up the UI, register MainMenuLogic and may start the
 * menu music.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class IntroPageController : MonoBehaviour, IPointerDownHandler
{
    IEnumerator WaitForUILoadCoroutine;
    IEnumerator FadeAudioSource;
    IEnumerator IntroSequenceCoroutine;

    public TweenLogoAnimation logoAnimationScript;
    AsyncOperation UI_SceneLoading;

    public RectTransform WhitePanel;
    public GameObject ValrirexLogo;
    public GameObject book;
    public CanvasGroup animationCanvasGroup;
    public AudioSource audioSource;
    public RectTransform whiteBackground;

    public GameObject ClickableLogo;
    public void Start()
    {
        IntroSequenceCoroutine = IntroSequenceManager_coroutine();
        StartCoroutine(IntroSequenceCoroutine);

        UI_SceneLoading = SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);
    }

    public IEnumerator IntroSequenceManager_coroutine()
    {
        logoAnimationScript.StartAnimationCoroutine();



        while (logoAnimationScript.LogoAnimationCoroutine != null)
        {
            yield return null;
        }

        ClickableLogo.AddComponent<HandCursorUI>();

        book.transform.localScale = Vector3.one * 0.7f;
        LeanTween.scale(book, Vector3.one, 0.8f);

        yield return new WaitForSeconds(5);

        LeanTween.sequence().append(LeanTween.alpha(whiteBackground, 1, 1));

        yield return new WaitForSeconds(1f);


        // Assigning WaitForUILoadCoroutine here also makes OnPointerDown ignore later presses.
        WaitForUILoadCoroutine = WaitForUILoad_coroutine(false);
        StartCoroutine(WaitForUILoadCoroutine);

        GetComponent<Image>().color = Color.clear;


        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
            animationCanvasGroup.alpha = 0;
        }


        LeanTween.alpha(whiteBackground, 0, 0.8f);


        // This path allows activation itself, which is why the coroutine above was started with
        // false and neither activates nor unloads scene 0.
        FindFirstObjectByType<UI_InitialLoad>().newSceneLoading.allowSceneActivation = true;

        yield return new WaitForSeconds(0.8f);

        SceneManager.UnloadSceneAsync(0);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Once a hand-over has started, further presses are ignored.
        if (WaitForUILoadCoroutine != null)
        {
            return;
        }

        StopCoroutine(IntroSequenceCoroutine);
        // The fade runs as its own coroutine on this object, so it continues after the intro
        // coroutine is stopped.
        FadeAudioSource =  StartFade(audioSource, 1f, 0);
        StartCoroutine(FadeAudioSource);
        LeanTween.cancelAll(this);

        if(logoAnimationScript.LogoAnimationCoroutine != null)
        {
            StopCoroutine(logoAnimationScript.LogoAnimationCoroutine);

        }

        WaitForUILoadCoroutine = WaitForUILoad_coroutine(true);
        StartCoroutine(WaitForUILoadCoroutine);

    }

    /// <summary>
    /// Waits for the additive load of build index 1, then sets up the UI through GameMaster and
    /// makes MainMenuLogic the only entry of SceneDetails.moduleLogicArray.
    /// </summary>
    public IEnumerator WaitForUILoad_coroutine(bool unloadScene)
    {
        while (!UI_SceneLoading.isDone)
        {
            yield return null;
        }

        GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>().buttonsSetUpController.UISetUp();

        // MainMenuLogic lives in the home scene, which exists only once its held load is activated.
        if (unloadScene)
            FindFirstObjectByType<UI_InitialLoad>().newSceneLoading.allowSceneActivation = true;
        while (FindFirstObjectByType<MainMenuLogic>() == null)
            yield return null;

        SceneDetails.moduleLogicArray = new IInteractiveModuleLogic[1];
        SceneDetails.moduleLogicArray[0] = FindFirstObjectByType<MainMenuLogic>();


        if (unloadScene)
        {
           SceneManager.UnloadSceneAsync(0);
        }

        if (GameObject.FindGameObjectWithTag("GameMaster").GetComponent<SettingsManager>().MainMenuMusicIsOn == 1)
            SoundManager_static.PlayMusic(0);


    }

    /// <summary>
    /// Lerps from the current volume to targetVolume over duration seconds: with start 1, target 0
    /// and duration 1, volume is 0.75 after 0.25 s. Mathf.Lerp clamps its t, so the last frame
    /// lands exactly on targetVolume.
    /// </summary>
    public static IEnumerator StartFade(AudioSource audioSource, float duration, float targetVolume)
    {
        float currentTime = 0;
        float start = audioSource.volume;
        while (currentTime < duration)
        {
            currentTime += Time.deltaTime;
            audioSource.volume = Mathf.Lerp(start, targetVolume, currentTime / duration);
            yield return null;
        }
    }



}
