using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sample answer button on a UI Button: a press asks the module's SAMaster to play, or stop,
/// answer ID. Games change ID as they move from round to round.
/// </summary>
public class SAButton : MonoBehaviour
{
    public int ID;

    public void Awake()
    {
        GetComponent<Button>().onClick.AddListener(ButtonPressed);
    }

    /// <summary>
    /// The SAMaster sits on the module object, this button's own object or one above it.
    /// </summary>
    public void ButtonPressed()
    {
        GetComponentInParent<SAMaster>().RequestToPlaySASound(this);
    }
}
