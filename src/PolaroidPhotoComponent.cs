/*
 * Lets a photo card be dragged with the mouse and checks, on release, whether it lies fully inside
 * TargetZone. OnPointerDown raises and enlarges the card, stores the pointer offset, turns off the
 * parent ScrollRect and the photo's raycasts, then starts DragObject. DragObject moves the card
 * each frame until the left button is released. A drop fully inside the zone plays a result sound:
 * the card flagged thisIsTheTargetPoloroid runs Celebrate, and any other card snaps back, as does
 * a drop outside the zone.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PolaroidPhotoComponent : MonoBehaviour, IPointerDownHandler
{
    private RectTransform rectTransform;
    public Canvas canvas;
    private Vector2 startingPosition;
    private Vector3 mouseOffset;
    public RectTransform TargetZone;
    private ScrollRect myscrollRect;

    public bool thisIsTheTargetPoloroid= false;

    internal RawImage polaroidRawImage;

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        // Captured once in Start, so every snap-back returns to where the card sat on its first
        // frame.
        startingPosition = rectTransform.anchoredPosition;
        canvas = GetComponentInParent<Canvas>();
        myscrollRect = GetComponentInParent<ScrollRect>();
        // Child index 2 must carry a RawImage, or the raycast toggles in the drag code fail.
        polaroidRawImage = transform.GetChild(2).GetComponent<RawImage>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Moving the card to last sibling draws it above the other cards while it is dragged.
        transform.SetAsLastSibling();
        transform.localScale = Vector3.one * 1.1f;
        transform.GetChild(0).gameObject.SetActive(true);

        // Example: card at (400,300) and mouse at (420,310) give an offset of (-20,-10,0), so the
        // card keeps its grip point instead of jumping to centre on the pointer.
        mouseOffset = rectTransform.position - Input.mousePosition;
        // Turning the ScrollRect off stops the drag from also scrolling the list; it is turned
        // back on after release.
        myscrollRect.enabled = false;
        polaroidRawImage.raycastTarget = false;
        StartCoroutine(DragObject(eventData));
    }

    private System.Collections.IEnumerator DragObject(PointerEventData eventData)
    {
        // Polls the legacy Input state each frame, so eventData is never read inside the loop.
        while (!Input.GetMouseButtonUp(0))
        {
            rectTransform.position = Input.mousePosition + mouseOffset;
            yield return null;
        }
        myscrollRect.enabled = true;
        polaroidRawImage.raycastTarget = true;

        if (IsRectTransformInside())
        {
            SoundManager_static.PlayExerciseResult(thisIsTheTargetPoloroid);
            if (thisIsTheTargetPoloroid)
            {
                Celebrate();
            }
            else
            {
                rectTransform.anchoredPosition = startingPosition;
            }
        }
        else
        {
            rectTransform.anchoredPosition = startingPosition;
        }
        transform.localScale = Vector3.one;
        transform.GetChild(0).gameObject.SetActive(false);
    }

    void Celebrate()
    {

        print("well Done");
        Transform polaroidPhotos = transform.parent;
        for (int i = 0; i < polaroidPhotos.childCount; i++)
        {
            // Removes the drag component from every sibling card, including this one, which locks
            // all cards in place. The rest of DragObject still runs this frame because Destroy
            // takes effect at the end of the frame.
            Destroy(polaroidPhotos.GetChild(i).GetComponent<PolaroidPhotoComponent>());
        }

        polaroidPhotos.parent.GetChild(4).gameObject.SetActive(true);

    }

    /// <summary>
    /// Tests full containment using the axis-aligned bounds of both rects' world corners. Example:
    /// card x 100..200 inside zone x 50..250 passes, but card x 40..140 fails because 40 is below
    /// 50.
    /// </summary>
    bool IsRectTransformInside()
    {
        Vector3[] corners = new Vector3[4];
        rectTransform.GetWorldCorners(corners);

        Bounds bounds = new Bounds(corners[0], Vector3.zero);
        for (int i = 1; i < 4; i++)
        {
            bounds.Encapsulate(corners[i]);
        }

        Vector3[] targetZoneCorners = new Vector3[4];
        TargetZone.GetWorldCorners(targetZoneCorners);

        Bounds targetZoneBounds = new Bounds(targetZoneCorners[0], Vector3.zero);
        for (int i = 1; i < 4; i++)
        {
            targetZoneBounds.Encapsulate(targetZoneCorners[i]);
        }

        return (bounds.min.x >= targetZoneBounds.min.x && bounds.max.x <= targetZoneBounds.max.x &&
                bounds.min.y >= targetZoneBounds.min.y && bounds.max.y <= targetZoneBounds.max.y);
    }
}
