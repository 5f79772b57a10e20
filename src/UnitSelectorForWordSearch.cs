/*
 * Moves the selector marker to the chosen unit and fills the lesson labels from a flat title list.
 * It also informs the word search manager of the selection.
 */
using TMPro;
using UnityEngine;

public class UnitSelectorForWordSearch : MonoBehaviour
{
    public RectTransform Unit_SelectorRectTransform;
    public WordSearchManager wordSearchManager;
    public TMP_Text[] lessonsButtonsText = new TMP_Text[4];
    [SerializeField] private string[] LessonTitles;

    private Vector2 unitSelectorOffset = new Vector2(0, 6);
    internal void UnitSelectionMade(int _unitIndex)
    {
        LeanTween.moveLocal(Unit_SelectorRectTransform.gameObject, (transform.GetChild(_unitIndex + 1) as RectTransform).anchoredPosition + unitSelectorOffset, 0.8f).setEaseOutBounce();

        for (int x = 0; x < lessonsButtonsText.Length; x++)
        {
            // Titles are stored unit by unit: with 4 labels, unit 2 reads titles 8 to 11.
            lessonsButtonsText[x].text = LessonTitles[(_unitIndex * lessonsButtonsText.Length) + x];
            // Called inside the loop, so the manager is notified once per label.
            wordSearchManager.UnitSelectionMade(_unitIndex);
        }
    }
}
