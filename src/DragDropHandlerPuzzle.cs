/*
 * Declares a MonoBehaviour component with no members of its own.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragDropHandlerPuzzle : MonoBehaviour
{
}
