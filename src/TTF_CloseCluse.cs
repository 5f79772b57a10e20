/*
 * Reveals every suspect object and hides the clues object when the open button is pressed, after
 * passing null to the attached SAMaster.
 */
using UnityEngine;
using UnityEngine.UI;

public class TTF_CloseCluse : MonoBehaviour
{
    [SerializeField] private GameObject[] suspects;
    [SerializeField] private Button openButton;
    [SerializeField] private GameObject clues;

    private SAMaster saMaster;
    void Start()
    {
        saMaster = GetComponent<SAMaster>();
        openButton.onClick.AddListener(OpenObjects);
    }

    private void OpenObjects()
    {
        saMaster.RequestToPlaySASound(null);
        foreach (var suspect in suspects)
        {
            suspect.SetActive(true);
            // Clues are hidden inside the loop, so with no suspects assigned they stay visible.
            clues.SetActive(false);
        }

    }

}
