/*
 * Runs the setup screen and progress count of a voice naming game. A coroutine started in Awake
 * polls Microphone.devices every second and acts only when the state flips between no device and
 * some device. Before the game starts, it updates the texts, the submit button and the mic info;
 * afterwards it toggles NoMicInGameMsg. Awake disables the Collider2D on each child of
 * objectsContainer, and GameStarted enables them. Each ChangeInObjects call counts down
 * NumberOfObjects, and reaching zero opens the celebration canvas two seconds later.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class NameItManager : MonoBehaviour
{
    public TMP_Text OSVersionText;
    string descriptionPositive1 = "This game uses voice recognition technology, your connected microphone is ";

    string descriptionPositive2 = "<size=50> Say the items you see on the screen loud and clear into your microphone.";

    string descriptionNegative = "This game uses voice recognition technology, you will need a microphone connected to your PC to play.";

    public TMP_Text descriptionText;

    public TMP_Text MicrophoneConnected;

    public TMP_Text ObjectTextLabel;

    public TMP_Text ObjectsLeftText;

    public int NumberOfObjects;

    public GameObject submitButton;

    /// <summary>
    /// The iterator is kept so OnDestroy can stop the same instance that Awake started.
    /// </summary>
    public IEnumerator CheckForMicrophonesCoroutine;

    string[] listOfMicroPhones;


    string TheActiveMicrophone = string.Empty;

    public bool gameStarted;

    public GameObject NoMicInGameMsg;

    public GameObject CelebrationCanvas;



    public GameObject micInfo;
    [SerializeField] private GameObject micButtonController;
    public void EnableActivateMicButtonController()
    {
        micButtonController.SetActive(true);
    }



    /// <summary>
    /// -1 matches neither 0 nor 1, so the first poll always counts as a change and fills the UI.
    /// </summary>
    int isMicConnetedOldState = -1;
    int isMicConnetedNewState = -1;


    public Transform objectsContainer;
    public void Awake()
    {
        OSVersionText.text = SystemInfo.operatingSystem;

        CheckForMicrophonesCoroutine = CheckForMicrophones_coroutine();

        //the coroutine checks if there is a mic active
        StartCoroutine(CheckForMicrophonesCoroutine);


        for(int i = 0; i < objectsContainer.childCount; i++)
        {
            if (objectsContainer.GetChild(i).GetComponent<Collider2D>())
            {
                objectsContainer.GetChild(i).GetComponent<Collider2D>().enabled = false;
            }
        }
    }








    IEnumerator CheckForMicrophones_coroutine()
    {


        // One yield instruction is reused on every pass.
        var oneSecond = new WaitForSeconds(1);

        while (true)
        {

            yield return oneSecond;

            listOfMicroPhones = Microphone.devices;

            //if there are no mics
            if (listOfMicroPhones.Length == 0)
            {
                isMicConnetedNewState = 0;
            }

            else
            {
                isMicConnetedNewState = 1;
            }



            // Only a flip between no devices and some devices updates anything. Swapping one
            // microphone for another leaves the shown name as it was.
            if (isMicConnetedNewState != isMicConnetedOldState)
            {

          
                // Stores the first device that is currently recording. If none is recording, the
                // earlier value is kept.
                for (int i = 0; i < listOfMicroPhones.Length; i++)
                {

                    if (Microphone.IsRecording(listOfMicroPhones[i]))
                    {
                        TheActiveMicrophone = listOfMicroPhones[i];

                        break;
                    }

                }

                // Once the game has started, only the in-game warning is toggled and the setup
                // texts are left alone.
                if (gameStarted)
                {
                    //if there are no mics
                    if (listOfMicroPhones.Length == 0)
                    {
                        if (NoMicInGameMsg.activeInHierarchy == false)
                        {
                            NoMicInGameMsg.SetActive(true);
                        }
                    }
                    else if (NoMicInGameMsg.activeInHierarchy)
                    {
                        NoMicInGameMsg.SetActive(false);
                    }
                }
                else
                {



                    //if there are no mics
                    if (listOfMicroPhones.Length == 0)
                    {

                        MicrophoneConnected.color = Color.red;
                        MicrophoneConnected.text = "No microphone connected";

                        descriptionText.text = descriptionNegative;






                        submitButton.SetActive(false);
                        micInfo.SetActive(false);
                    }

                    else
                    {
                        // The text names the first device in the list, not TheActiveMicrophone.
                        descriptionText.text = descriptionPositive1 + "<color=#50A6F3>" + listOfMicroPhones[0].ToString() + "</color>."  + System.Environment.NewLine + descriptionPositive2;


                        submitButton.SetActive(true);
                        micInfo.SetActive(true);
                     

                        MicrophoneConnected.color = new Color(0.59f, 0.8f, 0f, 1f);
                        MicrophoneConnected.text = "Microphone connected";
                        // Pulses the label to 1.4 times its size and back, two ping-pong loops of
                        // 0.5 seconds each.
                        LeanTween.scale(MicrophoneConnected.gameObject, Vector3.one * 1.4f, 0.5f).setLoopPingPong(2);
                    }
                   
                }
                // Saved only after the UI update, so the next poll compares against what is now
                // shown.
                isMicConnetedOldState = isMicConnetedNewState;

            }

        }

    }


    public void ChangeInObjects()
    {

        // There is no lower bound. Only the call that lands exactly on zero schedules the
        // celebration.
        NumberOfObjects--;

        if (NumberOfObjects == 0)
        {
            // Invoke looks the method up by its name string, after 2 seconds of scaled time.
            Invoke("StartCelebration", 2f);
        }

    }



    void StartCelebration()
    {
        CelebrationCanvas.SetActive(true);
    }



    public void ObjectClicked(GameObject _target)
    {
    }

    public void ShowMyName(string name)
    {
        ObjectTextLabel.text = name;
    }

    public void ClearName()
    {
        ObjectTextLabel.text = string.Empty;
    }

    public void OnDestroy()
    {
        StopCoroutine(CheckForMicrophonesCoroutine);
    }





    /// <summary>
    /// Enabling the colliders here lets mouse events on the objects fire, which they could not do
    /// after Awake disabled them.
    /// </summary>
    public void GameStarted()
    {
        gameStarted = true;

        CursorControllerStatic.CursorToDefault();

        for (int i = 0; i < objectsContainer.childCount; i++)
        {
            if (objectsContainer.GetChild(i).GetComponent<Collider2D>())
            {
                objectsContainer.GetChild(i).GetComponent<Collider2D>().enabled = true;
            }
        }
    }

}
