/*
 * Writes the operating system and application version into the TMP_Text on this object at Awake.
 */
using UnityEngine;
using TMPro;

public class VersionDisplay : MonoBehaviour
{
    private void Awake()
    {
        GetComponent<TMP_Text>().text = "OS: " + SystemInfo.operatingSystem + "| Version " + Application.version;
    }
}
