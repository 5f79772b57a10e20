using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;
using static Example.Navigation;

public class J04_UnitAndLessonSelection
{
    static string Press(GameObject button)
    {
        Host.Click(button);
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        return SceneDetails.LoadedModulePath;
    }
    static GameObject Lesson(int i) => Find("LessonButton" + i);
    static GameObject Grammar(int i) => Find("GrammarButton" + i);
    static GameObject Pin(int tab, int i) => Find("Lesson" + tab).GetComponentsInChildren<Load_Scene_Task_By_TabController>(true)[i].gameObject;

    [Fact]
    public void UnitFillsTheLessonButtonsAndTabsAndPinsLoadTheirTasks()
    {
        Scenes.RegisterBuildList();
        RegisterScenes();
        SceneDetails.LastSelectedLesson = -1;  // a fresh run: no lesson chosen yet
        Assert.True(Scenes.StartProgram());
        Assert.True(Load(Units));

        Host.Click(Find("Unit2"));
        Assert.Equal("U2 Intro", Lesson(0).GetComponentInChildren<TMP_Text>().text);
        Assert.Equal("U2 Review", Lesson(7).GetComponentInChildren<TMP_Text>().text);
        Assert.Equal("Assets/Scenes/PE1/CB/Module 2/Intro_2.unity", Lesson(0).GetComponent<LoadSceneOnClick>().linkedScenePath);
        Assert.Equal("Assets/Scenes/PE1/CB/Module 2/Lesson_3.unity", Lesson(3).GetComponent<LoadSceneOnClick>().linkedScenePath);
        Assert.Equal("Assets/Scenes/PE1/CB/Module 2/TimeForFun_2.unity", Lesson(6).GetComponent<LoadSceneOnClick>().linkedScenePath);
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedUnit"));  // its place in the unit bar
        // the unit selector fills the grammar book's lessons of the unit: five modules, then its revision
        Assert.Equal("U2 Module 5", Grammar(4).GetComponentInChildren<TMP_Text>().text);
        Assert.Equal("Assets/Scenes/PE1/GR/Module 6/Lesson0.unity", Grammar(0).GetComponent<LoadSceneOnClick>().linkedScenePath);
        Assert.Equal("Assets/Scenes/PE1/GR/Revision2/Revision2.unity", Grammar(5).GetComponent<LoadSceneOnClick>().linkedScenePath);

        // the lesson's index page becomes the base of its tasks' build indices
        Assert.Equal(LessonIndexPath, Press(Lesson(1)));
        Assert.Equal(LessonIndex, SceneDetails.lessonBuildIndex);
        Assert.Equal(TaskFolder + "Task 2.unity", Press(Find("Quick2")));
        Assert.Equal(2, SceneDetails.TaskIndex);

        // a tab shows its page; its pins count on from the pins of the tabs before it
        Assert.True(Load(LessonIndex));
        Host.Click(Find("TabSlot1").transform.GetChild(1).gameObject);
        Assert.Equal(TasksPerTab, SceneDetails.TaskCount);
        Host.RunSeconds(2.2f);
        Assert.True(Find("Lesson1").activeSelf);
        Assert.False(Find("Lesson0").activeSelf);
        Assert.Equal(TaskFolder + "Task 4.unity", Press(Pin(1, 1)));
        Assert.Equal(2, SceneDetails.TaskIndex);
        Assert.True(Active(UIButton.Previous));
        Assert.False(Active(UIButton.Next));  // the last task of this tab

        // coming back to the index, the last chosen tab is shown again
        Assert.Equal(LessonIndexPath, Press(Button(UIButton.GoUp)));
        Assert.True(Find("Lesson1").activeSelf);
        Assert.False(Find("Lesson0").activeSelf);
        Assert.Empty(Host.Exceptions);
    }
}
