/*
 * Holds the answer objects for one written item and shows or hides them when its WriteButton
 * children are pressed, when everything is revealed, or when the player's choices are restored.
 */
using UnityEngine;
using UnityEngine.UI;

public class WriteComponent : MonoBehaviour{
    public GameObject[] Answers;

    [Tooltip("This is used when we have underscore")]
    public bool EachAnswerHasAButton = true;



    /// <summary>
    /// With one button per answer, ID picks the answer to flip; otherwise every answer flips
    /// whatever the ID. activeInHierarchy is also false under an inactive parent, so such an answer
    /// gets switched on.
    /// </summary>
    public void ButtonPressed(int ID) {
        if (EachAnswerHasAButton) {
            if (Answers[ID].activeInHierarchy) {
                Answers[ID].SetActive(false);
            } else {
                Answers[ID].SetActive(true);
            }
        } else {
            for (int i = 0; i < Answers.Length; i++) {
                if (Answers[i].activeInHierarchy) {
                    Answers[i].SetActive(false);
                } else {
                    Answers[i].SetActive(true);
                }
            }
        }
    }

    public void Show() {
        for (int i = 0; i < Answers.Length; i++) {
            Answers[i].SetActive(true);
        }

        WriteButton[] buttons = gameObject.GetComponentsInChildren<WriteButton>();

        for (int i = 0; i < buttons.Length; i++) {
            buttons[i].SetButtonColorToOrange();
            // Revealed answers can no longer be toggled, since the buttons stop receiving clicks.
            buttons[i].GetComponent<RawImage>().raycastTarget = false;
            if (buttons[i].GetComponent<ShowAndHide>()) {
                buttons[i].GetComponent<ShowAndHide>().Show();
            }
        }
    }

    public void HideIfWasNotSelected() {
        // GetComponentsInChildren skips inactive buttons by default, and buttons are matched to
        // Answers by position, so the order of the active WriteButtons must follow the Answers
        // array. In shared mode one unselected button hides every answer. Each button is made
        // clickable again.
        WriteButton[] buttons = gameObject.GetComponentsInChildren<WriteButton>();

        for (int i = 0; i < buttons.Length; i++) {
            if (buttons[i].isSelected == false) {
                if (EachAnswerHasAButton) {
                    Answers[i].SetActive(false);
                } else {
                    for (int j = 0; j < Answers.Length; j++) {
                        Answers[j].SetActive(false);
                    }
                }
                buttons[i].SetButtonColorToBlue();

                if (buttons[i].GetComponent<ShowAndHide>()) {
                    buttons[i].GetComponent<ShowAndHide>().Hide();
                }
            }
            buttons[i].GetComponent<RawImage>().raycastTarget = true;
        }
    }
}
