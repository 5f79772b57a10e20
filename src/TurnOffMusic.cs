using UnityEngine;

/// <summary>
/// Music stops once, when this object first starts.
/// </summary>
public class TurnOffMusic : MonoBehaviour
{
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        SoundManager_static.StopMusic();
    }

}
