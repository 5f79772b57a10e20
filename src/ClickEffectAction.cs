/*
 * Plays a one-shot click effect each time the object is enabled: it scales to one and fades alpha
 * to zero over 0.22 s, then resets and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickEffectAction : MonoBehaviour
{
    RawImage effectImage;
    Transform baseParent;

    /// <summary>
    /// The original parent is recorded before hiding, so TurnOffEffect can return the effect there
    /// after it was moved elsewhere.
    /// </summary>
    public void Awake()
    {
        effectImage = transform.GetComponent<RawImage>();
        baseParent = transform.parent;
        gameObject.SetActive(false);
    }

    public void OnEnable()
    {
        LeanTween.scale(gameObject, Vector3.one * 1f, 0.22f);
        LeanTween.alpha(transform as RectTransform, 0f, 0.22f).setEaseInCirc().setOnComplete(TurnOffEffect);
    }

    public void TurnOffEffect()
    {
        LeanTween.cancel(gameObject);
        // Scale zero and a white colour (alpha 1) restore the start state for the next enable's
        // tweens.
        transform.localScale = Vector3.zero;
        effectImage.color = Color.white;
        transform.SetParent(baseParent);//bit weird doing it here but discovered a reset isn't called from the prefab cursor
        gameObject.SetActive(false);
    }
}
