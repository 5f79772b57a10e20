/*
 * Checks the hand-off from a first exercise to a second one. A wrong check keeps the first task. A
 * fully right check puts the part-two logic into SceneDetails.moduleLogicArray[0] at once and
 * shows its objects half a second later. The first test also checks that ShowAll on the first task
 * reaches the secondary write task. The second test builds a circle page with a trigger attached
 * by hand and a BlankLogic as its secondary logic.
 */
using EngineHost;
using Example;
using UnityEngine;
using Xunit;
using static Example.Exercises2;

public class J26_SecondPart
{
    [Fact]
    public void SecondaryLogicFollowsShowAllAndAllCorrectHandsOverToThePartTwoTask()
    {
        Scenes.RegisterBuildList();
        int page = RegisterPage("Two parts", TwoPartExercise);
        Assert.True(Enter(page));
        var first = Object.FindFirstObjectByType<MultipleChoiceLogic>();
        var item = first.MultipleChoiceComponents[0];
        var notes = Object.FindFirstObjectByType<WriteComponent>();
        // Include is needed because the part-two task starts inactive, as asserted after the wrong
        // check.
        var part2 = Object.FindFirstObjectByType<TickLogic>(FindObjectsInactive.Include);

        Tap(item.buttons[0]);  // wrong
        Press(UIButton.ShowAll);
        Assert.Equal("Correct", Tex(item.buttons[1]));
        Assert.True(notes.Answers[0].activeSelf);  // the secondary write task shows its answer too
        Press(UIButton.ShowAll);
        Assert.False(notes.Answers[0].activeSelf);

        Press(UIButton.Check);
        Assert.Equal("Wrong", ResultSound());
        Assert.False(part2.gameObject.activeInHierarchy);
        // Check toggles, so it must be released before the answer can be changed and checked
        // again.
        Press(UIButton.Check);  // uncheck
        Tap(item.buttons[1]);
        Press(UIButton.Check);
        Assert.Equal("Right", ResultSound());
        Assert.Same(part2, SceneDetails.moduleLogicArray[0]);
        // The hand-off releases the Check toggle even though the new task is not shown until the
        // half second below has run.
        Assert.False(IsToggled(UIButton.Check));
        Host.RunSeconds(0.5f);
        Assert.True(part2.gameObject.activeInHierarchy);
        Assert.False(notes.gameObject.activeInHierarchy);
        Assert.False(item.soloCheckButton.gameObject.activeSelf);  // the first task is hidden

        var box = part2.TickMultipleSentencesComponents[0].ListOfButtonScr[0];
        Tap(box);
        Assert.True(box.isSelected);
        Press(UIButton.Check);
        Assert.Equal("Right", ResultSound());
        Assert.Equal("CheckCorrect", Tex(part2.TickMultipleSentencesComponents[0].soloCheckButton));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ACircleCheckHandsOverOnlyOnceEveryQuestionIsAnsweredRight()
    {
        Scenes.RegisterBuildList();
        Assert.True(Scenes.StartProgram());
        Assert.True(Exercises1.LoadPage("Circle", () =>
        {
            Exercises1.BuildCirclePage();
            var module = Object.FindFirstObjectByType<CircleLogic>().gameObject;
            module.AddComponent<TriggerSecondPartOfExersice>().SetSecondaryLogic(new GameObject("Part2").AddComponent<BlankLogic>());
        }));
        var comp = Object.FindFirstObjectByType<CircleComponent>();
        var (one, many) = (comp.CircleGroups[0], comp.CircleGroups[1]);

        // With one question answered right and the other left blank, the check must keep
        // CircleLogic in place. Every question has to be right before the hand-off.
        Exercises1.Tap(one.Slots[0]);                   // "is", right; the other question left blank
        Assert.True(Exercises1.Toolbar(UIButton.Check));
        Assert.IsType<CircleLogic>(SceneDetails.moduleLogicArray[0]);
        Assert.True(Exercises1.Toolbar(UIButton.Check));  // uncheck
        Exercises1.Tap(many.Slots[0]); Exercises1.Tap(many.Slots[2]);
        Assert.True(Exercises1.Toolbar(UIButton.Check));
        Assert.IsType<BlankLogic>(SceneDetails.moduleLogicArray[0]);
        Assert.Empty(Host.Exceptions);
    }
}
