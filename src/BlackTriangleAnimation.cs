/*
 * Scene-transition animation made of two UI panels. Enter places them off-screen at opposite
 * corners and slides them in over 0.55 s. Exit slides them back out over 0.45 s and then destroys
 * this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlackTriangleAnimation : MonoBehaviour,ITransitionAnimation
{
    public GameObject plane1;
    public GameObject plane2;
    private float enterTime = 0.55f;

    public void ExecuteSceneTransitionAnimationEnter()
    {
        plane1.transform.localPosition = new Vector3(-1845, -1412, 0);
        plane2.transform.localPosition = new Vector3(1850, 1430, 0);

        LeanTween.move(plane1.GetComponent<RectTransform>(), new Vector3(-960, -540, 0), enterTime).setEaseInCubic();

        LeanTween.move(plane2.GetComponent<RectTransform>(), new Vector3(960, 540, 0), enterTime).setEaseInCubic();


    }

    public void ExecuteSceneTransitionAnimationExit()
    {
        LeanTween.move(plane1.GetComponent<RectTransform>(), new Vector3(-1845, -1412, 0), 0.45f).setEaseInCubic();
        // Only this tween carries the callback. Both exit tweens last 0.45 s, so the object is
        // destroyed once both have finished.
        LeanTween.move(plane2.GetComponent<RectTransform>(), new Vector3(1850, 1430, 0), 0.45f).setEaseInCubic().setOnComplete(()=>Destroy());
    }

    public void Destroy()
    {
        DestroyImmediate(gameObject);
    }

    public float ReturnLengthOfEnterAnimation()
    {
        // Equals the enter tween duration, so a caller can wait for the screen to be covered.
        return enterTime;
    }
}
