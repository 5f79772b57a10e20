/*
 * Moves a UI element from the anchored position captured in Awake toward destination, either once
 * or back and forth without end. The movement starts in Start when autoplay is set, in OnEnable
 * when playOnEnable is set, or through a direct StartMovement call. ID1 and ID2 keep the tween ids
 * so that the next start can cancel them. In loop mode the first leg is shortened in proportion to
 * the distance left, so a restart partway keeps the same speed.
 */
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

    public void Awake()
    {
        // Starting point is captured in Awake, so it is set before OnEnable and Start.
        startingPoint = (transform as RectTransform).anchoredPosition;

        if (loop)
        {
            // Computed only in loop mode, where it is the divisor that scales the first leg in
            // StartMovement.
            totalDistanceAB = Vector2.Distance(startingPoint, destination);
        }
    }

    public void Start()

    {
        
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
        // A movement still running (e.g. from an earlier enable) is stopped before the new one.
        CancelMovement();

        if(loop)
        {
           

            currentDistanceTOB = Vector2.Distance((transform as RectTransform).anchoredPosition, destination);

            // Time scales with the distance remaining. For example, animationTime 2, a total
            // distance of 100 and 25 left gives 0.5 s.
            timeToReachDestination = (animationTime * currentDistanceTOB) / totalDistanceAB;
            ID1 = LeanTween.move(transform as RectTransform, destination, timeToReachDestination).setDelay(delay).setEase(type).id;
            // Starts after the first leg ends and moves back to startingPoint. It then ping-pongs
            // between the two points forever, taking animationTime per leg.
            ID2 = LeanTween.move(transform as RectTransform, startingPoint, animationTime).setDelay(delay + timeToReachDestination).setLoopPingPong(-1).setEase(type).id;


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


        // ID2 is set only in loop mode, so it is cancelled only there.
        if (loop && ID2 != -1)
        {
            LeanTween.cancel(ID2);
        }
    }




    
}
