/*
 * Reports when an object tagged Player1 enters or leaves this trigger to the PassingPoint in its
 * parents. Each report carries this collider's serialized ID. Other tags are ignored.
 */
using UnityEngine;

public class PassingColider : MonoBehaviour
{

    private PassingPoint passingPoint;
    /// <summary>
    /// PassingPoint treats 0 as the first collider and 1 as the second. Any other value resets its
    /// sequence.
    /// </summary>
    [SerializeField]
    private int ID;


    public void Start()
    {
        passingPoint = GetComponentInParent<PassingPoint>();
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player1"))
        {
            passingPoint.EnteredCollider(ID);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player1"))
        {
            passingPoint.ExitedCollider(ID);
        }
    }
}
