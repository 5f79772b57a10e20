/*
 * A button for the ordered-press exercise that forwards each pointer down to its manager. The
 * manager sets its raycast state and texture through these methods.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PressInTheCorrectOrderButton : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Compared with the manager's counter, which starts at 0 and only rises, so -1 never matches.
    /// </summary>
    public int ID;
    public bool UseManagerTextures = true;
    internal PressButtonsInTheCorrectOrder manager;

    RawImage myImage;

    public Texture MyWrongTexture;
    public Texture MyDefaultTexture;
    public Texture MyCorrectTexture;

    void Start()
    {
        myImage = GetComponent<RawImage>();
    }

    public void DisableButton()
    {
        myImage.raycastTarget = false;
    }
    public void ChangeButtonTexture(Texture _texture)
    {
        myImage.texture = _texture;
    }

    /// <summary>
    /// -1 selects the wrong texture, 0 the default and 1 the correct one; any other index changes
    /// nothing.
    /// </summary>
    public void ChangeButtonTexture(int textureIndex)
    {
        switch (textureIndex)
        {
            case -1:
                myImage.texture = MyWrongTexture;
                break;
            case 0:
                myImage.texture = MyDefaultTexture;
                break;
            case 1:
                myImage.texture = MyCorrectTexture;
                break;
        }
    }

    public void EnableButton()
    {
        myImage.raycastTarget = true;
    }
    
    public void OnPointerDown(PointerEventData eventData)
    {
        manager.OrderButtonPressed(this);
    }
}
