/*
 * Serializable pairing of a Button with an integer id and a related GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public struct ButtonWithID
{
    public Button button;
    public int id;
    public GameObject ItemsButtonWithID;
}
