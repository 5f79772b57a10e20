/*
 * Serializable clue entry holding an image, an answer button and three strings.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public struct ClueData
{
    public Texture image;
    public string characterInfo;
    public Button Buttonanswer;
    public string answer;
    public string Information;

}
