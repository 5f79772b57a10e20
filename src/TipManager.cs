/*
 * Keeps a static reference to the first TipManager that wakes, and shows or hides a text object
 * with a given message. A later duplicate destroys its own text object, not itself, and leaves the
 * static reference unchanged.
 */
using TMPro;
using UnityEngine;

public class TipManager : MonoBehaviour
{
    public static TipManager tipManagerInstance;
    public GameObject textcomponent;

    private void Awake()
    {
        if (tipManagerInstance != null && tipManagerInstance != this)
        {
            Destroy(textcomponent);
        }
        else
        {
            tipManagerInstance = this;
        }
    }
    void Start()
    {
        // The tip starts hidden until SetAndShowTip is called.
        textcomponent.SetActive(false);
    }

    void Update()
    {

    }

    public void SetAndShowTip(string messege)
    {
        textcomponent.SetActive(true);
        // textcomponent must carry a TextMeshProUGUI; it is activated before its text is set.
        this.textcomponent.GetComponent<TextMeshProUGUI>().text = messege;
    }



    public void HideToolTip()
    {
        textcomponent.SetActive(false);
        // The text is cleared as well as hidden, so old text cannot reappear if the object is
        // switched on elsewhere.
        this.textcomponent.GetComponent<TextMeshProUGUI>().text = string.Empty;
    }
}
