/*
 * On Awake, waits 0.77 s and then eases the UIEffect's effect factor from its current value down
 * to zero over timeTransition.
 */
using UnityEngine;

public class PixelateImage : MonoBehaviour
{
    [SerializeField]
    private float timeTransition = 0.6f;
    public bool ActivateOnAwake = true;
    public void Awake()
    {
        LeanTween.value(base.gameObject, base.GetComponent<Coffee.UIEffects.UIEffect>().effectFactor, 0f, timeTransition).setOnUpdate(delegate (float val)
        {
            base.GetComponent<Coffee.UIEffects.UIEffect>().effectFactor = val;
        }).setEaseInCubic().setDelay(0.77f);
    }
}
