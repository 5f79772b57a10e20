using EngineHost;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J29_ZoomAndPan
{
    [Fact]
    public void ButtonsWheelAndDragZoomAndPanThePageAndLeavingResetsIt()
    {
        var b = J27_Drawing.OpenBoardPage();
        var x = b.interaction;
        var box = x.ZoomBox.transform;
        float Scale() => box.localScale.x;

        Host.Click(b["Zoom"]);
        Assert.True(x.whiteBoardControls.isZoomPanelVisable);
        Host.RunSeconds(0.5f);     // the panel slides up from behind the tool row
        Host.Click(b["ZoomIn"]);
        Host.Click(b["Zoom"]);     // closing the panel before the step has run a frame still ends at scale 1
        Host.RunSeconds(0.3f);
        Assert.Equal((1f, 0, false), (Scale(), x.zoomStepCounter, x.isZoomCoroutineRunning));
        Host.Click(b["Zoom"]);
        Host.RunSeconds(0.5f);
        Host.Click(b["ZoomIn"]);
        Host.Click(b["ZoomIn"]);   // ignored while the first zoom runs
        Host.RunSeconds(0.3f);
        Assert.Equal(1.2f, Scale());
        Host.Click(b["ZoomIn"]);
        Host.RunSeconds(0.3f);
        Assert.Equal(1.5f, Scale());
        Assert.True(b["ZoomOut"].GetComponent<Image>().raycastTarget);
        Host.Click(b["ZoomOut"]);
        Host.RunSeconds(0.3f);
        Assert.Equal((1.2f, 1), (Scale(), x.zoomStepCounter));
        for (int i = 0; i < 6; i++) { Host.Click(b["ZoomIn"]); Host.RunSeconds(0.3f); }   // to the last step; the press past it reaches nothing
        Assert.Equal((5f, 6), (Scale(), x.zoomStepCounter));
        Host.Click(b["Zoom"]);     // closing the zoom panel takes the page back to scale 1
        Host.RunSeconds(0.3f);
        Assert.Equal((1f, 0), (Scale(), x.zoomStepCounter));

        // The magnifier: the wheel zooms over the page, a drag pans it sideways and scrolls it up and down.
        Host.Click(b["Magnifier"]);
        Host.ScrollAt(new Vector2(300, 300), new Vector2(0, 1));
        Host.RunSeconds(0.3f);
        Host.ScrollAt(new Vector2(300, 300), new Vector2(0, 1));
        Host.RunSeconds(0.3f);
        Assert.Equal(1.5f, Scale());
        var content = (RectTransform)x.myDrawable.scrollableRawImage.transform.parent;
        Vector3 boxAt = box.position;
        Vector2 contentAt = content.anchoredPosition;
        Host.Drag(new Vector2(300, 300), new Vector2(400, 250), 5);
        Assert.Equal(boxAt.x + 100, box.position.x, 3);
        Assert.Equal(boxAt.y, box.position.y, 3);
        Assert.Equal(contentAt.y - 50, content.anchoredPosition.y, 3);

        // Leaving the board puts the page back as it was, even while a wheel step out still runs.
        Host.ScrollAt(new Vector2(300, 300), new Vector2(0, -1));
        Host.Frames(3);
        Host.Click(b["Mouse_button"]);
        Host.RunSeconds(0.3f);
        Assert.Equal((1f, 0, Vector2.zero), (Scale(), x.zoomStepCounter, ((RectTransform)box).offsetMax));
        Assert.True(content.GetComponentInParent<ScrollRect>().enabled);
        Host.Frames(3);
        Assert.Empty(Host.Exceptions);
    }
}
