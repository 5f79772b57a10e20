/*
 * Blocks clicks on this object's Image for dissableTime seconds after Activate, by turning off its
 * raycast target until the component disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonNeedTimeToRecover : MonoBehaviour
{
    public float dissableTime = .4f;
    float endingTime;
    float passedTime;
    

    public void Activate()
    {
        GetComponent<Image>().raycastTarget = false;
        endingTime = Time.time + dissableTime;
        enabled = true;

    }


    private void Update()
    {
        // For example, Activate at 10.0 s keeps clicks off until the first frame after 10.4 s.
        if(Time.time > endingTime)
        {
            enabled = false;
        }
    }

    private void OnDisable()
    {
        GetComponent<Image>().raycastTarget = true;
    }




}
