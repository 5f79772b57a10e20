/*
 * Shows one panel at a time: the button at index i hides every object in gameObjectsToShow and
 * then activates the one at index i, if that index exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class TTF_ButtonClickHandler : MonoBehaviour
{
    public GameObject[] gameObjectsToShow;
    public Button[] buttons;

    void Start()
    {

        for (int i = 0; i < buttons.Length; i++)
        {
            // A copy of i, so that each lambda keeps its own index instead of the loop's final
            // value.
            int index = i;
            buttons[i].onClick.AddListener(() => OnButtonClicked(index));
        }
    }

    void OnButtonClicked(int index)
    {


        foreach (GameObject gameObject in gameObjectsToShow)
        {
            gameObject.SetActive(false);
        }

        if (index >= 0 && index < gameObjectsToShow.Length)
        {
            gameObjectsToShow[index].SetActive(true);
        }
    }
}
