/*
 * Copies a given object's Image color onto this Image, and sets the first child to a square of the
 * given brush size.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayDrawingSelections : MonoBehaviour
{

   public void ChangeColor(GameObject gameobjectWithColor)
   {
      GetComponent<Image>().color=gameobjectWithColor.GetComponent<Image> ().color;
   }

   public void ChangeDisplayBrushSize(int length)
   {
      transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(length, length);
   }
}
