/*
 * Exercises the word search screen end to end through the host. Each test registers a reference
 * page and starts the program, replaces the word list with an in-memory TextAsset, opens the word
 * search and types a filter. It then hovers over and clicks links in the result text blocks and
 * checks the meaning panel and the speaker's clip. LinkPoint and Words read the TMP textInfo of a
 * block, so each read comes after at least one Host.Frame. The first test also switches to the
 * letter and lesson tabs and checks the lists they load.
 */
using System.Linq;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class J35_WordSearch
{
    /// <summary>Screen point over the first letter of a link (overlay canvas: world units are screen pixels).</summary>
    static Vector2 LinkPoint(TMP_Text t, int link)
    {
        // The link's first character index selects that letter's characterInfo, and the midpoint
        // of its bottomLeft and topRight corners is the letter's centre in the text's local space.
        var c = t.textInfo.characterInfo[t.textInfo.linkInfo[link].linkTextfirstCharacterIndex];
        return t.rectTransform.TransformPoint((c.bottomLeft + c.topRight) / 2);
    }
    /// <summary>
    /// Returns the link texts in link order, so the assertions check the order of the shown words
    /// as well as which words appear.
    /// </summary>
    static string[] Words(TMP_Text t) => Enumerable.Range(0, t.textInfo.linkCount).Select(i => t.textInfo.linkInfo[i].GetLinkText()).ToArray();

    [Fact]
    public void TypedLetteredAndLessonListsAndAClickedWordShowsItsMeaningAndSound()
    {
        Scenes.RegisterBuildList();
        int page = Host.RegisterScene(Scenes.LessonFolder + "Words.unity", () => Reference.BuildReferencePage("Words", null, null));
        Assert.True(Scenes.StartProgram());
        var gm = Scenes.UIObjects.gameMaster;
        var ws = gm.wordSearchManager;
        // Each line holds '$'-separated fields: the marked-up English word, the Greek word, a
        // caption and a sound asset name. The bed and dog lines have empty captions, and the lines
        // are joined with a bare "\n".
        ws.CompleteWordList = new TextAsset(string.Join("\n", "<b>bag</b>$τσάντα$a school bag$bag_snd", "<b>bed</b>$κρεβάτι$$bed_snd",
            "<b>cake</b>$κέικ$a birthday cake$cake_snd", "<b>car</b>$αυτοκίνητο$a red car$car_snd", "<b>cat</b>$γάτα$a black cat$cat_snd", "<b>dog</b>$σκύλος$$dog_snd"));
        // Builds seven lesson assets named L0 to L6. Only L1 holds two words (moon and star, with
        // "\r\n" line ends); every other lesson holds a single "sun" line.
        gm.GetComponent<PopUpCanvasesController>().wordListManager.wordsData.EnglishGreekTextLessonList = Enumerable.Range(0, 7)
            .Select(i => new TextAsset(i == 1 ? "<b>moon</b>$φεγγάρι$the moon at night\r\nstar$αστέρι\r\n" : "sun$ήλιος$") { name = "L" + i }).ToArray();
        var car = UI.Clip("car", 1f);
        // Only car's sound is registered, so the speaker check below can only pass with this exact
        // clip.
        Host.RegisterAsset("car_snd", car);
        Assert.True(Navigation.Load(page));
        Host.Click(Scenes.UIObjects.buttons[(int)UIButton.WordSearch]);

        // "ca" keeps cake, car and cat and drops bag, bed and dog.
        Host.Type(ws.wordInput, "ca");
        Host.Frame();
        var block = ws.WordSearchBlocks[0].GetComponent<TMP_Text>();
        Assert.Equal(new[] { "cake", "car", "cat" }, Words(block));

        // Link index 1 is "car", the block's second link.
        var point = LinkPoint(block, 1);
        Host.MovePointer(point);  // hovering marks the word
        Host.RunSeconds(0.15f);
        // Hovering recolours the link's markup. The expected link id is 2 even though the link
        // index is 1.
        Assert.Contains("<color=blue><link=2>", block.text);
        Host.Click(point);
        // The English field is shown as stored, with its <b> tags; the Greek text and caption come
        // from the second and third fields.
        Assert.Equal("<b>car</b>", ws.englishText.text);
        Assert.Equal("αυτοκίνητο", ws.greekText.text);
        Assert.Equal("a red car", ws.ImageStringTMP.text);
        Assert.True(ws.speaker.gameObject.activeSelf);
        Host.Click(ws.speaker.gameObject);
        Host.Frames(3);
        // Three frames after the speaker click, the audio source holds the clip registered under
        // car's sound name.
        Assert.Same(car, ws.audioSource.clip);
        Assert.True(ws.audioSource.isPlaying);

        var tabs = ws.TabSystemForWordSearch.Tabs;
        Host.Click(tabs[(int)WordSearchTab.Letter].gameObject);
        Host.Click(ws.AlphabetStrip.GetChild(1).gameObject);  // B
        Host.Frame();
        Assert.Equal(new[] { "bag", "bed" }, Words(block));
        // Loading a new list clears the English text of the meaning panel.
        Assert.Equal("", ws.englishText.text);

        Host.Click(tabs[(int)WordSearchTab.Lesson].gameObject);
        // The lesson tab hides the scroll area until a lesson button is pressed.
        Assert.False(ws.scrollArea.activeSelf);
        Host.Click(ws.SelectByLessonButtonsContainer.transform.GetChild(1).gameObject);
        Host.Frame();
        Assert.True(ws.scrollArea.activeSelf);
        Assert.Equal("L1", ws.ModuleLessonLabel.GetComponent<TMP_Text>().text);
        Assert.Equal(new[] { "moon", "star" }, Words(block));
        // Sound paths are formed from the lesson's name and the word's 1-based position in it.
        Assert.Equal(new[] { "L1-1", "L1-2" }, ws.CurrentListEntries.Select(x => x.soundPath));

        Host.Click(tabs[(int)WordSearchTab.Letter].gameObject);  // back to the lesson tab: each unit's buttons show and load its own lessons
        Host.Click(tabs[(int)WordSearchTab.Lesson].gameObject);
        var units = Object.FindFirstObjectByType<UnitSelectorForWordSearch>();
        foreach (int unit in new[] { 1, 2 })
        {
            Host.Click(units.transform.GetChild(unit).gameObject);
            // Each unit's five buttons are labelled "Lesson u.1" to "Lesson u.5", where u is that
            // unit.
            Assert.Equal(Enumerable.Range(1, 5).Select(l => $"Lesson {unit}.{l}"), units.lessonsButtonsText.Select(t => t.text));
        }
        Host.Click(ws.SelectByLessonButtonsContainer.transform.GetChild(1).gameObject);
        // With unit 2 chosen, the same second button that loaded L1 earlier now loads L6.
        Assert.Equal("L6", ws.ModuleLessonLabel.GetComponent<TMP_Text>().text);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AWordListWithWindowsLineEndsPlaysTheFirstWordOfTheSecondBlock()
    {
        Scenes.RegisterBuildList();
        int page = Host.RegisterScene(Scenes.LessonFolder + "Words.unity", () => Reference.BuildReferencePage("Words", null, null));
        Assert.True(Scenes.StartProgram());
        var ws = Scenes.UIObjects.gameMaster.wordSearchManager;
        // The format pads the words to three digits (word000 to word104) but leaves the sound
        // names unpadded (snd0 to snd104). The "\r\n" joins check that the line ends do not stay
        // attached to the sound names, or "snd100" would not resolve.
        ws.CompleteWordList = new TextAsset(string.Join("\r\n", Enumerable.Range(0, 105).Select(i => $"word{i:000}$λέξη{i}$picture {i}$snd{i}")));
        var clip = UI.Clip("word100", 1f);
        Host.RegisterAsset("snd100", clip);
        Assert.True(Navigation.Load(page));
        Host.Click(Scenes.UIObjects.buttons[(int)UIButton.WordSearch]);
        Host.Type(ws.wordInput, "word");
        // Twenty frames give the text blocks time to fill; word100 is the first link of the second
        // block.
        Host.Frames(20);
        var (first, second) = (ws.WordSearchBlocks[0].GetComponent<TMP_Text>(), ws.WordSearchBlocks[1].GetComponent<TMP_Text>());
        var point = LinkPoint(first, 0);
        Host.MovePointer(point);
        Host.RunSeconds(0.15f);
        Host.Click(point);
        Assert.Equal("word000", ws.englishText.text);
        // 120 wheel steps bring the second block into view before its link position is read.
        for (int i = 0; i < 120; i++) Host.ScrollAt(Host.ScreenPointOf(ws.scrollArea), new Vector2(0, -1));  // down to the second block
        point = LinkPoint(second, 0);
        Host.MovePointer(point);
        Host.RunSeconds(0.15f);
        Host.Click(point);
        // Comparing one tuple checks the English and Greek fields together.
        Assert.Equal(("word100", "λέξη100"), (ws.englishText.text, ws.greekText.text));
        Host.Click(ws.speaker.gameObject);
        Host.Frames(3);
        Assert.Same(clip, ws.audioSource.clip);
        Assert.True(ws.audioSource.isPlaying);
        Assert.Empty(Host.Exceptions);
    }
}
