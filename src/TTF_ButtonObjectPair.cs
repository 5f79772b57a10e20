/*
 * Component linking a Button with the GameObject that pressing it reveals.
 */
using UnityEngine;
using UnityEngine.UI;
public class TTF_ButtonObjectPair : MonoBehaviour
{
    public Button button;
    public GameObject targetObject;
}
