using UnityEngine;


public class LeanTweenMovementUI : MonoBehaviour
{
    
    [SerializeField] private bool loop;

    [SerializeField] private bool autoplay = true;
    [SerializeField] private bool playOnEnable = false;
    [SerializeField] private Vector2 destination;
    [SerializeField] private LeanTweenType type = LeanTweenType.punch;

    private Vector2 startingPoint;
    private float totalDistanceAB;
    private float currentDistanceTOB;

    [SerializeField] private float animationTime;
    [SerializeField] private float delay;

    int ID1 = -1;
    int ID2 = -1;

    private float timeToReachDestination;

    public void Start()

    {
        
        // Starting point is captured in Start, so OnEnable before the first Start can use a zero
        // starting point.
        startingPoint = (transform as RectTransform).anchoredPosition;

        if (loop)
        {
            totalDistanceAB = Vector2.Distance(startingPoint, destination);
        }

  
        if (autoplay)
        {
            StartMovement();
        }
        

    }


    public void OnEnable()
    {
        if(playOnEnable)
        {
            StartMovement();
        }
    }




    public void StartMovement()
    {
        

        if(loop)
        {
           

            currentDistanceTOB = Vector2.Distance((transform as RectTransform).anchoredPosition, destination);

            // Scales time to the remaining distance; example: 10 units left of 40 with
            // animationTime 2 gives 0.5 s. A zero total distance divides by zero.
            timeToReachDestination = (animationTime * currentDistanceTOB) / totalDistanceAB;
            ID1 = LeanTween.move(transform as RectTransform, destination, timeToReachDestination).setDelay(delay).setLoopPingPong(-1).setEase(type).id;
            // The return tween waits until the first leg should arrive before it starts
            // ping-ponging.
            ID2 = LeanTween.move(transform as RectTransform, startingPoint, animationTime).setDelay(timeToReachDestination).setLoopPingPong(-1).setEase(type).id;


        }
        else
        {

            ID1 = LeanTween.move(transform as RectTransform, destination, animationTime).setDelay(delay).setEase(type).id;
        }


       
    }

    public void CancelMovement()
    {
        if(ID1!=-1)
        {
            LeanTween.cancel(ID1);
        }


        // ID2 is only set in loop mode.
        if (loop && ID2 != -1)
        {
            LeanTween.cancel(ID2);
        }
    }




    
}
