using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;

// Αυτό το script διαχειρίζεται ένα βήμα παιχνιδιού όπου ο χρήστης πρέπει να εντοπίσει μια λέξη.
// Περιέχει πεδίο εισαγωγής, κουμπί ελέγχου, εμφάνιση απάντησης και ανάδραση.
public class BookStep_FindTheKeyword : MonoBehaviour
{
    [Header("Setup")]
    // Το πεδίο όπου ο χρήστης πληκτρολογεί τη λέξη
    [SerializeField] private TMP_InputField inputField;

    // Αναφορά στο PanelManager
    private BookStep_Manager panelController;
    //stepIndex is the next step, when spotted the keyword.
    [SerializeField] private int stepIndex;

    [Header("Correct Answer")]
    [SerializeField] private string correctKeyword;

    [Header("Texture Buttons Check Input")]
    [SerializeField] private Texture[] butonsTextures;
    [SerializeField] private RawImage imagesCheckButton;

    [Header("Texture Buttons Check Input Show All input Field")]
    [SerializeField] private Texture[] ShowAll;
    [SerializeField] private RawImage imagesShowAll;
    

  

    void Awake()
    {
        panelController = FindFirstObjectByType<BookStep_Manager>();
        if (panelController == null)
            Debug.LogError("den vrethike  BookStep_PanelController!");
    }

    // Αυτή η συνάρτηση καλείται από το κουμπί ελέγχου
    public void CheckInput()
    {
        if (inputField == null || panelController == null)
        {
            Debug.LogWarning("lipi InputField i PanelController!");
            return;
        }

        // The comparison trims the input and ignores case, e.g. " cat " matches "Cat".
        string userInput = inputField.text.Trim().ToUpper();
        string correctAnswerUpper = correctKeyword.ToUpper();

        if (userInput == correctAnswerUpper)
        {
            StartCoroutine(ShowCorrectAnswerFeedback());
            
        }
        else
        {
            
            StartCoroutine(ShowWrongAnswerFeedback());
        }
    }

    IEnumerator ShowCorrectAnswerFeedback()
    {
        SoundManager_static.PlayExerciseResult(true);

        //change texture to the correct answer texture
        imagesCheckButton.texture = butonsTextures[1];

        //make the text green
        inputField.textComponent.color = new Color(0f, 0.4f, 0.17f, 1f);
        // The green feedback stays for one second before the next step loads.
        yield return new WaitForSeconds(1f);
        
        //put it back to black
        inputField.textComponent.color = Color.black;

        //load the next step
        panelController.LoadBookStep(stepIndex);
    }

    IEnumerator ShowWrongAnswerFeedback()
    {
        //change texture to wrong answer texture
        imagesCheckButton.texture = butonsTextures[2];
        
        //change text to red
        inputField.textComponent.color = Color.red;

        SoundManager_static.PlayExerciseResult(false);

        // Several quick wrong tries start overlapping coroutines, each resetting the texture after
        // its own second.
        yield return new WaitForSeconds(1f);

        //revert everything back to base
        imagesCheckButton.texture= butonsTextures[0];
        inputField.textComponent.color = Color.black;
    }

    public void ShowAllinputField()
    {
        // ShowAll needs two textures: 0 for hidden and 1 for the answer shown.
        if (inputField == null || imagesShowAll == null || ShowAll.Length < 2)
            return;

        inputField.gameObject.SetActive(true);
        //picture for no show All
        if(imagesShowAll.texture!= ShowAll[1])
        {
            inputField.text = correctKeyword;
            imagesShowAll.texture = ShowAll[1];
            inputField.interactable = false;
        }
        else
        {
            inputField.text = "";
            imagesShowAll.texture = ShowAll[0];
            inputField.interactable = true;
        }
    }
}
