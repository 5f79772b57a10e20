using UnityEngine;
using UnityEngine.UI;

public class FilmFrameDetails : MonoBehaviour
{
    /// <summary>
    /// Entries are ordered by when each image is spoken.
    /// </summary>
    public Image[] Images;//images need to be in order in terms of which image is being said
    public Image[] SpeachBubbles; //need to be in order in terms of which balloon shows first
    public PlayImageSound SinglePlayButton;
}
