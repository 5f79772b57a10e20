using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;
using static Example.Navigation;

public class J05_ControlBarNavigation
{
    static string Press(UIButton b)
    {
        Host.Click(Button(b));
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        return SceneDetails.LoadedModulePath;
    }

    [Fact]
    public void NextPreviousUpHomeAndTheOtherBookLoadTheirPages()
    {
        Scenes.RegisterBuildList();
        RegisterScenes();
        Assert.True(Scenes.StartProgram());
        var drop = Button(UIButton.BookType).GetComponent<MyUIDropDown>();
        Assert.True(Load(LessonIndex));
        Assert.True(Active(UIButton.Next));
        Assert.False(Active(UIButton.Previous));  // nothing before it in its folder

        // pages of one folder follow each other in build order; the tasks one folder down are skipped
        Assert.Equal(UnitFolder + "Lesson_2.unity", Press(UIButton.Next));
        Assert.True(Active(UIButton.Previous));
        Assert.False(Active(UIButton.Next));
        Host.Click(Button(UIButton.Next));   // greyed out: the press reaches nothing, on it or under it
        Host.RunSeconds(0.5f);
        Assert.Equal((true, UnitFolder + "Lesson_2.unity"), (SceneDetails.loadingPageComplete, SceneDetails.LoadedModulePath));
        Assert.False(drop.BookTypeMenu.activeSelf);
        Assert.Equal(LessonIndexPath, Press(UIButton.Previous));

        // inside a lesson's tasks, next and previous step by one build index
        SceneDetails.TaskCount = 2 * TasksPerTab;
        SceneDetails.TaskIndex = 1;
        Assert.True(Load(FirstTask));
        Assert.Equal(TaskFolder + "Task 2.unity", Press(UIButton.Next));
        Assert.Equal(2, SceneDetails.TaskIndex);
        Assert.Equal(TaskFolder + "Task 1.unity", Press(UIButton.Previous));
        Assert.Equal(LessonIndexPath, Press(UIButton.GoUp));  // the scene named after the task's folder

        // the book-type menu loads the same page of the other book, and opens again for another
        string Choose(string book)
        {
            Host.PointerDown(drop.gameObject);
            Host.PointerUp(drop.gameObject);
            Host.RunSeconds(0.3f);
            Assert.True(drop.BookTypeMenu.activeSelf);
            Host.Click(drop.BookTypeMenu.transform.Find(book).gameObject);
            Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
            return SceneDetails.LoadedModulePath;
        }
        Assert.Equal(WorkbookLessonPath, Choose("Workbook"));
        Assert.Equal(Enviroment.Workbook, SceneDetails.Enviroment);
        Assert.Equal("Workbook", drop.ButtonTMP.text);
        Host.RunSeconds(0.5f);
        Assert.False(drop.BookTypeMenu.activeSelf);
        Assert.Equal(GrammarLessonPath, Choose("Grammar Ref"));   // the same lesson's grammar reference
        Assert.Equal("Grammar Ref", drop.ButtonTMP.text);

        Assert.Equal(Scenes.HomePath, Press(UIButton.Home));
        Assert.IsType<MainMenuLogic>(SceneDetails.moduleLogicArray[0]);
        Assert.Equal(Enviroment.Coursebook, SceneDetails.Enviroment);
        Assert.Empty(Host.Exceptions);
    }
}
