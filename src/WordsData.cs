/*
 * Holds the lesson texts, indexed by unit times five plus lesson.
 */
using UnityEngine;

public class WordsData : MonoBehaviour
{
    public TextAsset[] EnglishGreekTextLessonList;
}
