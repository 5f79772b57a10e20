/*
 * Switches targetImage between two textures depending on whether the TMP text still equals the
 * text it had in Awake. The handler is attached to OnPreRenderText only after a 0.2 s wait in
 * Start, so renders before then change nothing. After that, every render starts a coroutine that
 * sets the texture one frame later: index 0 for the original text and 1 for any other text.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class KARAOKE_ChangeImageWhenTextChanges : MonoBehaviour
{
    TMP_Text triggeredTMP;

    [SerializeField] RawImage targetImage;
    [SerializeField] Texture[] changingTextures;
   
    string originalText;

    public bool isCoroutineRunning;

    public int counter;

    public void Awake()
    {
        triggeredTMP = GetComponent<TMP_Text>();
        originalText = triggeredTMP.text;

    }

    public IEnumerator Start()
    {
        yield return new WaitForSeconds(0.2f);
        isCoroutineRunning = false;

        // changingTextures needs at least two entries, because index 1 is used whenever the text
        // differs.
        triggeredTMP.OnPreRenderText += TriggeredTMP_OnPreRenderText;
       
    }

   

    private void TriggeredTMP_OnPreRenderText(TMP_TextInfo obj)
    {
        if (triggeredTMP.text == originalText)  
        {
            StartCoroutine(TextChanged_coroutine(0));


        }

        else
        {
            StartCoroutine(TextChanged_coroutine(1));
        }
   
     

    }

    public IEnumerator TextChanged_coroutine(int index)   // The index selects which image is shown: 0 for the original text, 1 otherwise.
    {
        // The texture change happens on the next frame, not inside the text render callback.
        yield return null;
        targetImage.texture = changingTextures[index];

    }
   
}
