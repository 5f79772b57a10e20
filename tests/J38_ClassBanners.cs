/*
 * Checks that the class banner screen keeps its files on disk in step with what the user does.
 * Each class is one JSON line in SchoolClassesDetails.txt plus a file named after its crest, here
 * Lions, Eagles or Wolves by crest index 0, 1 or 2. Creating a class adds both, editing its crest
 * renames the file, and deleting it removes both. A fresh screen reads the list back, and Start
 * hands the chosen class to ClassStoredDetails_Static. Each test starts the program and only then
 * sets the data path, so every file the screen writes lands in School_Class_Data.
 */
using System.IO;
using System.Linq;
using BannerData;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class J38_ClassBanners
{
    static Reference.BannerScene Open()
    {
        Reference.BannerScene b = null;
        Host.Build(() => b = Reference.BuildClassBanners("Lions", "Eagles", "Wolves"));
        return b;
    }
    static string Dir => ClassStoredDetails_Static.SchoolClassDataPath;
    static string[] Lines() => File.ReadAllLines(Dir + "/SchoolClassesDetails.txt");
    /// <summary>
    /// Picks a crest and a colour by child index, types the nickname and confirms, then runs 1.1 s
    /// so the panel's closing has played out before the caller asserts.
    /// </summary>
    static void Create(Reference.BannerScene b, int crest, int colour, string nickname)
    {
        Host.Click(b.crests.GetChild(crest).gameObject);
        Host.Click(b.colours.GetChild(colour).gameObject);
        Host.Type(b.nickname, nickname);
        Host.Click(b.ok);
        Host.RunSeconds(1.1f);
    }

    [Fact]
    public void CreateEditDeleteAndStartAClassKeepTheClassFilesInStep()
    {
        Scenes.RegisterBuildList();
        Assert.True(Scenes.StartProgram());
        ClassStoredDetails_Static.SchoolClassDataPath = Application.persistentDataPath + "/School_Class_Data";
        var b = Open();
        // The banner list is null until the manager has read the stored classes, so the test waits
        // up to 5 s for that before pressing anything.
        Assert.True(Host.RunUntil(() => b.manager.AllTheExistingBanners != null, 5f));
        // With no class stored, the create panel opens by itself and offers no cancel.
        Assert.True(b.manager.CreateEditBannerPanel.activeSelf);  // no class yet: the create panel opens
        Assert.False(b.cancel.activeSelf);

        Create(b, 1, 2, "Room 5");
        Assert.Equal("Eagles", b.container.GetChild(0).GetComponentsInChildren<TMP_Text>()[0].text);
        // The line's fields are the crest index, the colour index and the nickname, in that order.
        Assert.Equal("{\"UserSelectedCrestIconIndex\":1,\"UserSelectedBannerColorIndex\":2,\"Nickname\":\"Room 5\"}", Lines().Single());
        // A new class file holds an empty table record; the leading byte-order mark is trimmed off
        // before comparing.
        Assert.Equal(JsonUtility.ToJson(new ClassForInputTableData()), File.ReadAllText(Dir + "/Eagles.txt").TrimStart('\uFEFF'));
        // Once a class uses a crest, that crest no longer takes clicks.
        Assert.False(b.crests.GetChild(1).GetComponent<UnityEngine.UI.RawImage>().raycastTarget);

        Host.Click(b.create);
        Create(b, 0, 0, "B");
        Assert.Equal(2, Lines().Length);
        Assert.True(b.edit.activeSelf && b.start.activeSelf);

        // a cancelled edit keeps the first class's crest taken: a new class can't pick it
        Host.Click(b.container.GetChild(0).GetChild(0).gameObject);
        Host.Click(b.edit);
        Host.Click(b.cancel);
        Host.RunSeconds(1.1f);
        Host.Click(b.create);
        Host.Click(b.crests.GetChild(1).gameObject);
        Host.Click(b.colours.GetChild(0).gameObject);
        Assert.False(b.ok.activeSelf);
        Host.Click(b.cancel);
        Host.RunSeconds(1.1f);

        // edit the first class: a new crest renames its file
        Host.Click(b.container.GetChild(0).GetChild(0).gameObject);
        Host.Click(b.edit);
        Host.Click(b.crests.GetChild(2).gameObject);
        Host.Click(b.ok);
        Host.RunSeconds(1.1f);
        Assert.False(File.Exists(Dir + "/Eagles.txt"));
        Assert.True(File.Exists(Dir + "/Wolves.txt"));
        // Only the crest index changes; the colour index 2 and the nickname stay, and the class
        // keeps the first line.
        Assert.Equal("{\"UserSelectedCrestIconIndex\":2,\"UserSelectedBannerColorIndex\":2,\"Nickname\":\"Room 5\"}", Lines()[0]);
        // The banner object is renamed to match its new crest.
        Assert.Equal("Wolves", b.container.GetChild(0).name);

        // delete the second class
        Host.Click(b.container.GetChild(1).GetChild(0).gameObject);
        Host.Click(b.delete);
        // Delete asks for confirmation first, in a single prompt.
        Assert.Equal(1, b.deleteHolder.childCount);
        Host.Click(b.confirmDelete);
        Host.RunSeconds(1f);
        Assert.False(File.Exists(Dir + "/Lions.txt"));
        Assert.Single(Lines());
        Assert.Equal(1, b.container.childCount);
        Assert.False(b.start.activeSelf);

        // the next run reads the list back; a lone class is selected and started
        Object.Destroy(b.manager.transform.root.gameObject);
        Host.Frame();
        b = Open();
        Assert.True(Host.RunUntil(() => b.container.childCount == 1 && b.start.activeSelf, 5f));
        // A banner's second text shows the nickname.
        Assert.Equal("Room 5", b.container.GetChild(0).GetComponentsInChildren<TMP_Text>()[1].text);
        Host.Click(b.start);
        // Start closes the banner screen and fills the class statics, and the main menu crest then
        // uses the same texture.
        Assert.False(b.manager.gameObject.activeSelf);
        Assert.Equal("Wolves", ClassStoredDetails_Static.CrestTexture.name);
        Assert.Equal("Room 5", ClassStoredDetails_Static.NickName);
        Assert.Same(ClassStoredDetails_Static.CrestTexture, b.mainMenuCrest.texture);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ANewClassDoesNotTakeTheLastClassesNickname()
    {
        Scenes.RegisterBuildList();
        Assert.True(Scenes.StartProgram());
        ClassStoredDetails_Static.SchoolClassDataPath = Application.persistentDataPath + "/School_Class_Data";
        var b = Open();
        Assert.True(Host.RunUntil(() => b.manager.AllTheExistingBanners != null, 5f));
        Create(b, 1, 2, "Room 5");
        Host.Click(b.create);
        Host.Click(b.crests.GetChild(0).gameObject);
        Host.Click(b.colours.GetChild(0).gameObject);
        Host.Click(b.ok);  // no nickname typed
        Host.RunSeconds(1.1f);
        // The second class is stored with an empty nickname, not the first class's "Room 5".
        Assert.Equal("{\"UserSelectedCrestIconIndex\":0,\"UserSelectedBannerColorIndex\":0,\"Nickname\":\"\"}", Lines()[1]);
        Assert.Empty(Host.Exceptions);
    }
}
