/*
 * Fills the word-list manager with nine lesson text assets and three sounds, opens the lessons
 * 6-10 reference page and checks the pop-up list. The checks cover English, Greek and picture text
 * per entry, Greek line layout, the per-word and column show/hide toggles, the speaker and the
 * picture panel. They also check that the list resets to its default view on another page.
 */
using System.Linq;
using EngineHost;
using Example;
using UnityEngine;
using Xunit;

public class J34_WordList
{
    [Fact]
    public void TheLessonsWordsFillTheListWithSoundsPicturesAndShowHideToggles()
    {
        Scenes.RegisterBuildList();
        int page = Host.RegisterScene(Scenes.LessonFolder + "Lessons_6-10.unity", () => Reference.BuildReferencePage("Lessons 6-10", null, null));
        Assert.True(Scenes.StartProgram());
        var gm = Scenes.UIObjects.gameMaster;
        var popUps = gm.GetComponent<PopUpCanvasesController>();
        var list = popUps.wordListManager;
        // Only list 7 has real lines, each split on '$' into English, Greek and picture text. An
        // empty third field, as for dog, means no picture button.
        list.wordsData.EnglishGreekTextLessonList = Enumerable.Range(0, 9).Select(i => new TextAsset(i == 7
            ? "cat$γάτα$a small pet\r\ndog$σκύλος$\r\nbus$ένα μεγάλο κόκκινο λεωφορείο που πηγαίνει στην πόλη$a red bus\r\n" : "word$λέξη$") { name = "L" + i }).ToArray();
        var sounds = new[] { "cat", "dog", "bus" }.Select(w => UI.Clip(w, 1f)).ToArray();
        // Sounds are keyed by list and line number counted from 1, so L7-2 is dog's clip.
        for (int i = 0; i < 3; i++) Host.RegisterAsset("L7-" + (i + 1), sounds[i]);

        gm.LoadSceneById(page);
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        list.AttemptToLoadWordListTextAsset(1);  // lesson 2 of the lessons 6-10 index: word list 7
        Assert.True(Scenes.UIObjects.buttons[(int)UIButton.WordList].GetComponent<IInteractiveButton>().isActive());

        popUps.ShowAndHidePopUpPanels(2);
        Host.Frames(5);
        var e = list.WordListEntries;
        Assert.Equal(new[] { "cat", "dog", "bus" }, e.Take(3).Select(x => x.EnglishText.text));
        Assert.Equal("σκύλος", e[1].GreekText.text);
        // A fourth entry exists but stays inactive, since the list has only three words.
        Assert.False(e[3].gameObject.activeSelf);
        Assert.True(e[0].pictureButton.activeSelf);
        Assert.False(e[1].pictureButton.activeSelf);  // no picture text
        Assert.Equal(Color.clear, e[0].GreekText.color);  // Greek starts hidden
        Assert.Equal(1f, e[0].EnglishText.alpha);
        int lines = e[2].GreekText.textInfo.lineCount;
        Assert.True(lines > 1);
        // Each Greek line past the first moves the text up 19.3 from -45. At three lines that is
        // -45 + 38.6 = -6.4.
        Assert.Equal(-45f + 19.3f * (lines - 1), e[2].GreekText.rectTransform.anchoredPosition.y, 3);

        Host.Click(e[0].transform.GetChild(2).gameObject);  // hide one English word
        Assert.Equal(0f, e[0].EnglishText.alpha);
        Host.Click(popUps.PopUpCanvases[2].transform.Find("GreekColumnShowAll").gameObject);  // show every Greek word
        Assert.True(list.greekToggle.isShow);
        Assert.True(e.Take(3).All(x => x.GreekText.color == Color.black));

        Host.Click(e[1].transform.GetChild(1).gameObject);  // speaker
        Assert.Same(sounds[1], Host.PlayedOneShots.Last().clip);

        Host.Click(e[0].pictureButton);
        Host.RunSeconds(0.5f);
        Assert.Equal("a small pet", list.ImageOfText.text);
        // 670 is the blinds height with a picture open, and 50.2 is the height once it is closed.
        Assert.Equal(670f, list.Blinds.sizeDelta.y, 3);
        Assert.Same(e[0].pictureButton.transform, list.PhotoGlow.transform.parent);
        Host.Click(e[0].pictureButton);  // the same picture again closes it
        Host.RunSeconds(0.5f);
        Assert.Equal(50.2f, list.Blinds.sizeDelta.y, 3);

        popUps.ShowAndHidePopUpPanels(2);
        gm.LoadSceneById(3);  // on another page the list opens in its default view
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        // Reopened after the page change, the hidden English word and the shown Greek column are
        // back to their defaults.
        popUps.ShowAndHidePopUpPanels(2);
        Assert.Equal(1f, e[0].EnglishText.alpha);
        Assert.Equal(Color.clear, e[2].GreekText.color);
        Assert.False(list.greekToggle.isShow);
        Assert.Empty(Host.Exceptions);
    }
}
