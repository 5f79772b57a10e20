/*
 * Intro camera move for the main scene: the camera starts at the first CameraDetails entry, then
 * tweens its position, rotation and field of view toward the later entries. Meanwhile the
 * post-processing vignette eases from 1.0 to 0.44, and an audio clip plays one second in.
 */
using UnityEngine;

public class MainSceneCameraIntro : MonoBehaviour
{
    public CameraDetails[] cameraPositions;

    private Camera myCamera;

    public UnityEngine.Rendering.Volume volume;
    UnityEngine.Rendering.Universal.Vignette vignette;

    public void Awake()
    {
        // Awake snaps the camera to entry 0 before the first frame is rendered.
        myCamera = GetComponent<Camera>();

        transform.position = cameraPositions[0].position;
        transform.eulerAngles = cameraPositions[0].rotation;
        myCamera.fieldOfView = cameraPositions[0].FOV;
    }
    void Start()
    {
        volume.profile.TryGet<UnityEngine.Rendering.Universal.Vignette>(out vignette);

        // Tweens for every later entry start at once with no delay, each lasting that entry's
        // TransitionTime; the FOV tween runs from the previous entry's FOV to this one's.
        for (int i= 1; i < cameraPositions.Length; i++)
        {
            LeanTween.move(this.gameObject, cameraPositions[i].position, cameraPositions[i].TransitionTime).setEaseOutCirc();
            LeanTween.rotate(this.gameObject, cameraPositions[i].rotation, cameraPositions[i].TransitionTime).setEaseOutCirc();
            LeanTween.value(gameObject, this.ChangeFOV, cameraPositions[i - 1].FOV, cameraPositions[i].FOV, cameraPositions[i].TransitionTime).setEaseOutCirc();
           
        }
        // Uses entry 1's duration, so at least two entries are required.
        LeanTween.value(gameObject, this.VignetteIntencity, 1.0f, 0.44f, cameraPositions[1].TransitionTime).setEaseOutCirc();
        // Invoke finds PlayWelcomeMessage by name, so renaming that method stops the call.
        this.Invoke("PlayWelcomeMessage", 1f);
    }
    void PlayWelcomeMessage()
    {
        this.GetComponent<AudioSource>().Play();
    }
    public void ChangeFOV(float _value)
    {
        myCamera.fieldOfView = _value;
    }
    public void VignetteIntencity(float _value)
    {
        vignette.intensity.value = _value;
    }
    public void VignetteSmoothness(float _value)
    {
        vignette.smoothness.value = _value;
    }
}

/// <summary>
/// Contains the Transtion time of the camera to go to the position 
/// Contains the camera position
/// Contains the camera Rotation
/// Contains the Camera's Field of view
/// </summary>
[System.Serializable]
public class CameraDetails
{
    public Vector3 position;
    public Vector3 rotation;
    /// <summary>
    /// Whole degrees; ChangeFOV receives the interpolated float values between entries.
    /// </summary>
    public int FOV;
    public float TransitionTime;
}
