using System.Linq;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

public class J37_IrregularVerbs
{
    static string[][] Verbs() => Enumerable.Range(0, 30).Select(i => new[] { "inf" + i, "past" + i, "pp" + i, "gr" + i }).ToArray();
    static Transform Row(Reference.VerbsScene v, int data) => v.scroller.RowsUsed.Single(r => r.name == data.ToString());
    static TMP_Text Cell(Reference.VerbsScene v, int data, int column) => Row(v, data).GetChild(column).GetComponent<TMP_Text>();
    static void Scroll(Reference.VerbsScene v, float down) { Host.ScrollOver(v.viewport.gameObject, new Vector2(0, -down)); Host.Frame(); }

    [Fact]
    public void RowsArePooledWhileScrollingAndKeepEachVerbsEyes()
    {
        Host.Reset();
        Reference.VerbsScene v = null;
        Host.Build(() => v = Reference.BuildIrregularVerbs(Verbs()));
        Host.Frame();
        Assert.Equal(7, v.scroller.RowsUsed.Count);  // 450 high: 4 rows + 2 partly seen + 1 spare
        v.viewport.sizeDelta = new Vector2(1000, 650);  // the window grows: the pool follows
        Assert.Equal(9, v.scroller.RowsUsed.Count);
        Assert.Equal(9, v.scroller.transform.childCount);
        Assert.Equal("inf8", Cell(v, 8, 2).text);
        Assert.True(Cell(v, 8, 2).gameObject.activeSelf);
        Assert.False(Cell(v, 8, 5).gameObject.activeSelf);

        Host.Click(v.toggles[1].gameObject);  // show every simple past
        Assert.True(v.scroller.isSimplePastSelected.All(x => x));
        Assert.True(Cell(v, 3, 5).gameObject.activeSelf);
        Host.Click(Row(v, 1).GetChild(4).gameObject);  // ...but hide verb 1's
        Assert.False(Cell(v, 1, 5).gameObject.activeSelf);
        Assert.False(v.scroller.isSimplePastSelected[1]);

        Scroll(v, 150);  // row 0 leaves the view and comes back as row 9
        Assert.Equal(1, v.scroller.MinVisible);
        Assert.Equal(-900, Row(v, 9).GetComponent<RectTransform>().anchoredPosition.y);
        Assert.Equal("past9", Cell(v, 9, 5).text);
        Assert.True(Cell(v, 9, 5).gameObject.activeSelf);
        Scroll(v, -100);  // and back
        Assert.Equal(0, v.scroller.MinVisible);
        Assert.Equal("past0", Cell(v, 0, 5).text);
        Assert.True(Cell(v, 0, 5).gameObject.activeSelf);

        var clip = UI.Clip("went", 1f);
        Host.RegisterAsset("IR/1/Audio 02", clip);
        Host.PointerDown(Row(v, 1).GetChild(3).gameObject);
        Host.Frames(3);
        Assert.Same(clip, v.audio.clip);
        Assert.True(v.audio.isPlaying);

        Scroll(v, 500);  // a jump lays the pool out again from row 5
        Assert.Equal(5, v.scroller.MinVisible);
        Assert.Equal(Enumerable.Range(5, 9).Select(i => "inf" + i), v.scroller.RowsUsed.Select(r => r.GetChild(2).GetComponent<TMP_Text>().text));
        Scroll(v, -550);
        Assert.Equal("past1", Cell(v, 1, 5).text);
        Assert.False(Cell(v, 1, 5).gameObject.activeSelf);  // verb 1 kept its hidden simple past

        // the plainer lists: the full one shows its remaining rows on the first scroll; the older pool moves its top row down
        var (full, smart, smartScroll) = (default(Transform), default(SmartContentContainerManager), default(UnityEngine.UI.ScrollRect));
        Host.Build(() => (full, smart, smartScroll) = Reference.BuildVerbLists(Verbs()));
        Host.Frame();
        Host.ScrollOver(full.parent.gameObject, new Vector2(0, -1));
        Host.RunSeconds(2.2f);  // one row every 0.1 s
        Assert.Equal(30, Enumerable.Range(0, 30).Count(i => full.GetChild(i).gameObject.activeSelf));
        Assert.Null(full.GetComponent<ShowRemainingIrregularVerbs>());
        Assert.Equal(7, smart.RowsUsed.Count);
        Host.ScrollOver(smartScroll.gameObject, new Vector2(0, -150));
        Host.Frame();
        Assert.Equal("6", smart.RowsUsed[6].name);
        Assert.Equal("inf6", smart.RowsUsed[6].GetChild(2).GetComponent<TMP_Text>().text);
        Assert.Equal(-600, smart.RowsUsed[6].anchoredPosition.y);
        void InView()
        {
            float top = smart.ContainerRect.anchoredPosition.y;  // each row in view shows its own verb
            for (int k = (int)top / 100; k * 100 < top + 450; k++)
                Assert.Contains(smart.RowsUsed, r => r.anchoredPosition.y == -100 * k && r.GetChild(2).GetComponent<TMP_Text>().text == "inf" + k);
        }
        // small steps down and up to the top, a jump down, small steps, a jump up; wheel steps of 150, a jump to the bottom, steps up and back to the bottom
        foreach (float down in new[] { 70f, 70, 70, 70, -70, -70, -70, -70, -70, -70, -70, -70, 700, -70, 70, 70, -700, 150, 150, 150, 150, 150, 3000, -150, -150, -150, 150, 150, 150 })
        {
            Host.ScrollOver(smartScroll.gameObject, new Vector2(0, -down));
            Host.Frame();
            InView();
        }
        var from = Host.ScreenPointOf(smartScroll.gameObject);
        Host.PointerDown(smartScroll.gameObject);  // a swipe back up, held at its end
        for (int i = 1; i <= 5; i++) { Host.MovePointer(from - new Vector2(0, 150 * i)); Host.Frame(); }
        Host.Frames(3);
        InView();
        Assert.Equal(7, smart.RowsUsed.Distinct().Count());
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AWindowResizedAfterScrollingShowsEachVerbInItsRow()
    {
        Host.Reset();
        Reference.VerbsScene v = null;
        Host.Build(() => v = Reference.BuildIrregularVerbs(Verbs()));
        Host.Frame();
        Scroll(v, 250);
        v.viewport.sizeDelta = new Vector2(1000, 650);  // the pool is laid out again from the top
        Host.Frame();
        foreach (float down in new[] { 70f, 70, 70, 70, 70, 70, 70, 70, -70, -70, -70, -70, -70, -70, -70 })
        {
            Scroll(v, down);
            float top = v.scroller.ContainerRect.anchoredPosition.y;
            for (int k = (int)top / 100; k * 100 < top + 650; k++)
                Assert.Contains(v.scroller.RowsUsed, r => r.anchoredPosition.y == -100 * k && r.GetChild(2).GetComponent<TMP_Text>().text == "inf" + k);
        }
        Assert.Empty(Host.Exceptions);
    }
}
