/*
 * Keeps one child highlighted as the chosen playback speed; pressing another child recolours both
 * and sends the matching speedValues entry to the video manager.
 */
using UnityEngine;
using UnityEngine.UI;
public class ManagerForSpeedButtons : MonoBehaviour
{

    public ShowVideoManager videoManager2;
    public float[] speedValues;

    /// <summary>
    /// Child 2 counts as selected at start, so pressing it first does nothing.
    /// </summary>
    int selectedIndex = 2;
    public Color brownColor;
    public Color cyanColor;

    public void ButtonPressed(int buttonIndex)
    {
        if (buttonIndex != selectedIndex)
        {
            transform.GetChild(selectedIndex).GetComponent<Image>().color = brownColor;
            transform.GetChild(buttonIndex).GetComponent<Image>().color = cyanColor;

            videoManager2.ChangeInSpeed(speedValues[buttonIndex]);
            selectedIndex = buttonIndex;
        }
    }
}
