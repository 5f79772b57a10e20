/*
 * Drives a branching, page-by-page story whose steps come from the inspector array or, when a JSON
 * TextAsset is assigned, from that file in Awake. Start caches the BookStep_LoadButton on each
 * option button, shows the start screen and loads node 0. Later pages load when a button's
 * OnPointerDown calls the public LoadBookStep with its stored node index. LoadBookStep maps that
 * node index to an array slot, fills the title, image, body and optional prefab, then sets button
 * labels and targets and animates the buttons into a column. buttonScr[i] always pairs with
 * RectTransformOptionButtons[i], and option i of the current step uses button i.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

// Αυτό είναι το νέο, ευέλικτο script.
public class BookStep_Manager : MonoBehaviour
{
    /// <summary>
    /// When set, each option label also shows the node index its button leads to, e.g. "Go left
    /// 21".
    /// </summary>
    public bool TESTING;

    /// <summary>
    /// JsonUtility cannot read a bare top-level array, so a root array is wrapped as {"Booksteps":
    /// [...]}; this field name must match that key.
    /// </summary>
    [System.Serializable]
    public class BookstepJsonWrapper
    {
        public BookStep[] Booksteps;
    }


    /// <summary>
    /// One page of the story. Buttons and LoadBookStep refer to NodeIndex, not the array position.
    /// Options and GotoSteps are parallel arrays: Options[i] labels the button that loads node
    /// GotoSteps[i].
    /// </summary>
    [System.Serializable]
    public class BookStep
    {
        public string StepTitle = "New Step";
        public int NodeIndex;
        [TextArea]public string Body;
        public Texture2D ImageTexture;
        public string[] Options;
        public int[] GotoSteps;
        public GameObject StepUIPrefab;
    }

    [Header("JSON Story")]
    [SerializeField] private TextAsset storyJsonFile;
    
    [Header("UI References")]
    public RectTransform TitleRect;
    public TMP_Text TitleTMP;
    public TMP_Text BodyTMP;
    public RectTransform FrameRect;
    public RawImage PanelImage;
    public RectTransform[] RectTransformOptionButtons;
    /// <summary>
    /// Filled in Start with one entry per option button at the same index; an entry is null if that
    /// button has no BookStep_LoadButton.
    /// </summary>
    private BookStep_LoadButton[] buttonScr;
    public Transform PrefabSpawnPointTransform;
    public BookStep[] BookSteps;

    [Header("UI Containers")]
    public Transform MainFrame;

    GameObject currentStepUI;
    [Header("Start Game")]
    [SerializeField]private Button startGameButton;
    [SerializeField] private GameObject panelInformation;
    [SerializeField] private GameObject mainFrameGameObj;

    public BookStep currentStep;

    public Scrollbar scrollbar;

    /// <summary>
    /// Offset of the first option button below its anchor, in the same units as sizeDelta.
    /// </summary>
    private const float frameToButtonGap = 14f;


    [Header("Audio Game")]

    private SAMaster saMaster;
    [SerializeField] private SAButton _saButton;

    void Awake()
    {
       
        if (storyJsonFile == null)
            return;

        if (storyJsonFile != null)
            LoadBookStepsFromJsonAsset();

    }

    private void LoadBookStepsFromJsonAsset()
    {
        if (storyJsonFile == null)
        {
            Debug.LogError("Story JSON file not assigned in inspector.");
            return;
        }

        string json = storyJsonFile.text;

        // Wrap root array in object for JsonUtility
        if (json.TrimStart().StartsWith("["))
        {
            json = "{\"Booksteps\":" + json + "}";
        }

        BookstepJsonWrapper wrapper = JsonUtility.FromJson<BookstepJsonWrapper>(json);

        BookSteps = wrapper.Booksteps;
    }

    

    void Start()
    {
        buttonScr = new BookStep_LoadButton[RectTransformOptionButtons.Length];

        for (int i = 0; i < RectTransformOptionButtons.Length; i++)
        {
            buttonScr[i] = RectTransformOptionButtons[i].GetComponent<BookStep_LoadButton>();
        }

        mainFrameGameObj.SetActive(false);
        startGameButton.gameObject.SetActive(true);
        panelInformation.SetActive(true);
        saMaster = GetComponent<SAMaster>();



        startGameButton.onClick.AddListener(() => { StartGame(); });

        // The lookup is by NodeIndex, so a step with NodeIndex 0 must exist. saMaster is fetched
        // above because LoadBookStep uses it. The start screen stays in front until StartGame
        // hides it.
        LoadBookStep(0); // Ξεκινάει από τον κόμβο (το index 0 σε αυτή την περίπτωση)
    }

    void StartGame()
    {
        saMaster.RequestToPlaySASound();
        mainFrameGameObj.SetActive(true);
        startGameButton.gameObject.SetActive(false);
        panelInformation.SetActive(false);

    }

    public void LoadBookStep(int nodeIndex)
    {
        print("please load " + nodeIndex);
       
        saMaster.RequestToPlaySASound();

        // BookSteps array is anchored 0,1,2 .... while the node index is 19, 20, 21, 22
        //Make it go to the appropriate array index based on node index, but dont affect its procedural logic

        LeanTween.value(scrollbar.value, 1f, 0.3f).setOnUpdate((float value)=> scrollbar.value = value);

        // Example: with NodeIndex values 19, 20, 21 in slots 0, 1, 2, node 20 maps to slot 1. An
        // unknown node stops here, after the sound and the scroll tween have already started.
        int arrayIndex = GetTheArrayIndexBasedOnNodeIndex(nodeIndex);
        if (arrayIndex < 0)
            return;

        currentStep=BookSteps[arrayIndex];

        // The audio button's ID is 1-based: array slot 0 gives ID 1.
        _saButton.ID = arrayIndex + 1;


        //title
        if (currentStep.StepTitle != string.Empty)
        {
            TitleTMP.text = currentStep.StepTitle;
            //title could be off
            if(!TitleRect.gameObject.activeInHierarchy) TitleRect.gameObject.SetActive(true);
        }
        else
        {
            TitleRect.gameObject.SetActive(false);
        }


        // Αν υπάρχει εικόνα, δείξ'την. Αλλιώς, κάν'την disable.
        if (currentStep.ImageTexture == null)
        {
            PanelImage.gameObject.SetActive(false);
        }
        else
        {
            PanelImage.texture = currentStep.ImageTexture;
            PanelImage.gameObject.SetActive(true);
        }

        // Ενημέρωσε το κείμενο
        BodyTMP.text = currentStep.Body;





        // Δημιούργησε το νέο UI πάνω σε αυτό το σταθερό πλαίσιο
        LoadStepUIPrefab();

        // Ρύθμισε τα κουμπιά-επιλογές
        ButtonsSetUp();

        // Ευθυγράμμισε τα πάντα
        StartCoroutine(AlignButtons_coroutine());
    }

    /// <summary>
    /// Linear search. With duplicate NodeIndex values the first slot wins, and -1 means not found.
    /// </summary>
    int GetTheArrayIndexBasedOnNodeIndex(int nodeIndex)
    {
        for (int i = 0; i < BookSteps.Length; i++)
        {
            if (BookSteps[i].NodeIndex == nodeIndex)
            {
                return i; // Επιστρέφει το array index, π.χ. 0, 1, 2, 3
            }
        }

        // Αν δεν βρέθηκε, επιστρέφει -1 και δίνει warning
        Debug.LogWarning("There is no node with index!" + nodeIndex);
        return -1;
    }


    void LoadStepUIPrefab()
    {
        // The previous step's prefab instance is removed before the next one is created, so only
        // one step UI exists at a time.
        if (currentStepUI != null) Destroy(currentStepUI);

        if (currentStep.StepUIPrefab != null && MainFrame != null)
            currentStepUI = Instantiate(currentStep.StepUIPrefab, PrefabSpawnPointTransform);
    }



    public float spacing = 22;
    /// <summary>
    /// Cached and reused by every alignment run, so no new wait object is allocated each time.
    /// </summary>
    WaitForSeconds pointSixteen = new WaitForSeconds(0.16f);
    void ButtonsSetUp()
    {

        for (int i = 0; i < RectTransformOptionButtons.Length; i++)
        {
            // the array of gotosteps and the array of options have to have the same lenght better throw a warning for it
            if (currentStep.GotoSteps.Length != currentStep.Options.Length)
                Debug.LogError("In BookStep_PanelController at" + gameObject.name + " at entry " + currentStep.NodeIndex + "you have uneven numper of steps and names");


            // Αν υπάρχει επιλογή γι' αυτό το button
            if (i < currentStep.Options.Length)
            {
                RectTransformOptionButtons[i].gameObject.SetActive(true);
                if (TESTING)
                {
                    RectTransformOptionButtons[i].GetComponentInChildren<TMP_Text>().text = currentStep.Options[i] + " " + currentStep.GotoSteps[i];
                }
                else
                {
                    RectTransformOptionButtons[i].GetComponentInChildren<TMP_Text>().text = currentStep.Options[i];
                }
                
                // The button's OnPointerDown later passes this node index to LoadBookStep.
                buttonScr[i].stepIndex = currentStep.GotoSteps[i];
            }
            // Αν όχι, κρύψ' το
            else
            {
                RectTransformOptionButtons[i].gameObject.SetActive(false);
            }
        }
    }

    IEnumerator AlignButtons_coroutine()
    {
      
        float buttonPos = -frameToButtonGap;
        float biggestButtonLength = 0;

        //align them vertically
        yield return pointSixteen; //wait for layout group to initialise info
        for (int i = 0; i < currentStep.GotoSteps.Length; i++)
        {
            if (i != 0)
            {
                // Each button sits below the previous one by that button's height plus spacing.
                // Example with heights 60 and 80 and spacing 22: y = -14, then -96, then -198.
                buttonPos += -RectTransformOptionButtons[i - 1].sizeDelta.y - spacing;
            }

            LeanTween.moveY(RectTransformOptionButtons[i], buttonPos, 0.3f);
            if (biggestButtonLength < RectTransformOptionButtons[i].sizeDelta.x)
                biggestButtonLength = RectTransformOptionButtons[i].sizeDelta.x;
        }
        //make them all the same dimentions in the horrizontal dimention

        for (int i = 0; i < currentStep.GotoSteps.Length; i++)
        {
            // A fresh local in each iteration, so each tween's callback resizes its own button.
            // Widths grow or shrink to the widest button while heights are kept.
            RectTransform buttonRect = RectTransformOptionButtons[i];
            LeanTween.value(buttonRect.sizeDelta.x, biggestButtonLength, 0.2f).setOnUpdate((float value) => 
            buttonRect.sizeDelta = new Vector2(value, buttonRect.sizeDelta.y));
        }

    }
}
