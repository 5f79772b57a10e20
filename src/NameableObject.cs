/*
 * While the mouse is over its collider, shows this object's name in the NameItManager two parents
 * up, and clears it on exit.
 */
using UnityEngine;
using TMPro;

public class NameableObject : MonoBehaviour
{
    private void OnMouseDown()
    {
    }


    private void OnMouseOver()
    {
        transform.parent.parent.GetComponent<NameItManager>().ShowMyName(gameObject.name);

    }


    private void OnMouseExit()
    {

        transform.parent.parent.GetComponent<NameItManager>().ClearName();

    }
}
