/*
 * Relays pointer enter and exit on this UI element to a CrystalTextController, passing its own
 * Image to identify the hit box.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CrystalsHitBox : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    Image myImage;
    public CrystalTextController crystalTextController;

    public void Awake()
    {
        // Cached in Awake so both handlers pass the same Image.
        myImage = GetComponent<Image>();
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        crystalTextController.MouseInsideHitBox(myImage);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        crystalTextController.MouseOutsideHitBox(myImage);
    }
}
