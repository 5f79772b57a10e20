/*
 * Toggles a blurred look on a TMP text when clicked, by tweening its material's face dilate and
 * outline width with LeanTween over transitionTime.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class TextBlur : MonoBehaviour, IPointerDownHandler
{
    public TMP_Text targetTMP; // The text object with the animation component

    public bool isTextBlurred = true;
    public float transitionTime = 0.3f;

    private Material textMaterial;

    public void Awake()
    {
        // Cached once in Awake, so every later tween writes to this same material.
        textMaterial = targetTMP.fontMaterial;
    }

    public void OnPointerDown(PointerEventData eventData)
    {

        // The flag flips first, so a click on blurred text tweens it back toward clear.
        isTextBlurred = !isTextBlurred;
        if (isTextBlurred)
        {
            // Blurring tweens dilate from -0.144 to 0.237 and outline width from 0 to 0.135;
            // unblurring tweens both back down to 0.
            LeanTween.value(gameObject, ChangeFaceDilateValue, -0.144f, 0.237f, transitionTime);
            LeanTween.value(gameObject, ChangeThicknessValue, 0f, 0.135f, transitionTime);
        }
        else
        {
            LeanTween.value(gameObject, ChangeFaceDilateValue, 0.237f, 0f, transitionTime);
            LeanTween.value(gameObject, ChangeThicknessValue, 0.135f, 0f, transitionTime);
            
        }
    }

    internal void ChangeThicknessValue(float outlineWidth)
    {
        textMaterial.SetFloat(ShaderUtilities.ID_OutlineWidth, outlineWidth);
        // Rebuilds the mesh after each outline change during the tween.
        targetTMP.ForceMeshUpdate(); 
    }

    public void ChangeFaceDilateValue(float faceDilate)
    {
        textMaterial.SetFloat(ShaderUtilities.ID_FaceDilate, faceDilate);
        	
    }

    internal void BlurTheText()
    {
        isTextBlurred = true;
        // Sets only the dilate value at once; outline width keeps its current value.
        ChangeFaceDilateValue(0.237f); 


    }

}
