/*
 * Handles option buttons in groups. In each SlotCards, buttons are matched by index to rawImages
 * and stringIndices. A click shows or hides that button's image, sets SelectingItem to the
 * button's entry in the shared strings list, and hides the images of the other buttons in any
 * exclusive group that contains it. After a click, at most one image in that group is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TTF_LetsPlay_Manager : MonoBehaviour
{
    [System.Serializable]
    public class SlotCards   
    {
        public bool SelectingAnItems;

        public List<Button> buttons = new List<Button>();
        public List<RawImage> rawImages = new List<RawImage>();
        public List<ExclusiveButtonGroup> exclusiveButtonGroups = new List<ExclusiveButtonGroup>();

        /// <summary>
        /// Each entry indexes strings. An index out of range leaves the label unchanged.
        /// </summary>
        public List<int> stringIndices = new List<int>(); 
    }

    [System.Serializable]
    public class ExclusiveButtonGroup
    {
        /// <summary>
        /// Indices into the owning SlotCards' buttons; a button may belong to several groups.
        /// </summary>
        public List<int> buttonIndices = new List<int>(); 
    }

    [SerializeField]
    private List<SlotCards> slotCardsGroups = new List<SlotCards>();

    [SerializeField]
    private List<string> strings = new List<string>();

    [SerializeField]
    private TMP_Text SelectingItem;

    void Start()
    {
        foreach (var slotCards in slotCardsGroups)
        {
            for (int i = 0; i < slotCards.buttons.Count; i++)
            {
                int index = i;
                // index is a copy of the shared for variable, so each listener keeps its own
                // button position.
                slotCards.buttons[i].onClick.AddListener(() => OnButtonClicked(slotCards, index));
            }
        }
    }

    private void OnButtonClicked(SlotCards slotCards, int index)
    {
        if (index >= 0 && index < slotCards.buttons.Count)
        {
            if (index < slotCards.rawImages.Count && slotCards.rawImages[index] != null)
            {
                // A second click on the same button hides its image again.
                bool isActive = !slotCards.rawImages[index].gameObject.activeSelf;
                slotCards.rawImages[index].gameObject.SetActive(isActive);
            }

            if (index < slotCards.stringIndices.Count)
            {
                int stringIndex = slotCards.stringIndices[index];
                if (stringIndex >= 0 && stringIndex < strings.Count)
                { 
                    // The label changes even when this click hides the image.
                    SelectingItem.text = strings[stringIndex];
                }
            }

            if (slotCards.exclusiveButtonGroups != null)
            {
                foreach (var exclusiveGroup in slotCards.exclusiveButtonGroups)
                {
                    if (exclusiveGroup != null && exclusiveGroup.buttonIndices != null && exclusiveGroup.buttonIndices.Contains(index))
                    {
                        foreach (int otherIndex in exclusiveGroup.buttonIndices)
                        {
                            if (otherIndex != index)
                            {
                                // Indices outside the buttons list are skipped.
                                if (otherIndex >= 0 && otherIndex < slotCards.buttons.Count)
                                {
                                    if (otherIndex < slotCards.rawImages.Count && slotCards.rawImages[otherIndex] != null)
                                    {
                                        slotCards.rawImages[otherIndex].gameObject.SetActive(false);
                                    } 
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
