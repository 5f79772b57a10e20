using UnityEngine;

using UnityEngine.UI;
using Coffee.UIEffects;

using static UnityEngine.GraphicsBuffer;
using UnityEngine.Playables;
using TMPro;
using System;

/// <summary>
/// Mystery game: players open every blue and red clue pin, then the suspects appear and one guilty
/// button is correct.
/// </summary>
public class TTF_ManagerWhoKidnappedMrsMagpie : MonoBehaviour
{
    [Header("Buttons")]

    [SerializeField]
    private Button[] pinBlue; // Array of all UI Buttons

    [SerializeField]
    private Button[] pinRed; // Array of all UI Buttons

    [SerializeField]
    private Button[] CloseButtons; // Buttons to close objects

    [Header("Objects to Activate")]
    [SerializeField]
    private GameObject[] blueObjects; // GameObjects to enable/disable

    [SerializeField]
    private GameObject[] redObjects; // GameObjects to enable/disable

    public Transform buttonGroup1;
    public Transform buttonGroup2;

    /// <summary>
    /// Index into guilty that counts as the right answer; default is the third suspect.
    /// </summary>
    [SerializeField]
    private int correctGuiltyIndex = 2;

    public GameObject suspectsContainer;
    [Header("SAMaster Settings")]
    private SAMaster saMaster;
    

    [SerializeField]
    private GameObject Panel_ParticleSystem;


    [Header("GuiltyS")]
    [SerializeField]
    private Button[] guilty;



    [SerializeField]
    private Scrollbar myScrollbar;


    [Header("start Games")]
    [SerializeField]
    private GameObject intropanel;

    [Header("start Games")]
    [SerializeField]
    private GameObject cartPanel;

    [SerializeField]
    private Button startGameButton;


    private GameObject lastOpened;

    // Private array to store click state for each button
    private bool[] buttonClicked;

    // Total number of buttons in this group
    private int totalButtons;

    // To keep track of how many buttons have been clicked so far
    private int clickedCount;

    public RawImage MapImage;

    public TMP_Text ClueTextTMP;

    public GameObject WhoDidItText;

    public void Awake()
    {
        // Dims the map instantly to 30% alpha until the game starts.
        MapImage.CrossFadeAlpha(0.3f, 0, true);
    }

    /// <summary>
    /// Moves the scrollbar to 1 only when every guilty button is shown.
    /// </summary>
    private void UpdateScrollbarIfGuiltyActive()
    {
        // Check if ALL guilty buttons are active
        bool allActive = true;
        foreach (Button btn in guilty)
        {
            if (!btn.gameObject.activeSelf)
            {
                allActive = false;
                break; // Stop checking further if one is inactive
            }
        }

        // Only set scrollbar to 1f if ALL guilty buttons are active
        if (allActive)
        {
            myScrollbar.value = 1f;
        }
    }


    /// <summary>
    /// Fades the map in, slides both pin groups to local Y 0 and swaps the intro for the cart
    /// panel.
    /// </summary>
    private void StartGame()
    {

        MapImage.CrossFadeAlpha(1f, 1.6f, true); // Fade in

        LeanTween.moveLocalY(buttonGroup1.gameObject, 0, 1.2f).setEaseInExpo();

        LeanTween.moveLocalY(buttonGroup2.gameObject, 0, 1.4f).setEaseInExpo();

        saMaster.RequestToPlaySASound();


        intropanel.SetActive(false);
        cartPanel.SetActive(true);

        
        startGameButton.gameObject.SetActive(false);
    }

