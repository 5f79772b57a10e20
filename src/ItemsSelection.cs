/*
 * Hovering turns the UIShadow outline on and leaving turns it off. A press plays a punch rotation
 * toward (40, 30, 0) and a result sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Coffee.UIEffects;

public class ItemsSelection : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    private RawImage myImage;
    private UIShadow myOutline;
    public void Start()
    {
        myImage = GetComponent<RawImage>();
        myOutline = GetComponent<UIShadow>();
      
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        myOutline.enabled = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        myOutline.enabled = false;
    }

    private Vector3 wrongAngle = new Vector3(40, 30, 0);

    [SerializeField] private GameObject Text;


    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        LeanTween.rotate(gameObject, wrongAngle, 0.5f).setEasePunch();
        // Only whether Text is assigned is checked. An item with Text set in the Inspector reports
        // a correct result, and any other item reports a wrong one.
        SoundManager_static.PlayExerciseResult(Text != null);

    }
}
