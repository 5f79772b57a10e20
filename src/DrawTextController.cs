using UnityEngine;
using TMPro;

/// <summary>
/// Controls drawing of text via buttons instead of keyboard (mobile use)
/// </summary>
public class DrawTextController : MonoBehaviour
{
    public int fontSize = 30;
    public TMP_Text myText;
    public TMP_InputField myInput;
    public TMP_InputField myPanelInput;
    public TMP_FontAsset[] Fonts = new TMP_FontAsset[3];

    private bool reactivateInputField;

    public void Awake()
    {
        // get PlayerPrefs
        if (PlayerPrefs.HasKey("fontSize"))
        {
            // A stored size overrides the inspector value and is echoed into the panel field so
            // later steps start from it.
            fontSize = PlayerPrefs.GetInt("fontSize");
            myPanelInput.text = fontSize.ToString();
        }
    }


    /// <summary>
    /// Steps the size by value relative to the number shown in the panel, so the panel text must
    /// always parse as an integer or int.Parse throws.
    /// </summary>
    public void ChangeFontSize(int value)
    {
        // The flag is set afresh on each call, so only a field active now is reactivated.
        reactivateInputField = myInput.gameObject.activeInHierarchy;

        fontSize = int.Parse(myPanelInput.text) + value;

        myPanelInput.text = fontSize.ToString();

        if (myInput)
        {
            myText.fontSize = (float)fontSize;
            myInput.pointSize = (float)fontSize;
        }

        // store to PlayerPrefs
        PlayerPrefs.SetInt("fontSize", fontSize);

        if (reactivateInputField)
        {
            // Reactivation comes last so the field returns with the new size already applied.
            myInput.GetComponent<TextInputControls>().ReactivateInputField();
        }
    }

    public void ColorTheFrame(Color color)
    {
        myText.GetComponentInParent<UnityEngine.UI.Image>().color = color;
    }

    // in case the game object is deactivated remember it and reactive it by the end of this function
    public void PassColor(Color color)
    {
        reactivateInputField = myInput.gameObject.activeInHierarchy;

        myText.color = color;
        myInput.textComponent.color = color;

        if (reactivateInputField)
        {
            myInput.GetComponent<TextInputControls>().ReactivateInputField();
        }
    }

    /// <summary>
    /// Id indexes Fonts, so it must lie within the array's three slots.
    /// </summary>
    public void passFont(int Id)
    {
        reactivateInputField = myInput.gameObject.activeInHierarchy;

        myText.font = Fonts[Id];
        myInput.fontAsset = Fonts[Id];

        if (reactivateInputField)
        {
            myInput.gameObject.SetActive(true);
            myInput.GetComponent<TextInputControls>().ReactivateInputField();
        }

        // Only font 0 resets the style; other fonts keep whatever underline or strikethrough was
        // set before.
        if (Id == 0)
        {
            myText.fontStyle = FontStyles.Normal;
            myInput.textComponent.fontStyle = FontStyles.Normal;
        }
    }

    /// <summary>
    /// Each effect replaces the whole style instead of adding to it, so underline and strikethrough
    /// never combine.
    /// </summary>
    public void PassEffect(int effectID)
    {
        if (effectID == 0)
        {
            myText.fontStyle = FontStyles.Underline;
            myInput.textComponent.fontStyle = FontStyles.Underline;
        }

        if (effectID == 1)
        {
            myText.fontStyle = FontStyles.Strikethrough;
            myInput.textComponent.fontStyle = FontStyles.Strikethrough;
        }
    }
}
