/*
 * Draws a pen line, a hide panel, a text box and a notepad stroke on a board page, then checks two
 * ways back to them. The first is leaving and returning, which goes through per-page PNG files in
 * a TempSave folder. The second is a named save that writes an XML file plus a folder of page
 * images and is loaded from the file list. Both ways are judged by the same AssertPageIsBack
 * checks.
 */
using System.IO;
using System.Linq;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class J31_SaveAndLoad
{
    /// <summary>
    /// Matches by name prefix and yields null when nothing matches, so it can both find restored
    /// items and confirm their absence.
    /// </summary>
    static Transform Item(Whiteboard.Board b, string name) =>
        b.drawable.scrollableRawImage.transform.Cast<Transform>().SingleOrDefault(t => t.name.StartsWith(name));

    [Fact]
    public void LeavingTheBoardStoresThePageAndASavedBookLoadsBack()
    {
        var b = J27_Drawing.OpenBoardPage();
        // This is kept before leaving, since the stored and saved file names start with this build
        // index.
        int page = SceneDetails.CurrentSceneBuildIndex;
        var d = b.drawable;
        Color32 red = d.PenColor;
        Host.Click(b["Pen"]);
        Host.Drag(new Vector2(300, 800), new Vector2(600, 800), 6);
        var line = J27_Drawing.Ink(d.scrollableTexture, red);
        Host.Click(b["Hide"]);
        Host.Drag(new Vector2(1200, 900), new Vector2(1500, 700), 4);
        Host.Click(b["Text"]);
        Host.Drag(new Vector2(200, 400), new Vector2(500, 250), 4);
        Host.Type(Item(b, "TextPanel").GetChild(1).GetComponent<TMP_InputField>(), "Homework");
        Host.Click(b["NotePad"]);
        Host.Click(b["Pen"]);
        Host.Drag(new Vector2(400, 300), new Vector2(1000, 300), 4);
        int notes = J27_Drawing.Ink(d.notePadTexture, red).count;

        // Leaving the board stores the page; coming back to it rebuilds it.
        Host.Click(b["Mouse_button"]);
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 1f));  // the store takes a frame per part
        string temp = Application.persistentDataPath + "/TempSave/";
        Assert.True(File.Exists(temp + page + "-Scrollable.png") && File.Exists(temp + page + "-np-0.png"));
        // On the next page no hide panel is found, so the panel belongs to its own page and is not
        // left on screen.
        Scenes.UIObjects.gameMaster.LoadSceneById(page + 1);
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        Host.Frames(4);
        Assert.Null(Item(b, "HidePanel"));
        Scenes.UIObjects.gameMaster.LoadSceneById(page);
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        Host.Frames(4);
        void AssertPageIsBack()
        {
            Assert.Equal(line, J27_Drawing.Ink(d.scrollableTexture, red));
            Assert.Equal(new Vector2(300, 200), ((RectTransform)Item(b, "HidePanel")).sizeDelta);
            Assert.Equal("Homework", Item(b, "TextPanel").GetChild(0).GetComponent<TMP_Text>().text);
        }
        AssertPageIsBack();
        // The notepad page comes back too, and its undo history starts from what was loaded.
        Host.Click(b["NotePad"]);
        Assert.Equal(notes, J27_Drawing.Ink(d.notePadTexture, red).count);
        Host.Click(b["Pen"]);
        Host.Drag(new Vector2(400, 700), new Vector2(1000, 700), 4);
        Host.Click(b["Undo"]);
        // Undo lands on the loaded notepad count, not on an empty page, so the restored image is
        // the start of the history.
        Assert.Equal(notes, J27_Drawing.Ink(d.notePadTexture, red).count);
        Host.Click(b["NotePad"]);

        // Saved under a name, erased, loaded back from the file by picking its name in the list.
        Host.Click(b["Save"]);
        Host.Type(b.fileName, "Lesson 1");
        Host.Click(b["OK"]);
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 2f));
        string saved = Application.persistentDataPath + "/Saved Files/Lesson 1";
        // The save writes Lesson 1.xml beside a Lesson 1 folder that holds the page images under
        // the same names as the temporary store.
        Assert.True(File.Exists(saved + ".xml") && File.Exists(saved + "/" + page + "-Scrollable.png"));
        Host.Click(b["EraseAll"]);
        Host.Frame();
        Assert.Equal(0, J27_Drawing.Ink(d.scrollableTexture, red).count);
        Assert.Null(Item(b, "HidePanel"));
        Host.Click(b["Load"]);
        // Only one file has been saved here, so the first list entry is Lesson 1. Picking it fills
        // the file name box.
        Host.Click(b.saveLoad.fileListContainer.GetChild(0).gameObject);
        Assert.Equal("Lesson 1", b.fileName.text);
        Host.Click(b["OK"]);
        Host.Frames(5);
        AssertPageIsBack();
        Assert.Empty(Host.Exceptions);
    }
}
