using UnityEngine;
public class WhoStoppedMyaudio : MonoBehaviour
{
    private AudioSource audioSource;
    private bool hasStartedPlaying = false;
    public void Start()
    {
        // Cached once; Update reads it every frame, so the object needs an AudioSource.
        audioSource = GetComponent<AudioSource>();
    }
    void Update()
    {
        // hasStartedPlaying flips to true on the first frame audio is playing and is never reset.
        if(audioSource.isPlaying && !hasStartedPlaying)
        {
            hasStartedPlaying = true;
        }
    }
}
