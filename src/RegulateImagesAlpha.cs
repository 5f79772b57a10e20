using UnityEngine;
using UnityEngine.UI;



public class RegulateImagesAlpha : MonoBehaviour {

	public Image image;
	public Slider slider;

	private Color tempColor;

	//This script sets the alpha level of an image from the value of a slider
	public void AdjustAlpha()
	{
		// White keeps the sprite's own colours, and only the alpha follows the slider (0 to 1).
		tempColor = new Color(1F, 1F, 1F, slider.value);
		image.color = tempColor;
	}

}
