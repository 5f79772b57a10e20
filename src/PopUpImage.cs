/*
 * Toggles a shared popup image on pointer down. The first press shows myTexture at native size in
 * the CanvasPopUp's first child, placed at this object, scales it up with LeanTween and records
 * this object as LastUsedImage. The second press scales it back to zero and clears that record.
 * This object's Image switches between the orange and blue color fields to mark the state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PopUpImage : MonoBehaviour, IPointerDownHandler
{
    public CanvasPopUp popUpImageController;
    public bool ImageVisible;
    public Texture myTexture;
    RawImage popUpImage;
    public Vector3 fixedImagePosition;
    public LeanTweenType myEaseType;
    public float imageHeight;
    public float imageWidth;
    float animationDuration = 0.3f;
    Color ValrirexOrange = new Color(0.96f, 0.529f, 0.1f);
    Color ValrirexBlue = new Color(0f, 102f / 255f, 204f / 255f);
    Transform gameCanvas;
    // Start is called before the first frame update
    public void Start()
    {
        // The root transform's x scale is used to convert fixedImagePosition into world units.
        gameCanvas = this.transform.root;

        popUpImage = popUpImageController.transform.GetChild(0).GetComponent<RawImage>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        ImageVisible = !ImageVisible;

        if (ImageVisible)
        {
            GetComponent<Image>().color = ValrirexOrange;
            // Activates the shared controller on first use; otherwise it asks the controller to
            // hide the image shown before.
            if (!popUpImageController.gameObject.activeInHierarchy)
            {
                popUpImageController.gameObject.SetActive(true);
            }
            else
            {
                popUpImageController.GetComponent<CanvasPopUp>().HidePreviousImage();
            }

            imageHeight = myTexture.height;
            imageWidth = myTexture.width;
            popUpImage.texture = myTexture;
            popUpImage.SetNativeSize();
            // A zero offset places the image on this object; otherwise the offset is scaled.
            // Example: (50,0,0) with root scale 0.5 moves it 25 units right.
            if (fixedImagePosition == Vector3.zero)
            {
                popUpImage.transform.position = this.transform.position;
            }
            else
            {
                popUpImage.transform.position = this.transform.position + fixedImagePosition * gameCanvas.localScale.x;
            }
            LeanTween.scale(popUpImage.GetComponent<RectTransform>(), Vector3.one, animationDuration).setEase(myEaseType);
            popUpImageController.GetComponent<CanvasPopUp>().LastUsedImage = this;
        }
        else
        {
            CloseWindow();
            popUpImageController.GetComponent<CanvasPopUp>().LastUsedImage = null;

        }
    }

    public void CloseWindow()
    {
        GetComponent<Image>().color = ValrirexBlue;
        // Closing scales to zero rather than deactivating, so the controller object stays active.
        LeanTween.scale(popUpImage.GetComponent<RectTransform>(), Vector2.zero, animationDuration);
    }
    void TurnOffController()
    {
        if (popUpImageController.gameObject.activeInHierarchy)
        {
            popUpImageController.gameObject.SetActive(false);
        }

    }

}
