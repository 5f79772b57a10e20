/*
 * Half a second after start, enables the exercise socket and, unless showMore is set, turns off
 * the ShowMore button.
 */
using System.Collections;
using UnityEngine;

public class EnableCheckButtonAndShowAll : MonoBehaviour
{
    [SerializeField] private bool showMore;

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        ButtonActions.EnableExerciseSocket();

        if (!showMore)
        {
            ButtonActions.TurnOff(UIButton.ShowMore);
        }
    }
}
