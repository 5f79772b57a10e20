/*
 * Data holder for a button group: sizes, title text and button transforms, with no behaviour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MultipleButtonsTogether : MonoBehaviour
{
    public int ComponentsTotalHeight;
    public int ComponentsTotalLength;
    public TMPro.TMP_Text titleText;

    public List<Transform> buttonList;

}
