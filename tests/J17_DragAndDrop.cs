/*
 * Checks the drag-and-drop exercise, in which answer buttons are placed into the slots of
 * sentences. Each test builds a fresh page through Open, choosing tap-tap or dragging, then checks
 * placing answers, the solo and toolbar checks, show-all, how many times each answer may be used,
 * and grouping. Slots and buttons are read back through their first child's text and through the
 * logic's counters.
 */
using System.Linq;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Exercises1;

public class J17_DragAndDrop
{
    /// <summary>
    /// In correct, each inner array belongs to one sentence and gives, for each of its slots, the
    /// index in words of the answer that belongs there. The tap-tap setting is written to the
    /// settings component before the page is loaded.
    /// </summary>
    static DragAndDropLogic Open(string[] words, int[][] correct, bool onlyOne, bool dontAllowSame = false, bool tapTap = true)
    {
        Scenes.RegisterBuildList();
        Assert.True(Scenes.StartProgram());
        Scenes.UIObjects.gameMaster.GetComponent<SettingsManager>().isTapTap = tapTap;
        Assert.True(LoadPage("DragAndDrop", () => BuildDragAndDropPage(words, correct, onlyOne, dontAllowSame)));
        return Object.FindFirstObjectByType<DragAndDropLogic>();
    }
    /// <summary>
    /// Slots and buttons both show their answer in the TMP_Text on their first child.
    /// </summary>
    static TMP_Text Text(GameObject slotOrButton) => slotOrButton.transform.GetChild(0).GetComponent<TMP_Text>();
    /// <summary>
    /// The colour a right answer is expected to take; it is compared with a tolerance through
    /// ColorNear.
    /// </summary>
    static readonly Color Green = new Color(0.129f, 0.592f, 0.247f, 1);

