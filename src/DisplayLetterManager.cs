/*
 * Every frame, keeps each display text in step with the slot text at the same index. Color
 * differences are passed through LetterDisplay, the display is cleared when its slot empties, and
 * ShowCorrect runs when a slot gains text while its display is blank.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;
using TMPro;

public class DisplayLetterManager : MonoBehaviour
{
   public List<TMP_Text> slotText = new List<TMP_Text> ();
   public List<TMP_Text > display = new List<TMP_Text>();

    void Update()
    {
      // Fixer problem with drop and colors/
      for (int i = 0; i < slotText.Count; i++) 
      {
         if (slotText[i].color != display[i].color)
         {
            display[i].GetComponent<LetterDisplay>().ColorChange(slotText[i].color);
         }

        if (slotText[i].text == string.Empty && display[i].text != string.Empty)
			{
            display[i].text = string.Empty;
			}

         if (slotText[i].text != string.Empty && display[i].text == string.Empty)
         {
            display[i].GetComponent<LetterDisplay>().ShowCorrect();
         }

      }
    }
}
