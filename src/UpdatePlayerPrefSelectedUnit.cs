/*
 * Stores unit data at Awake from a serialized ID.
 */
using UnityEngine;

public class UpdatePlayerPrefSelectedUnit : MonoBehaviour
{
    [SerializeField] private int ID;
    public void Awake()
    {
        // Integer division maps ID 0–5 to 1 and 6–11 to 2; the logged ID / 6 is one lower.
        PlayerPrefs.SetInt("SelectedUnit", (ID + 6) / 6);

        Debug.Log(ID / 6);

        SceneDetails.UnitIndex = ID;
    }
}