    [Fact]
    public void TapTapAnswersAreCheckedShownAndRestored()
    {
        // The one sentence wants "is" in slot 1 and "are" in slot 2; with onlyOne, a button that
        // has been placed once is disabled.
        var logic = Open(new[] { "is", "are", "am" }, new[] { new[] { 0, 1 } }, onlyOne: true);
        var comp = logic.dragAndDropComponents[0];
        var (slot1, slot2) = (comp.slots[0], comp.slots[1]);
        var (isB, areB, amB) = (logic.Buttons[0], logic.Buttons[1], logic.Buttons[2]);

        Tap(areB.transform); Tap(slot2.transform);
        Tap(amB.transform); Tap(slot1.transform);
        Assert.Equal(("am", "are"), (Text(slot1).text, Text(slot2).text));
        Assert.False(areB.GetComponent<DragAndDropButton>().isEnabled || amB.GetComponent<DragAndDropButton>().isEnabled);
        Assert.Equal(2, logic.NumberOfSlotsActive);

        // The slot check tests slot 1 alone: it holds "am" where "is" belongs.
        Assert.Equal("Wrong", SoundOf(() => Tap(comp.soloCheckButtons[0])));
        Assert.Equal(Color.red, Text(slot1).color);
        Tap(comp.soloCheckCorrectButtons[0].transform);   // shows the right answer in place
        Assert.Equal("is", Text(slot1).text);

        // The toolbar check puts the learner's "am" back in place of the correct answer shown
        // above and marks it red again, while slot 2's "are" is right.
        Assert.Equal("Wrong", SoundOf(() => Assert.True(Toolbar(UIButton.Check))));
        Assert.Equal(("am", Color.red), (Text(slot1).text, Text(slot1).color));
        Assert.Equal(Green, Text(slot2).color, new ColorNear());
        Assert.Equal(comp.soloCheckButtons[1].Correct, comp.soloCheckButtons[1].myImage.texture);

        Assert.True(Toolbar(UIButton.ShowAll));
        Assert.Equal(("is", "are"), (Text(slot1).text, Text(slot2).text));
        Assert.False(slot1.GetComponent<Image>().raycastTarget || amB.GetComponent<Image>().raycastTarget);

        // A second ShowAll press puts the learner's answers back; "is" was never placed, so it
        // stays enabled, while "am" stays disabled.
        Assert.True(Toolbar(UIButton.ShowAll));
        Assert.Equal(("am", Color.red), (Text(slot1).text, Text(slot1).color));
        Assert.True(isB.GetComponent<DragAndDropButton>().isEnabled);
        Assert.False(amB.GetComponent<DragAndDropButton>().isEnabled);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AnAnswerMovedNextToTheSameAnswerIsRefused()
    {
        // Two sentences want a-b and b-a. onlyOne is off, so "a" can go into two slots, and
        // dontAllowSame refuses an answer in a sentence that already holds it.
        var logic = Open(new[] { "a", "b" }, new[] { new[] { 0, 1 }, new[] { 1, 0 } }, onlyOne: false, dontAllowSame: true, tapTap: false);
        var (first, second) = (logic.dragAndDropComponents[0], logic.dragAndDropComponents[1]);
        var a = logic.Buttons[0];
        Host.Drag(a, Host.ScreenPointOf(first.slots[1])); Host.Frames(2);
        Host.Drag(a, Host.ScreenPointOf(second.slots[0])); Host.Frames(2);

        // "a" is already in the other slot of that sentence: the dragged slot keeps and shows it
        Host.Drag(second.slots[0], Host.ScreenPointOf(first.slots[0])); Host.Frames(3);
        Assert.Equal(-1, first.slots[0].GetComponent<DragAndDropSlot>().selectedID);
        Assert.Equal(("", "a"), (Text(first.slots[0]).text, Text(second.slots[0]).text));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void DraggedOutOfItsSlotAnAnswerCanBeUsedOnlyAsOftenAsThereAreSlots()
    {
        // One sentence with two slots, so "a" may be placed twice at most.
        var logic = Open(new[] { "a", "b" }, new[] { new[] { 0, 1 } }, onlyOne: false, tapTap: false);
        var comp = logic.dragAndDropComponents[0];
        var a = logic.Buttons[0];
        Vector2 To(GameObject go) => Host.ScreenPointOf(go);
        Host.Drag(a, To(comp.slots[0])); Host.Frames(2);
        Host.Drag(a, To(comp.slots[1])); Host.Frames(2);
        Assert.Equal(("a", "a"), (Text(comp.slots[0]).text, Text(comp.slots[1]).text));
        Assert.False(a.GetComponent<DragAndDropButton>().isEnabled);   // used in both slots

        Host.Drag(comp.slots[1], new Vector2(960, 900)); Host.Frames(3);   // dropped on no slot: given back
        Assert.Equal(-1, comp.slots[1].GetComponent<DragAndDropSlot>().selectedID);
        // Clearing the slot brings the use count for "a" down from 2 to 1, so the button is
        // enabled again.
        Assert.Equal(1, logic.buttonUsageCounter[0]);
        Assert.True(a.GetComponent<DragAndDropButton>().isEnabled);

        Host.Drag(a, To(comp.slots[1])); Host.Frames(2);
        Assert.Equal("a", Text(comp.slots[1]).text);
        Assert.False(a.GetComponent<DragAndDropButton>().isEnabled);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void InGroupsAnAnswerCanBeUsedOnceInEachGroup()
    {
        var logic = Open(new[] { "a", "b" }, new[] { new[] { 0, 1 }, new[] { 0, 1 } }, onlyOne: false);
        // Both sentences want a-b, and each button is allowed in both groups.
        logic.CheckByGroups = true; logic.numberOfGroups = 2;   // each sentence is a group; both answers fit both
        for (int c = 0; c < 2; c++)
            foreach (var s in logic.dragAndDropComponents[c].slots) s.GetComponent<DragAndDropSlot>().GroupID = c;
        foreach (var b in logic.Buttons) b.GetComponent<DragAndDropButton>().GroupID.AddRange(new[] { 0, 1 });
        var (first, second) = (logic.dragAndDropComponents[0], logic.dragAndDropComponents[1]);
        var (a, b2) = (logic.Buttons[0], logic.Buttons[1]);

        Tap(a.transform); Tap(first.slots[0].transform);
        Tap(a.transform); Tap(second.slots[0].transform);
        Assert.False(a.GetComponent<DragAndDropButton>().isEnabled);   // used once in each group
        Tap(b2.transform); Tap(first.slots[1].transform);
        // Tapping a filled slot and then another slot moves its answer; replacing "a" in the
        // second group frees that use of "a".
        Tap(first.slots[1].transform); Tap(second.slots[0].transform);   // "b" moved onto the second group's "a"
        Assert.Equal("b", Text(second.slots[0]).text);
        Assert.True(a.GetComponent<DragAndDropButton>().isEnabled);
        Assert.True(a.GetComponent<Image>().raycastTarget);

        Assert.Equal("Right", SoundOf(() => Tap(first.soloCheckButtons[0])));   // the first group's "a" is checked
        // First slot 0 ("a", checked as right) and then first slot 1 (emptied by the move) are in
        // group 0.
        Tap(a.transform); Tap(first.slots[1].transform);   // "a" again in that group: the checked slot is emptied
        Assert.Equal(("", "a"), (Text(first.slots[0]).text, Text(first.slots[1]).text));
        Assert.Equal(first.soloCheckButtons[0].Disabled, first.soloCheckButtons[0].myImage.texture);
        // Active slots are first slot 1 ("a") and second slot 0 ("b"); the check counted on the
        // emptied slot is gone, so 0 are checked.
        Assert.Equal((2, 0), (logic.NumberOfSlotsActive, logic.NumberOfSlotsChecked));
        Assert.True(first.slots[0].GetComponent<Image>().raycastTarget);   // the emptied slot takes answers again
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ASlotWhoseAnswerIsBlankShowsADashAsItsCorrectAnswer()
    {
        // The value 100 is no index into words; it marks the second slot as one that should stay
        // blank.
        var logic = Open(new[] { "is", "are" }, new[] { new[] { 0, 100 } }, onlyOne: true);
        var comp = logic.dragAndDropComponents[0];
        Tap(logic.Buttons[1].transform); Tap(comp.slots[1].transform);   // "are" where nothing belongs

        Assert.Equal("Wrong", SoundOf(() => Tap(comp.soloCheckButtons[1])));
        Tap(comp.soloCheckCorrectButtons[1].transform);
        Assert.Equal("-", Text(comp.slots[1]).text);
        Tap(comp.soloCheckCorrectButtons[1].transform);   // the learner's pick again
        // The learner's "are" comes back still marked as wrong.
        Assert.Equal(("are", Color.red), (Text(comp.slots[1]).text, Text(comp.slots[1]).color));
        Assert.Empty(Host.Exceptions);
    }
}
