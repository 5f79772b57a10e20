/*
 * When clicked, passes this item's tags, its category and a sprite to the WhatToWear manager
 * singleton. The sprite is IconSprite when one is set, and otherwise the Image found on this
 * object or its children. Clicks are ignored while no manager instance exists or the image has no
 * sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TTF_ClothingItem : MonoBehaviour, IPointerClickHandler
{
    // Category of this clothing item (e.g., "Top", "Bottom", etc.)
    public string category;

    private Image itemImage;

    // Optional: If you want to save different icons
    public Sprite IconSprite;  
    public List<Tag> itemTag = new();

    private void Awake()
    {
        // GetComponentInChildren checks this object itself before its children.
        itemImage = GetComponentInChildren<Image>();
        
    }

    public void OnPointerClick(PointerEventData eventData)
    {

        if (NORBEDOR_WhatToWear_Manager.Instance == null)
        {
            return;
        }

        if (itemImage == null || itemImage.sprite == null)
        {
            return;
        }


        List<string> itemTagstring = itemTag.ConvertAll(tag => tag.ToString().Replace('_', ' '));

        if (IconSprite == null)
        {
            NORBEDOR_WhatToWear_Manager.Instance.SelectClothing(itemTag, category, itemImage.sprite);
        }
        else
        {
            NORBEDOR_WhatToWear_Manager.Instance.SelectClothing(itemTag, category, IconSprite);
        }
    }
}
