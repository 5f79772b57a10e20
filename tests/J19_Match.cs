/*
 * Two tests run the Match page with two sender dots and two receiver dots. The first links dots in
 * both tap orders and checks one line on its own. It then relinks so that old links break, and
 * runs the toolbar Check and a pair of ShowAll presses. The second links two pairs a few frames
 * apart and expects both lines to reach full length. linkedID holds the index of the partner, or
 * -1 when a dot is unlinked.
 */
using System.Linq;
using EngineHost;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Exercises1;

public class J19_Match
{
    /// <summary>
    /// Waits 0.35 s after each tap so a new line has finished growing before the next tap.
    /// </summary>
    static void TapDot(MatchDot d) { Tap(d); Host.RunSeconds(0.35f); }
    static Color LineColour(MatchDot d) => d.lineConnected.GetComponent<Image>().color;

    [Fact]
    public void LinesAreDrawnRelinkedCheckedAndTheAnswersShown()
    {
        Scenes.RegisterBuildList();
        Assert.True(Scenes.StartProgram());
        Assert.True(LoadPage("Match", () => BuildMatchPage(2)));
        var logic = Object.FindFirstObjectByType<MatchLogic>();
        var (s0, s1, r0, r1) = (logic.Senders[0], logic.Senders[1], logic.Receivers[0], logic.Receivers[1]);

        TapDot(s0); TapDot(r1);                         // sender then receiver
        TapDot(r0); TapDot(s1);                         // receiver then sender
        // s0 is now linked to r1 and s1 to r0, so both links are wrong; the Wrong sound below
        // depends on that.
        Assert.Equal((1, 0), (s0.linkedID, s1.linkedID));
        Assert.Equal(2, logic.Lines.Count);
        Assert.Equal(2, logic.NumberOfSlotsActive);
        // The length is only bounded, not exact, because it follows the dots' positions on the
        // page.
        Assert.InRange(((RectTransform)s0.lineConnected.transform).sizeDelta.x, 200, 700);

        Assert.Equal("Wrong", SoundOf(() => Tap(s0.soloCheckButton)));
        Assert.Equal(Color.red, LineColour(s0));
        Assert.False(s0.GetComponent<Image>().raycastTarget);
        Tap(s0.soloCheckButton);                        // unchecked: the link can be changed again
        Assert.Equal(Color.black, LineColour(s0));

        // Linking s0 to r0 frees r1 from s0 and takes r0 from s1, so just one line is left.
        TapDot(s0); TapDot(r0);                         // breaks both old links
        Assert.Equal((0, -1, -1), (s0.linkedID, s1.linkedID, r1.linkedID));
        Assert.Single(logic.Lines);
        TapDot(s1); TapDot(r1);

        Assert.Equal("Right", SoundOf(() => Assert.True(Toolbar(UIButton.Check))));
        // Both pairs now match by index, so the check sounds Right and both lines turn green.
        Assert.Equal(logic.ValrirexGreen, LineColour(s0));
        Assert.Equal(logic.ValrirexGreen, LineColour(s1));
        Assert.Equal(2, logic.NumberOfSlotsChecked);

        Assert.True(Toolbar(UIButton.ShowAll));
        Assert.False(logic.LineContainer.gameObject.activeSelf);
        Assert.Equal(2, logic.ShowAllLinesContainer.childCount);
        Assert.All(logic.ShowAllLinesContainer.GetComponentsInChildren<Image>(), i => Assert.Equal(logic.ValrirexGreen, i.color));

        Assert.True(Toolbar(UIButton.ShowAll));
        Assert.True(logic.LineContainer.gameObject.activeSelf);
        Assert.Equal(0, logic.ShowAllLinesContainer.childCount);
        Assert.True(Scenes.UIObjects.buttons[(int)UIButton.Check].GetComponent<MyUIToggle>().isToggled);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TwoPairsLinkedQuicklyBothGetTheirFullLines()
    {
        Scenes.RegisterBuildList();
        Assert.True(Scenes.StartProgram());
        Assert.True(LoadPage("Match", () => BuildMatchPage(2)));
        var logic = Object.FindFirstObjectByType<MatchLogic>();
        var (s0, s1, r0, r1) = (logic.Senders[0], logic.Senders[1], logic.Receivers[0], logic.Receivers[1]);

        // Only three frames pass before the second pair is tapped, while the first line is still
        // growing. Both lines must still end at 600.
        Tap(s0); Tap(r0); Host.Frames(3);               // the next pair while the first line still grows
        Tap(s1); Tap(r1); Host.RunSeconds(0.5f);
        Assert.Equal(600, ((RectTransform)s0.lineConnected.transform).sizeDelta.x, 1f);
        Assert.Equal(600, ((RectTransform)s1.lineConnected.transform).sizeDelta.x, 1f);
        Assert.Empty(Host.Exceptions);
    }
}
