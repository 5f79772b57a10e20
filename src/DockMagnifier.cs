/*
 * Enlarges a hovered dock icon and shrinks its neighbours by distance, then tweens them back to
 * OriginalSize when the pointer leaves. Each icon finds its neighbours through its own sibling
 * index under the shared parent, so icons must be direct children of one parent in display order.
 * Enter resizes up to two icons on each side, while exit resets up to four on each side. All
 * resizing goes through LeanTween size tweens that share duration and easeType.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DockMagnifier : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Awake overwrites this with the sibling index, so any value set in the inspector is not kept.
    /// </summary>
    public int Id;
    public LeanTweenType easeType;

    /// <summary>
    /// Neighbour indices at or above this value are skipped. With 11, hovering icon 9 resizes icon
    /// 10 but never asks for icon 11.
    /// </summary>
    public int totalIcons = 11;

    /// <summary>
    /// This is the size that exit tweens back to. Icons are never measured, so their starting size
    /// in the layout should match it.
    /// </summary>
    Vector2 OriginalSize = new Vector2(60f, 60f);

    public float duration = 0.25f;

    public void Awake()
    {
        // The sibling index serves as the icon's slot in the dock for all neighbour lookups below.
        Id = transform.GetSiblingIndex();

        // Each icon gets a random opaque tint when it wakes up.
        GetComponent<Image>().color = 
            new Color(Random.value, Random.value, Random.value);
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The hovered icon goes to 100, its direct neighbours to 85 and the next ones out to 73.
        // For Id 0, only icons 1 and 2 change.
        LeanTween.size(GetComponent<RectTransform>(), new Vector2(100f, 100f), duration).setEase(easeType);

        // This guard keeps the first icons from asking for negative child indices.
        if (Id - 1 >= 0)
        {
            LeanTween.size(
                transform.parent.GetChild(Id - 1).GetComponent<RectTransform>(), 
                new Vector2(85f, 85f), duration).setEase(easeType);
        }
        
        if (Id - 2 >= 0)
        {
            LeanTween.size(transform.parent.GetChild(Id - 2).GetComponent<RectTransform>(),
                new Vector2(73f, 73f), duration).setEase(easeType);
        }

        if (Id + 1 < totalIcons)
        {
            LeanTween.size(
                transform.parent.GetChild(Id + 1).GetComponent<RectTransform>(),
                new Vector2(85f, 85f), duration).setEase(easeType);
        }

        if (Id +2 < totalIcons)
        {
            LeanTween.size(
                transform.parent.GetChild(Id + 2).GetComponent<RectTransform>(),
                new Vector2(73f, 73f), duration).setEase(easeType);
        }

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Exit resets a wider span than enter touched.
        LeanTween.size(GetComponent<RectTransform>(), OriginalSize, duration).setEase(easeType);

        if (Id - 1 >= 0)
        {
            LeanTween.size(
                transform.parent.GetChild(Id - 1).GetComponent<RectTransform>(),
                OriginalSize, duration).setEase(easeType);
        }

        if (Id - 2 >= 0)
        {
            LeanTween.size(
                transform.parent.GetChild(Id - 2).GetComponent<RectTransform>(),
                OriginalSize, duration).setEase(easeType);
        }

        // Icons three and four steps away are only reset here. Enter never grows them.
        if (Id - 3 >= 0)
        {
            LeanTween.size(
                transform.parent.GetChild(Id - 3).GetComponent<RectTransform>(),
                OriginalSize, duration).setEase(easeType);
        }

        if (Id - 4 >= 0)
        {
            LeanTween.size(
                transform.parent.GetChild(Id - 4).GetComponent<RectTransform>(),
                OriginalSize, duration).setEase(easeType);
        }



        if (Id + 1 < totalIcons)
        {
            LeanTween.size(
                transform.parent.GetChild(Id + 1).GetComponent<RectTransform>(),
                OriginalSize, duration).setEase(easeType);
        }

        if (Id + 2 < totalIcons)
        {
            LeanTween.size(
                transform.parent.GetChild(Id + 2).GetComponent<RectTransform>(),
                OriginalSize, duration).setEase(easeType);
        }

        if (Id + 3 < totalIcons)
        {
            LeanTween.size(
                transform.parent.GetChild(Id + 3).GetComponent<RectTransform>(),
                OriginalSize, duration).setEase(easeType);
        }

        if (Id + 4 < totalIcons)
        {
            LeanTween.size(
                transform.parent.GetChild(Id + 4).GetComponent<RectTransform>(),
                OriginalSize, duration).setEase(easeType);
        }
    }
}