    private void Start()
    {
        // saMaster must sit on this same GameObject; StartGame uses it unchecked.
        saMaster = GetComponent<SAMaster>();

        startGameButton.onClick.AddListener(() => StartGame());

        // Calculate the total number of buttons
        totalButtons = pinBlue.Length + pinRed.Length;

        // Create the clicked state array
        buttonClicked = new bool[totalButtons];

        // Assign listeners to the Close buttons
        for (int i = 0; i < CloseButtons.Length; i++)
        {
            int index = i;
            // Close button i maps to blue object i, or red object i minus blueObjects.Length.
            CloseButtons[index].onClick.AddListener(() => CloseSpecificObject(index));
        }


        // **Blue Buttons**
        for (int i = 0; i < pinBlue.Length; i++)
        {
            int blueIndex = i; // Store index for closure
            pinBlue[blueIndex].onClick.AddListener(() =>
            {
                TrackButtonClick(blueIndex);
                OpenOrClose(blueObjects[blueIndex]);
            });
        }

        // **Red Buttons**
        for (int i = 0; i < pinRed.Length; i++)
        {
            int redIndex = i; // Store index for closure
            // Keeps red pin flags from overwriting blue ones in buttonClicked.
            int combinedIndex = i + pinBlue.Length; // Offset index in button array
            pinRed[redIndex].onClick.AddListener(() =>
            {
                TrackButtonClick(combinedIndex);
                OpenOrClose(redObjects[redIndex]);
            });
        }


        for (int i = 0; i < guilty.Length; i++)
        {
            int index = i; // Capture index for closure
            guilty[i].onClick.AddListener(() => CheckGuilty(index));
        }


    }

    /// <summary>
    /// Keeps at most one clue panel open by closing the previous one.
    /// </summary>
    private void OpenOnlyOne(GameObject toOpen)
    {
        // Close the last opened object if it's different
        if (lastOpened != null && lastOpened != toOpen)
        {
            lastOpened.SetActive(false);
        }

        // Open the new one
        if (toOpen != null)
        {
            toOpen.SetActive(true);
            lastOpened = toOpen; // Update the last opened reference
        }
    }

    /// <summary>
    /// Clicking an open clue closes it; clicking another closes the open one first.
    /// </summary>
    private void OpenOrClose(GameObject toToggle)
    {
        if (toToggle.activeSelf)
        {
            // If it's already open, close it and reset lastOpened
            toToggle.SetActive(false);
            if (lastOpened == toToggle)
            {
                lastOpened = null;
            }
        }
        else
        {
            // Close the last opened object, if any
            if (lastOpened != null && lastOpened != toToggle)
            {
                lastOpened.SetActive(false);
            }

            // Open the new one and update lastOpened
            toToggle.SetActive(true);
            lastOpened = toToggle;

        }
    }

    // Track button clicks
    private void TrackButtonClick(int index)
    {
        // Repeat clicks on a pin do not raise the count.
        if (buttonClicked[index] == false)
        {
            // Mark this button as clicked
            buttonClicked[index] = true;
            clickedCount++;

            ClueTextTMP.text = $@"Read all the clues. Clues read {clickedCount} / {totalButtons}";
            // Reveals suspects only once, when the last unread pin is first opened.
            if (clickedCount == totalButtons)
            {
                // All buttons have been clicked
                suspectsContainer.SetActive(true);
                WhoDidItText.SetActive(true);

                for (int i = 0; i < guilty.Length; i++)
                {
                    guilty[i].gameObject.SetActive(true);
                }
                // Resets the scrollbar to its start position when the suspects appear.
                myScrollbar.value = 0f; // Ensure scrollbar is visible

            }
        }
    }

    /// <summary>
    /// A wrong pick only plays the failure sound; guesses can be repeated.
    /// </summary>
    private void CheckGuilty(int index)
    {
        if(index == correctGuiltyIndex)
        {
            Debug.Log("Correct!");
            Panel_ParticleSystem.SetActive(true);
            SoundManager_static.PlayExerciseResult(true);

        }
        else
        {
            Debug.Log("Wrong!");
            SoundManager_static.PlayExerciseResult(false);
        }
    }

    private void CloseSpecificObject(int index)
    {
        // Index values past both arrays are ignored.
        if (index < blueObjects.Length)
        {
            // If the closed object is currently in `lastOpened`, reset it
            if (lastOpened == blueObjects[index])
            {
                lastOpened = null;
            }
            blueObjects[index].SetActive(false);

        }
        else
        {
            int adjustedIndex = index - blueObjects.Length;
            if (adjustedIndex < redObjects.Length)
            {
                // If the closed object is currently in `lastOpened`, reset it
                if (lastOpened == redObjects[adjustedIndex])
                {
                    lastOpened = null;
                }
                redObjects[adjustedIndex].SetActive(false);
            }
        }
    }
}
