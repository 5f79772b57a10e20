using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example.Games2;

public class J49_SmallGames
{
    [Fact]
    public void EachGameReachesItsEndAsItsRulesSay()
    {
        Scenes.RegisterBuildList();
        int page = RegisterPage("SmallGames", SmallGames), quiz = Games1.RegisterGame("Team quiz", Games1.BuildTeamQuiz);
        Assert.True(StartOn(page));

        // switch labels: two clicked labels swap; all in place ends the game
        Press("Label2");
        Assert.Equal(Color.blue, Find<TMP_Text>("LabelText2").color);
        Press("Label1");
        Assert.Equal("first", Text("LabelText2"));
        Assert.True(Active("LabelsEnd") && Active("HandWithPhone") && !Active("LabelsStartHere"));
        Assert.Equal(0.4f, Find<RawImage>("LabelsEnd").color.a, 3);
        Assert.Equal("LabelsVictory", Fx());

        // set items in the correct order: clicked pairs swap places until the holder ends the game
        Press("Box1");
        Press("Box0");
        Assert.Equal(0, Find("Box0").transform.GetSiblingIndex());
        Assert.False(Active("BoxesDone"));
        Press("Box2");
        Press("Box1");
        Assert.True(Active("BoxesDone"));
        Assert.Equal("Victory", Fx());

        // press buttons in the correct order: a wrong press shows for a second; the last one ticks the box
        Press("OrderButton1");
        Assert.Equal("OrderWrong", Find<RawImage>("OrderButton1").texture.name);
        Assert.Equal("Wrong", Fx());
        Host.RunSeconds(1.1f);
        Assert.Equal("OrderDefault", Find<RawImage>("OrderButton1").texture.name);
        foreach (var b in new[] { "0", "1", "2" }) Press("OrderButton" + b);
        Assert.True(Active("Revealed2"));
        Assert.Equal("OrderDisabled", Find<RawImage>("OrderButtonX").texture.name);
        Assert.Equal("Tick", Find<RawImage>("OrderTickBox").texture.name);

        // find the items: the count of items still faint; all found stops the countdown
        Press("FindStart");
        Press("FindItem0");
        Assert.Equal("2", Text("ItemsLeft"));
        Press("FindItem1");
        Press("FindItem2");
        Assert.True(Active("FoundThemAll"));
        Host.RunSeconds(2.5f);
        Assert.False(Active("FindTimeIsUp"));

        // hide for x seconds: counts down, then the cover fades in; the button shows and hides it
        Press("HideBegin");
        Assert.Equal("00 : 01", Text("HideTimer"));
        Host.RunSeconds(4.1f);
        Assert.Equal("00 : 00", Text("HideTimer"));
        Assert.Equal(1f, Find<RawImage>("HideCover").color.a);
        Assert.True(Active("ShowHide") && Active("HideTimerFrame"));
        Press("ShowHide");
        Assert.Equal(0f, Find<RawImage>("HideCover").color.a);
        Press("ShowHide");
        Press("HideBegin");                                   // a new round shows the picture again while it counts down
        Host.RunSeconds(0.5f);
        Assert.Equal(0f, Find<RawImage>("HideCover").color.a);

        // timer memory game: after the countdown the menu pictures fade; show brings them back
        Press("MemoryTimer");
        Press("MemoryTimer");                                 // a second press starts no second countdown
        Host.RunSeconds(1.05f);
        Assert.Equal("00:01", Text("MemoryTime"));
        Host.RunSeconds(1f);
        Assert.Equal(0.1f, Find<RawImage>("MenuImage1").color.a, 3);
        Assert.True(Active("MenuFoodBlock") && Active("ShowIcons"));
        Press("MemoryHideAndShow");
        Assert.Equal(1f, Find<RawImage>("MenuImage1").color.a);
        Assert.Equal("Hide", Text("MemoryHideAndShowLabel"));

        // polaroid photos: a wrong photo dropped in the frame goes back; the right one wins
        Host.Frame();  // the last click's release is over before the next press
        var zone = Host.ScreenPointOf(Find("PolaroidZone"));
        Vector2 home = Find<RectTransform>("Polaroid0").anchoredPosition;
        Host.Drag(Find("Polaroid0"), zone);
        Host.Frame();
        Assert.Equal(home, Find<RectTransform>("Polaroid0").anchoredPosition);
        Assert.Equal("Wrong", Fx());
        Host.Drag(Find("Polaroid1"), zone);
        Host.Frame();
        Assert.True(Active("PolaroidWellDone"));
        Assert.Null(Find("Polaroid0").GetComponent<PolaroidPhotoComponent>());

        // pop-up image: the picture of the pressed button, at its size; another button takes it over
        Host.PointerDown(Find("PopUpButton0"));
        Assert.True(Active("PopUpController"));
        Assert.Equal("PopUpTexture0", Find<RawImage>("PopUpPicture").texture.name);
        Assert.Equal(new Vector2(200, 100), Find<RectTransform>("PopUpPicture").sizeDelta);
        Host.PointerDown(Find("PopUpButton1"));
        Assert.Equal(new Vector2(300, 100), Find<RectTransform>("PopUpPicture").sizeDelta);
        Assert.False(Find<PopUpImage>("PopUpButton0").ImageVisible);
        Host.PointerDown(Find("PopUpButton1"));
        Host.RunSeconds(0.4f);
        Assert.Equal(Vector3.zero, Find("PopUpPicture").transform.localScale);

        // pixelate and blur: a press eases the effect off, another back on
        Host.PointerDown(Find("PixelatedImage"));
        Host.PointerDown(Find("BlurButton"));
        Host.RunSeconds(0.7f);
        Assert.Equal(0f, Find<Coffee.UIEffects.UIEffect>("PixelatedImage").effectFactor);
        Assert.Equal(0f, Find<TMP_Text>("BlurredText").fontMaterial.GetFloat("_FaceDilate"));
        Host.PointerDown(Find("BlurButton"));
        Host.RunSeconds(0.4f);
        Assert.Equal(0.237f, Find<TMP_Text>("BlurredText").fontMaterial.GetFloat("_FaceDilate"), 3);

        // crossword: one cell a letter, named by row and column
        Press("MakeCrossword");
        Assert.Equal(6, Find("CrosswordGrid").transform.childCount);
        Assert.Equal("W", Find("b1").GetComponentInChildren<TMP_Text>().text);
        Find<CrosswordsCreator>("Crossword").CrosswordText = new TextAsset("CAT\r\nOWL\r\n");  // a text saved with Windows line ends
        Press("MakeCrossword");
        Assert.Equal(6, Find("CrosswordGrid").transform.childCount);

        // WELVETIX die on the team quiz board: a roll stops on the face of the number thrown; the die is then locked
        Assert.True(Example.Navigation.Load(quiz));
        Press("Die");
        Host.RunSeconds(1f);
        string face = "DieFace" + Find<WELVETIX_DiceController>("Die").dieResult;
        Assert.Equal(face, Find<Image>("DieIcon").sprite.name);
        Press("Die");
        Assert.False(Host.RunUntil(() => Find<Image>("DieIcon").sprite.name != face, 1f));
        Assert.Empty(Host.Exceptions);
    }
}
