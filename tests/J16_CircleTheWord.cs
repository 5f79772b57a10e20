/*
 * Loads the Circle page and works its two circle groups. The first group keeps a single selection,
 * so a second tap moves it; the second group counts several. The test runs a group's own check and
 * its show-correct toggle, then the toolbar Check, which marks every group. A toolbar ShowAll
 * pressed twice first shows the answers and then brings back the learner's marks and the checked
 * state. Tap, Toolbar, SoundOf and LoadPage come from Exercises1 through the static using.
 */
using System.Linq;
using EngineHost;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Exercises1;

public class J16_CircleTheWord
{
    static Color Colour(CircleTheWord w) => w.GetComponent<Image>().color;
    /// <summary>
    /// These are the colours expected for right answers and for selections. The assertions that use
    /// them compare through ColorNear rather than exactly, while red and clear are compared
    /// exactly.
    /// </summary>
    static readonly Color Green = new Color(0, 0.8f, 0, 1), Blue = new Color(0, 0.4f, 0.8f, 1);

    [Fact]
    public void CircledWordsAreCheckedOneByOneAndAllShownAndRestored()
    {
        Scenes.RegisterBuildList();
        Assert.True(Scenes.StartProgram());
        Assert.True(LoadPage("Circle", BuildCirclePage));
        var comp = Object.FindFirstObjectByType<CircleComponent>();
        var (one, many) = (comp.CircleGroups[0], comp.CircleGroups[1]);
        // Number 1 and Number 2 are searched with inactive objects included, because the checks
        // below expect them to be switched off and on.
        var numbers = Enumerable.Range(1, 2).Select(i => Object.FindObjectsByType<TMPro.TMP_Text>(FindObjectsInactive.Include, FindObjectsSortMode.None).First(t => t.name == "Number " + i).gameObject).ToArray();

        Tap(one.Slots[0]); Tap(one.Slots[1]);          // single choice: "are" replaces "is"
        Tap(many.Slots[0]); Tap(many.Slots[2]);
        Assert.Equal(new[] { false, true, false }, one.Slots.Select(s => s.isSelected));
        Assert.Equal(Color.clear, Colour(one.Slots[0]));
        Assert.Equal(Blue, Colour(one.Slots[1]), new ColorNear());
        Assert.Equal(2, many.numberOfClickedSlots);

        Assert.Equal("Wrong", SoundOf(() => Tap(one.soloCheckButton)));  // "are" is wrong
        Assert.Equal(Color.red, Colour(one.Slots[1]));
        // A slot that was checked wrong no longer takes raycasts, so taps stop reaching it.
        Assert.False(one.Slots[1].GetComponent<Image>().raycastTarget);
        Tap(one.ShowCorrectButton.GetComponent<RawImage>());
        Assert.Equal(Color.clear, Colour(one.Slots[1]));
        Assert.Equal(Green, Colour(one.Slots[0]), new ColorNear());

        Assert.Equal("Wrong", SoundOf(() => Assert.True(Toolbar(UIButton.Check))));  // checks the other question too
        Assert.Equal(one.soloCheckButton.Wrong, one.soloCheckButton.myImage.texture);
        Assert.Equal(many.soloCheckButton.Correct, many.soloCheckButton.myImage.texture);
        Assert.Equal(new[] { Green, Color.clear, Green }, many.Slots.Select(Colour), new ColorNear());
        // The wait of 0.3 s lets the numbers settle before activeSelf is read. After this check
        // only the second question's number is on, because only that question is right.
        Host.RunSeconds(0.3f);
        Assert.Equal(new[] { false, true }, numbers.Select(n => n.activeSelf));

        Assert.True(Toolbar(UIButton.ShowAll));
        Assert.Equal(new[] { Green, Color.clear, Color.clear }, one.Slots.Select(Colour), new ColorNear());
        Host.RunSeconds(0.3f);
        Assert.True(numbers[0].activeSelf);

        Assert.True(Toolbar(UIButton.ShowAll));        // the learner's marks come back
        Assert.Equal(new[] { Color.clear, Color.red, Color.clear }, one.Slots.Select(Colour));
        Assert.True(Scenes.UIObjects.buttons[(int)UIButton.Check].GetComponent<MyUIToggle>().isToggled);
        Host.RunSeconds(0.3f);
        Assert.False(numbers[0].activeSelf);
        Assert.Empty(Host.Exceptions);
    }
}
