/*
 * Holds an Inspector-assigned array of information panels and defines no methods.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TTF_LostInSpaceManager : MonoBehaviour
{
    [Header("Class References")]
    [SerializeField] private GameObject[] informationPanels;
    
}
