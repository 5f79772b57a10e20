using UnityEngine;
using UnityEngine.Windows.Speech;

using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Gathers keywords from every IVoiceActions component on this object into one recognizer and
/// passes each recognized phrase to all of them.
/// </summary>
public class VoiceRecognition : MonoBehaviour
{
    private KeywordRecognizer keywordRecognizer;
    public List<string> AllSceneVoiceWords = new List<string>();

    //get reference to the scripts that contain keywords
    //add their keywords to KeyWords
    //initialize KeywordRecognizer
    //on on phoneme callback go check the scripts with the stored methods

    private IVoiceActions[] voiceActionScripts;

    private void Awake()
    {
        //get all the scripts that have the method that returns the kw
        voiceActionScripts = GetComponents<IVoiceActions>();
    }


    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < voiceActionScripts.Length; i++)
        {
            AllSceneVoiceWords.AddRange(voiceActionScripts[i].ReturnTheVoiceWords());
        }

        // Low confidence lets more utterances match; every script then gets the phrase and decides
        // whether it is one of its own words.
        keywordRecognizer = new KeywordRecognizer(AllSceneVoiceWords.ToArray(), ConfidenceLevel.Low);

        keywordRecognizer.OnPhraseRecognized += KeywordRecogniserOnPhraseRecognized;

        
    }

    private void OnDestroy()
    {
        if (keywordRecognizer != null)
        {
            keywordRecognizer.OnPhraseRecognized -= KeywordRecogniserOnPhraseRecognized;
            if (keywordRecognizer.IsRunning)
            {
                keywordRecognizer.Stop();
            }
            keywordRecognizer.Dispose();
            keywordRecognizer = null;
        }
    }

    private void KeywordRecogniserOnPhraseRecognized(PhraseRecognizedEventArgs args)
    {
        for (int i = 0; i < voiceActionScripts.Length; i++)
        {
            // Every script sees every phrase, so two scripts that share a word will both act on
            // it.
            voiceActionScripts[i].ExecuteWordCommands(args.text);
        }
    }


    //coroutines for 5 sec listening
    //only keep it off if called for the second time while the coroutine is still running
    private IEnumerator fiveSecListeningCoroutine;
    /// <summary>
    /// Calling again while it is listening restarts the five seconds instead of running a second
    /// timer.
    /// </summary>
    public void ListenForFiveSeconds()
    {
        if (fiveSecListeningCoroutine != null)
        {
            StopCoroutine(fiveSecListeningCoroutine);
        }

        fiveSecListeningCoroutine = FiveSecListening_coroutine();

        StartCoroutine(fiveSecListeningCoroutine);
    }
    public void StopListening()
    {
        if (fiveSecListeningCoroutine != null)
        {
            StopCoroutine(fiveSecListeningCoroutine);
        }

        // keywordRecognizer exists only after Start, so this and the other listening calls throw
        // if they run before it.
        keywordRecognizer.Stop();
    }

    public void StartListening()
    {
        // Any pending five second stop is cancelled so it cannot later end this open-ended
        // listening.
        if (fiveSecListeningCoroutine != null)
        {
            StopCoroutine(fiveSecListeningCoroutine);
            keywordRecognizer.Stop();
        }

        keywordRecognizer.Start();
    }

    //always turn it on first, ensure that any other coroutine opened to turn it on is stopped
    private IEnumerator FiveSecListening_coroutine()
    {
        keywordRecognizer.Start();
        yield return new WaitForSeconds(5);

        keywordRecognizer.Stop();
        // Cleared so later calls know no timed listen is running.
        fiveSecListeningCoroutine = null;
        yield return null;
    }
}
