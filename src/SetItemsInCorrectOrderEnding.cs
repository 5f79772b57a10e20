using UnityEngine;

/// <summary>
/// Sits on the InterfaceHolder of a SetItemsInCorrectOrder game: once the items are in the correct
/// order it plays the victory sound and reveals what the page shows for a finished game, as the other
/// small games end.
/// </summary>
public class SetItemsInCorrectOrderEnding : MonoBehaviour, ISetItemsInCorrectOrder
{
    public GameObject[] RevealGameObjects;

    public void TheItemsAreInTheCorrectOrder()
    {
        SoundManager_static.PlayVictorySound();
        foreach (GameObject revealed in RevealGameObjects)
        {
            revealed.SetActive(true);
        }
    }
}
