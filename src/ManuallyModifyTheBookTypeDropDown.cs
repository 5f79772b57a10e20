/*
 * Hides dropdown entries whose visibility flag is off and stacks the remaining ones from the
 * bottom up, then sets the menu height to fit. OnDisable makes every entry active again and
 * restores the default layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManuallyModifyTheBookTypeDropDown : MonoBehaviour
{
    RectTransform dropDownRect;
    public bool isCoursebookVisible = true;
    public bool isWorkbookVisible = true;
    public bool isVocabularyVisible = true;
    public bool isGrammarReferenceVisible = true;

    MyUIDropDown myUIDropDown;
    IEnumerator Start()
    {
        int height = 0;
        // Waits 0.6 seconds after Start before looking up the dropdown.
        yield return new WaitForSeconds(0.6f);
        //Handeling The grammar referance
        myUIDropDown = FindFirstObjectByType<MyUIDropDown>();
        // The dropdown's third child holds the entries: 0 coursebook, 1 workbook, 2 vocabulary, 3
        // grammar reference.
        dropDownRect = myUIDropDown.transform.GetChild(2) as RectTransform;
        // Entries stack 76 units apart at X 173.5; the grammar reference keeps its own position
        // and only adds to the height.
        if (isGrammarReferenceVisible)
        {
            height += 76;
        }
        else
        {
            dropDownRect.GetChild(3).gameObject.SetActive(false);
        }

        //Handeling the vocabulary
        if (isVocabularyVisible)
        {
            (dropDownRect.GetChild(2) as RectTransform).anchoredPosition = new Vector2(173.5f, height);
            height += 76;
        }
        else
        {
            dropDownRect.GetChild(2).gameObject.SetActive(false);
        }

        //Handeling the workbook
        if (isWorkbookVisible)
        {
            (dropDownRect.GetChild(1) as RectTransform).anchoredPosition = new Vector2(173.5f, height);
            height += 76;
        }
        else
        {
            dropDownRect.GetChild(1).gameObject.SetActive(false);
        }

        // Handeling the coursebook
        if (isCoursebookVisible)
        {
            (dropDownRect.GetChild(0) as RectTransform).anchoredPosition = new Vector2(173.5f, height);
            height += 76;
        }
        else
        {
            dropDownRect.GetChild(0).gameObject.SetActive(false);
        }

        // With all four entries visible the height reaches 304, giving 238; with the grammar
        // reference hidden it is 228, giving 162.
        myUIDropDown.MenuSetHeight = height - 66 ;

    }
    public void OnDisable()
    {
        // Child i goes back to Y 76*(3-i): coursebook 228, workbook 152, vocabulary 76, grammar
        // reference 0.
        for (int i = 0; i < dropDownRect.childCount; i++)
        {
            dropDownRect.GetChild(i).gameObject.SetActive(true);
            (dropDownRect.GetChild(i) as RectTransform).anchoredPosition = new Vector2(173.5f, 76 * (3 - i));
        }
        myUIDropDown.MenuSetHeight = 240;
    }
}
