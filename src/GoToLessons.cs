/*
 * Makes a 3D object act as a menu link. Hovering grows it by 20%, sets the text size to 16, starts
 * the typing animation and raises the font material's glow to 8. Leaving restores the scale, a
 * text size of 20, the saved glow and the original text. Clicking loads a scene by path through
 * GameMaster.
 */
using UnityEngine;
using TMPro;

public class GoToLessons : MonoBehaviour
{
    public Camera myCamera;
    public Material fontMaterial;
    public TMP_Text screenText;
    public TextAnimationWithCursor textAnimation;
    private float originalGlowPower;

    private void Update()
    {
        if (Physics.Raycast(myCamera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
        {
            Collider collider = hit.collider;
            if (collider != null)
            {
            }
        }
    }


    public void OnMouseDown()
    {
        Debug.Log("hit");
        FindFirstObjectByType<GameMaster>().LoadSceneByPath("Assets/Scenes/WHO/MainMenuold.unity");
    }

    public void OnMouseEnter()
    {
        CursorControllerStatic.CursorToFinger();


        screenText.fontSize = 16;
        textAnimation.StartAnimation();
        // Cancelling first keeps a running exit shrink from fighting the grow tween.
        LeanTween.cancel(gameObject);
        LeanTween.scale(gameObject, Vector3.one * 1.2f, 0.1f);
        // The current glow is saved before it is set to 8, so OnMouseExit can put it back.
        originalGlowPower = fontMaterial.GetFloat("_GlowPower");
        fontMaterial.SetFloat("_GlowPower", 8);
    }

    public void OnMouseExit()
    {
        CursorControllerStatic.CursorToDefault();
        LeanTween.cancel(gameObject);
        LeanTween.scale(gameObject, Vector3.one, 0.1f);
        screenText.fontSize = 20;
        fontMaterial.SetFloat("_GlowPower", originalGlowPower);
        textAnimation.EndTyping();
        textAnimation.SetToOriginalText();
    }
}
