/*
 * Keeps a vertical list of input rows cloned from the first child of entriesParent, stacks them
 * downward from startY, and stores their text per scene. Awake registers that first row and
 * rebuilds any table saved for this scene's build index; CreateEntry and DeleteEntry add or remove
 * rows, re-stack them and resize the panels through UpdatePanelHeight. On disable, every row's
 * fields are written into ClassStoredDetails_Static.InputTablesData, with cells joined by '$' and
 * rows by '|', and then saved. Child 4 of each row is shown only while more than one row exists.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InputTableManager : MonoBehaviour
{
    /// <summary>
    /// Holds every row, the original at index 0, in on-screen order, which is also the saved row
    /// order.
    /// </summary>
    [SerializeField] List<GameObject> clonedEntries = new List<GameObject>();
    [SerializeField] public Transform entriesParent;
    [SerializeField] public RectTransform entriesParentpanel;
    [SerializeField] public RectTransform Content_Container;
    [SerializeField] private float contentExtraOffset = 0;
    public float startY = 0;
    /// <summary>
    /// lastY is the y where the next row goes; with startY 0 and rows 80 tall, rows sit at 0, -80
    /// and -160, leaving lastY at -240.
    /// </summary>
    public float lastY = 0;
    List<string> linesOfData = new List<string>();

    void Awake()
    {
        lastY = startY;
        // The original row is registered before loading, so loading reuses it for the first saved
        // row.
        clonedEntries.Add(entriesParent.GetChild(0).gameObject);  //original entry
        AttemptToLoadTableData();
    }

    public void CreateEntry()
    {
        // A clone copies row 0's current text, which is why its fields are cleared below.
        GameObject clone = Instantiate(entriesParent.GetChild(0).gameObject, entriesParent);
        clone.transform.GetChild(4).gameObject.SetActive(true);
        clonedEntries.Add(clone);
        RectTransform cloneRectTransf = clone.GetComponent<RectTransform>();
        // The layout is rebuilt first so rect.height is current before it moves lastY.
        LayoutRebuilder.ForceRebuildLayoutImmediate(cloneRectTransf);
        foreach (var field in clone.GetComponentsInChildren<TMP_InputField>())
        {
            field.text = "";
        }

        cloneRectTransf.anchoredPosition = new Vector2(0, lastY);
        lastY -= cloneRectTransf.rect.height;
        UpdatePanelHeight();
        // Clones already show child 4; at two rows the original row shows it too.
        if (clonedEntries.Count == 2)
        {
            entriesParent.GetChild(0).GetChild(4).gameObject.SetActive(true);
        }
    }

    public void DeleteEntry(GameObject entry)
    {
        clonedEntries.Remove(entry);
        Destroy(entry);
        // Re-stacking restarts from startY over the remaining rows; the removed entry is already
        // out of the list, so it is not measured.
        lastY = startY;

        foreach (GameObject obj in clonedEntries)
        {
            RectTransform rt = obj.GetComponent<RectTransform>();
            LayoutRebuilder.ForceRebuildLayoutImmediate(rt);
            rt.anchoredPosition = new Vector2(0, lastY);
            lastY -= rt.rect.height;
        }

        UpdatePanelHeight();
        print(clonedEntries.Count);
        // Invoke looks the method up by name, so renaming CheckIfItsTheLastEntry breaks it without
        // an error.
        Invoke("CheckIfItsTheLastEntry", 0.01f);
    }

    void CheckIfItsTheLastEntry()
    {
        if (clonedEntries.Count == 1)
        {
            entriesParent.GetChild(0).GetChild(4).gameObject.SetActive(false);
        }
    }

    void UpdatePanelHeight()
    {
        float totalHeight = 0;
        foreach (GameObject obj in clonedEntries)
        {
            RectTransform rt = obj.GetComponent<RectTransform>();
            LayoutRebuilder.ForceRebuildLayoutImmediate(rt);
            totalHeight += rt.rect.height;
        }
        // The panel is the summed row heights plus a fixed 250.
        totalHeight += 250f;
        entriesParentpanel.sizeDelta = new Vector2(entriesParentpanel.sizeDelta.x, totalHeight);
        if (Content_Container != null)
        {
            // Content_Container grows from its current height, so each call adds 10 +
            // contentExtraOffset again.
            Content_Container.sizeDelta = new Vector2(Content_Container.sizeDelta.x, Content_Container.sizeDelta.y + 10 + contentExtraOffset);
        }
    }

    private void OnDisable()
    {
        print("wwwwww");
        SaveData();
    }

    void SaveData()
    {
        // Cleared so repeated saves do not pile up rows.
        linesOfData.Clear();
        foreach (var entry in clonedEntries)
        {
            TMP_InputField[] inputs = entry.GetComponentsInChildren<TMP_InputField>();
            string line = "";

            foreach (var input in inputs)
            {
                // Cells are joined with '$' and rows with '|'; a typed '$', '|' or '\' is stored
                // escaped, so it comes back inside its own cell.
                line += EscapeCell(input.text) + "$"; // Delimiter inside a line
            }

            // TrimEnd strips every trailing '$', so a row whose last cells are empty saves fewer
            // cells.
            linesOfData.Add(line.TrimEnd('$')); // Remove last delimiter
        }

        int currentSceneIndex = UnityEngine.SceneManagement.SceneUtility.GetBuildIndexByScenePath(gameObject.scene.path);
        // SceneIndex and TableRawString are parallel lists: a scene's table sits at the same
        // position as its index.
        int entryIndex = ClassStoredDetails_Static.InputTablesData.SceneIndex.IndexOf(currentSceneIndex);

        if (entryIndex != -1)
        {
            ClassStoredDetails_Static.InputTablesData.TableRawString[entryIndex] = string.Join("|", linesOfData);
        }
        else
        {
            // Both lists get one item each so their positions stay aligned.
            ClassStoredDetails_Static.InputTablesData.SceneIndex.Add(currentSceneIndex);
            ClassStoredDetails_Static.InputTablesData.TableRawString.Add(string.Join("|", linesOfData));
        }
        ClassStoredDetails_Static.SaveClassFile();
    }

    void AttemptToLoadTableData()
    {
        int currentSceneIndex = UnityEngine.SceneManagement.SceneUtility.GetBuildIndexByScenePath(gameObject.scene.path);
        print("  $$$$$$" + currentSceneIndex + "$$$$$$$$");
        int entryIndex = ClassStoredDetails_Static.InputTablesData.SceneIndex.IndexOf(currentSceneIndex);
        if (entryIndex == -1)
        {
            // With nothing saved, lastY moves below the original row so the next created row goes
            // under it.
            lastY -= (entriesParent.GetChild(0) as RectTransform).rect.height;
            return;
        }

        // Escaped cells contain no raw '|', so "a$b|c" splits into rows "a$b" and "c"; an empty
        // saved string still gives one row.
        string[] linesOfData = ClassStoredDetails_Static.InputTablesData.TableRawString[entryIndex].Split('|');

        for (int i = 0; i < linesOfData.Length; i++)
        {
            GameObject clone;
            if (i < clonedEntries.Count)
            {
                clone = clonedEntries[i];
            }
            else
            {
                // Extra rows clone row 0, which already holds saved text; the loop below
                // overwrites every field.
                clone = Instantiate(clonedEntries[0], entriesParent);
                clone.transform.GetChild(4).gameObject.SetActive(true);
                clonedEntries.Add(clone);
            }

            TMP_InputField[] inputs = clone.GetComponentsInChildren<TMP_InputField>();
            string[] values = linesOfData[i].Split('$');

            // Fields past the saved values are emptied (a clone copies row 0's text); extra values
            // are ignored.
            for (int j = 0; j < inputs.Length; j++)
            {
                inputs[j].text = j < values.Length ? UnescapeCell(values[j]) : "";
            }

            RectTransform rt = clone.GetComponent<RectTransform>();
            LayoutRebuilder.ForceRebuildLayoutImmediate(rt);
            rt.anchoredPosition = new Vector2(0, lastY);
            lastY -= rt.rect.height;
        }
        UpdatePanelHeight();
        // Child 4 of the original row is hidden when it is the only row.
        if (clonedEntries.Count == 1) entriesParent.GetChild(0).GetChild(4).gameObject.SetActive(false); else entriesParent.GetChild(0).GetChild(4).gameObject.SetActive(true);
    }

    /// <summary>
    /// Backslashes are doubled first so the backslashes added for '$' and '|' are not doubled;
    /// "a$b\" becomes "a\db\\".
    /// </summary>
    static string EscapeCell(string text) => text.Replace("\\", "\\\\").Replace("$", "\\d").Replace("|", "\\p");

    /// <summary>
    /// Each backslash and the character after it are read as one pair: d gives '$', p gives '|',
    /// any other character stands for itself, so "a\db\\" gives "a$b\".
    /// </summary>
    static string UnescapeCell(string text) => Regex.Replace(text, @"\\(.)", m => m.Groups[1].Value == "d" ? "$" : m.Groups[1].Value == "p" ? "|" : m.Groups[1].Value);
}
