/*
 * Follows the whiteboard tool bar across pages. The minimised setting is switched in settings, and
 * the bar shows on task pages, goes away on the home page and comes back as last chosen. Each
 * state is checked through the toggle label, whether the Pen button is hit-tested as itself, and
 * the bottom offset of the page.
 */
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class J33_Toolbar
{
    [Fact]
    public void ToggleShowsAndHidesTheToolsWhichStayAsChosenFromPageToPage()
    {
        Scenes.RegisterBuildList();
        int[] pages = Whiteboard.RegisterBoardPages();
        Assert.True(Scenes.StartProgram());
        var gm = Scenes.UIObjects.gameMaster;
        var toolbar = gm.GetComponent<WhiteBoardToolBarController>();
        var b = Whiteboard.Objects;
        string Label() => toolbar.ToggleWhiteBoardbutton.GetChild(0).GetChild(0).GetComponent<TMP_Text>().text;
        // True only when a hit test at the pen's screen point lands on the pen itself, so a hidden
        // or covered pen fails.
        bool PenReachable() => Host.UIObjectAt(Host.ScreenPointOf(b["Pen"])) == b["Pen"];
        // The page's bottom offset is 124.5 with the tools up and 88 with them hidden, as asserted
        // below.
        float PageBottom() => SceneDetails.GameCanvas.transform.GetChild(0).GetComponent<RectTransform>().offsetMin.y;
        void Load(int page) { gm.LoadSceneById(page); Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f)); Host.Frames(4); }

        // Set not minimised in the settings: the first task page shows the tools, the control bar above them.
        Host.Click(Navigation.Find("SettingsButton"));
        Host.RunSeconds(0.7f);
        Host.Click(Navigation.Find("ToolbarMinimizedSwitch"));
        Host.Click(Navigation.Find("CloseSettings"));
        Host.RunSeconds(0.7f);
        Load(pages[0]);
        Host.RunSeconds(0.5f);
        var wordSearch = Scenes.UIObjects.buttons[(int)UIButton.WordSearch];
        Assert.Equal(("Hide Tools", true, 124.5f), (Label(), PenReachable(), PageBottom()));
        // The word-search button stays reachable, so the tool row does not cover the control bar.
        Assert.Equal(wordSearch, Host.UIObjectAt(Host.ScreenPointOf(wordSearch)));

        // The home page puts the bar away; the next lesson page brings it back as chosen.
        Load(2);
        Assert.Equal(("Show Tools", Vector2.down * 100f), (Label(), toolbar.whiteBoardPanelRect.anchoredPosition));
        Load(pages[1]);
        Assert.Equal(("Hide Tools", true, 124.5f), (Label(), PenReachable(), PageBottom()));

        Host.Click(b.toggleTools);
        Assert.Equal(("Show Tools", false, 88f), (Label(), PenReachable(), PageBottom()));
        Load(pages[0]);
        Assert.Equal(("Show Tools", false), (Label(), PenReachable()));
        Host.Click(b.toggleTools);
        Assert.Equal(("Hide Tools", true, 124.5f), (Label(), PenReachable(), PageBottom()));
        Assert.Equal(1f, toolbar.WhiteboardCanvasGroup.alpha);
        Assert.Empty(Host.Exceptions);
    }
}
