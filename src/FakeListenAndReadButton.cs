using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FakeListenAndReadButton : MonoBehaviour, IPointerDownHandler
{
    private bool pressed;
    public SAMaster master;
    private RawImage button;
    public AudioProgressBar fakeSlider;

    /// <summary>
    /// Looks for Sentence Arrangment component in the scene.
    /// </summary>
    public void Awake()
    {
        button = GetComponent<RawImage>();
        // The inspector value of master is replaced by whatever SAMaster is found in the scene.
        master = FindFirstObjectByType<SAMaster>();
    }

    /// <summary>
    /// Starts audio playing and bar animation
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        // Each press alternates between play and stop; the state lives only here.
        pressed = !pressed;

        if (pressed)
        { 
            master.PlayMedia();
            fakeSlider.StartAudioBar();
        }
        else
        {
            // The bar is only started on play, never stopped here.
            master.StopMedia();
        }
    }
}
