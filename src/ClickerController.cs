using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps at most one highlighted image among images. It marks the selection with selectedTexture
/// when both textures are set, and otherwise with selectedColor over cleared images.
/// </summary>
public class ClickerController : MonoBehaviour
{
    [SerializeField] RawImage[] images;
    public Color selectedColor = new Color(0.7f, 0.0f, 0.65f, 0.6f);
    public Texture defaultTexture;
    public Texture selectedTexture;

    int selectedId = -1;
    bool useTextures = false;

    public void Start()
    {
        if (defaultTexture != null && selectedTexture != null)
        {
            useTextures = true;
        }
    }

    /// <summary>
    /// Every image is reset first. Clicking a new ID highlights it, while clicking the selected ID
    /// again leaves all unhighlighted with selectedId -1. An ID outside images throws.
    /// </summary>
    public void ClickerSent(int ID)
    {
        if (useTextures)
        {
            foreach (RawImage image in images)
            {
                image.texture = defaultTexture;
            }
        }
        else
        {
            foreach (RawImage image in images)
            {
                image.color = Color.clear;
            }
        }

        if (selectedId != ID)
        {
            if (useTextures)
                images[ID].texture = selectedTexture;
            else
                images[ID].color = selectedColor;//highlight

            selectedId = ID;
        }
        else //it was already highlighted, so deselect it;
        {
            selectedId = -1;
        }
    }
}
