/*
 * Checks that the rows typed into a lesson's table are saved in the selected class's file when the
 * page is left. They come back only when that class is selected again. SelectClass sets the static
 * class details and creates the class file, and Load opens a scene by index and waits for its
 * loading page to finish. In the stored string, "|" separates rows and "$" separates cells.
 */
using System.IO;
using System.Linq;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class J39_ClassInputTable
{
    static Transform Rows() => Object.FindFirstObjectByType<InputTableManager>().entriesParent;
    static TMP_InputField Cell(int row, int cell) => Rows().GetChild(row).GetComponentsInChildren<TMP_InputField>()[cell];
    /// <summary>
    /// Returns only once SceneDetails reports the loading page complete, waiting at most 5 s.
    /// </summary>
    static void Load(int index)
    {
        Scenes.UIObjects.gameMaster.LoadSceneById(index);
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
    }
    static void SelectClass(string crest)
    {
        ClassStoredDetails_Static.BannerSelected(UI.Texture(crest), Color.red, crest + " class");
        BannerData.ClassBannersManager.CreateAClassTXT(crest);
    }

    [Fact]
    public void RowsTypedInAPageAreSavedForTheClassAndComeBackWithIt()
    {
        Scenes.RegisterBuildList();
        int table = Host.RegisterScene(Scenes.LessonFolder + "Class table.unity", Reference.BuildTablePage);
        Assert.True(Scenes.StartProgram());
        string dir = ClassStoredDetails_Static.SchoolClassDataPath = Application.persistentDataPath + "/School_Class_Data";
        Directory.CreateDirectory(dir);
        SelectClass("Lions");

        Load(table);
        Host.Type(Cell(0, 0), "go"); Host.Type(Cell(0, 1), "went"); Host.Type(Cell(0, 3), "πάω");
        var add = Object.FindObjectsByType<RectTransform>(FindObjectsSortMode.None).First(t => t.name == "AddRow").gameObject;
        Host.Click(add);
        Assert.True(Host.UIObjectAt(Host.ScreenPointOf(Cell(0, 0).gameObject)).transform.IsChildOf(Rows().GetChild(0)));  // the new row goes below row 0
        Host.Type(Cell(1, 0), "see"); Host.Type(Cell(1, 2), "seen|$");
        Host.Click(add);
        Host.Type(Cell(2, 0), "drop me");
        // Child 4 of a row is its delete button; this removes the third row.
        Host.Click(Rows().GetChild(2).GetChild(4).gameObject);
        Host.RunSeconds(0.1f);
        Assert.Equal(2, Rows().childCount);
        // With two rows, the delete button shows; with a single row, it stays hidden.
        Assert.True(Rows().GetChild(0).GetChild(4).gameObject.activeSelf);

        Load(3);  // leaving the page saves its table in the class file
        var saved = JsonUtility.FromJson<ClassForInputTableData>(File.ReadAllText(dir + "/Lions.txt").TrimStart('\uFEFF'));
        // SceneIndex and TableRawString are parallel arrays, one entry per saved page.
        Assert.Equal(new[] { table }, saved.SceneIndex);
        // A "|" or "$" typed inside a cell is stored as \p or \d, so "seen|$" becomes seen\p\d.
        Assert.Equal(new[] { "go$went$$πάω|see$$seen\\p\\d" }, saved.TableRawString);

        SelectClass("Eagles");  // another class starts with an empty table
        Load(table);
        Assert.Equal(1, Rows().childCount);
        Assert.Equal("", Cell(0, 0).text);
        Assert.False(Rows().GetChild(0).GetChild(4).gameObject.activeSelf);

        Load(3);
        // Selecting Lions again without creating its file again keeps the table saved earlier.
        ClassStoredDetails_Static.BannerSelected(UI.Texture("Lions"), Color.red, "Lions class");
        Load(table);
        Assert.Equal(2, Rows().childCount);
        // The escaped cell comes back as typed, and the empty cells stay empty.
        Assert.Equal(new[] { "see", "", "seen|$", "" }, Rows().GetChild(1).GetComponentsInChildren<TMP_InputField>().Select(f => f.text));
        Assert.Equal("went", Cell(0, 1).text);
        Assert.Empty(Host.Exceptions);
    }
}
