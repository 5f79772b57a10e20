using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "What to wear": the player dresses the character for what they like and dislike. A clicked
/// clothing item (TTF_ClothingItem) takes the outfit slot of its category, replacing what was
/// there. Row i of the table shows likes[i] in myTexts[i] and dislikes[i] in dislikeTexts[i]; a
/// like turns green while the outfit has its tag, a dislike turns red while the outfit has its
/// tag. The game is won when every slot is filled, every like is worn and no dislike is.
/// </summary>
public class NORBEDOR_WhatToWear_Manager : MonoBehaviour
{
    public static NORBEDOR_WhatToWear_Manager Instance;

    [Serializable]
    public class OutfitSlot
    {
        public string category;
        public Image icon;
    }

    public List<OutfitSlot> outfitSlots = new List<OutfitSlot>();
    public List<Tag> likes = new List<Tag>();
    public List<Tag> dislikes = new List<Tag>();
    public List<TMP_Text> myTexts = new List<TMP_Text>();
    public List<TMP_Text> dislikeTexts = new List<TMP_Text>();

    [SerializeField]
    private CelebrationManager celebrationManager;

    private Color metColor = new Color(0f, 0.4f, 0.17f, 1f);
    private Color brokenColor = Color.red;
    private Color normalColor = Color.black;

    /// <summary>
    /// The tags of the item worn in each category.
    /// </summary>
    private Dictionary<string, List<Tag>> outfit = new Dictionary<string, List<Tag>>();
    private bool isDressed = false;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    private void Start()
    {
        // Tag names are shown with spaces, e.g. striped_shirts as "striped shirts".
        for (int i = 0; i < myTexts.Count && i < likes.Count; i++)
            myTexts[i].text = likes[i].ToString().Replace('_', ' ');

        for (int i = 0; i < dislikeTexts.Count && i < dislikes.Count; i++)
            dislikeTexts[i].text = dislikes[i].ToString().Replace('_', ' ');

        if (myTexts.Count > 0)
            normalColor = myTexts[0].color;

        ColourTheTexts();
    }

    public void SelectClothing(List<Tag> tags, string category, Sprite icon)
    {
        if (isDressed)
            return;

        OutfitSlot slot = outfitSlots.Find(s => s.category == category);
        if (slot == null)
        {
            Debug.LogWarning("No outfit slot for the category " + category);
            return;
        }

        slot.icon.sprite = icon;
        slot.icon.enabled = true;
        outfit[category] = new List<Tag>(tags);

        ColourTheTexts();
        CheckTheOutfit();
    }

    /// <summary>
    /// Hovering row index makes its like text bold, and leaving it makes it plain again.
    /// </summary>
    public void UpdateMyTexts(bool isHovered, int index)
    {
        if (index < myTexts.Count)
            myTexts[index].fontStyle = isHovered ? FontStyles.Bold : FontStyles.Normal;
    }

    public void UpdateDislikeTexts(bool isHovered, int index)
    {
        if (index < dislikeTexts.Count)
            dislikeTexts[index].fontStyle = isHovered ? FontStyles.Bold : FontStyles.Normal;
    }

    private bool IsWorn(Tag tag)
    {
        foreach (List<Tag> itemTags in outfit.Values)
        {
            if (itemTags.Contains(tag))
                return true;
        }
        return false;
    }

    private void ColourTheTexts()
    {
        for (int i = 0; i < myTexts.Count && i < likes.Count; i++)
            myTexts[i].color = IsWorn(likes[i]) ? metColor : normalColor;

        for (int i = 0; i < dislikeTexts.Count && i < dislikes.Count; i++)
            dislikeTexts[i].color = IsWorn(dislikes[i]) ? brokenColor : normalColor;
    }

    private void CheckTheOutfit()
    {
        if (outfit.Count < outfitSlots.Count)
            return;

        if (!likes.TrueForAll(IsWorn) || dislikes.Exists(IsWorn))
            return;

        isDressed = true;
        SoundManager_static.PlayExerciseResult(true);
        celebrationManager.BeginCelebration("Well done!<br>You chose the right clothes");
    }
}
