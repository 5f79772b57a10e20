using System.Linq;
using EngineHost;
using Example;
using UnityEngine;
using Xunit;

public class J27_Drawing
{
    /// <summary>Starts the program on a board page with the tool bar shown.</summary>
    public static Whiteboard.Board OpenBoardPage()
    {
        Scenes.RegisterBuildList();
        int[] pages = Whiteboard.RegisterBoardPages();
        Assert.True(Scenes.StartProgram());
        Scenes.UIObjects.gameMaster.LoadSceneById(pages[0]);
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        Host.RunSeconds(0.5f);   // the control bar has come up
        Host.Click(Whiteboard.Objects.toggleTools);
        return Whiteboard.Objects;
    }

    /// <summary>Pixels of a colour and their bounding box (width, height).</summary>
    public static (int count, int width, int height) Ink(Texture2D tex, Color32 colour)
    {
        var px = tex.GetPixels32();
        int n = 0, x0 = int.MaxValue, x1 = -1, y0 = int.MaxValue, y1 = -1;
        for (int i = 0; i < px.Length; i++)
        {
            var p = px[i];
            if (p.r != colour.r || p.g != colour.g || p.b != colour.b || p.a != colour.a) continue;
            int x = i % tex.width, y = i / tex.width;
            n++; x0 = System.Math.Min(x0, x); x1 = System.Math.Max(x1, x); y0 = System.Math.Min(y0, y); y1 = System.Math.Max(y1, y);
        }
        return (n, x1 - x0 + 1, y1 - y0 + 1);
    }

    [Fact]
    public void PenMarkerEraserUndoRedoAndEraseAllOnThePage()
    {
        var b = OpenBoardPage();
        var d = b.drawable;
        Color32 red = d.PenColor;

        Host.Click(b["Pen"]);
        Assert.Equal(DrawTools.Pen, d.SelectedDrawTool);
        Assert.Equal(WhiteboardCursors.pen, b.interaction.whiteboardCursor);
        Host.Drag(new Vector2(300, 800), new Vector2(600, 800), 10);
        var line = Ink(d.scrollableTexture, red);
        Assert.InRange(line.width, 300, 301 + 2 * d.PenSize);
        Assert.Equal(2 * d.PenSize + 1, line.height);

        Host.Click(b["Undo"]);
        Assert.Equal(0, Ink(d.scrollableTexture, red).count);
        Assert.True(d.redoButton.raycastTarget);
        Host.Click(b["Redo"]);
        Assert.Equal(line, Ink(d.scrollableTexture, red));

        // The marker keeps the height where its stroke began: a straight band however the mouse drifts.
        Host.Click(b["Marker"]);
        Host.Drag(new Vector2(300, 300), new Vector2(700, 360), 10);
        var band = Ink(d.scrollableTexture, d.MarkerColor);
        Assert.Equal(2 * d.MarkerSize + 1, band.height);
        Assert.InRange(band.width, 400, 400 + 2 * d.MarkerSize + 1);

        Host.Click(b["Eraser"]);
        Host.Drag(new Vector2(450, 850), new Vector2(450, 750), 8);
        var erased = Ink(d.scrollableTexture, red);
        Assert.Equal(line.count - (2 * d.EraserSize + 1) * line.height, erased.count);
        Host.Click(b["Undo"]);
        Assert.Equal(line.count, Ink(d.scrollableTexture, red).count);

        Host.Click(b["EraseAll"]);
        Assert.Equal(0, Ink(d.scrollableTexture, red).count + Ink(d.scrollableTexture, d.MarkerColor).count);
        Assert.False(d.undoButton.raycastTarget);

        // Ten snapshots are kept on the page and on the notepad: after eleven dots, two undos and
        // a new dot (nothing left to redo then), eight undos leave the first two.
        void FullHistory(Texture2D tex)
        {
            for (int i = 0; i < 11; i++) Host.Click(new Vector2(200 + 50 * i, 900));
            int dot = Ink(tex, red).count / 11;
            Host.Click(b["Undo"]); Host.Click(b["Undo"]);
            Host.Click(new Vector2(750, 900));
            Assert.False(d.redoButton.raycastTarget);
            for (int i = 0; i < 8; i++) Host.Click(b["Undo"]);
            Assert.Equal(2 * dot, Ink(tex, red).count);
            Assert.False(d.undoButton.raycastTarget);
        }
        Host.Click(b["Pen"]);
        FullHistory(d.scrollableTexture);
        Host.Click(b["NotePad"]); Host.Click(b["Pen"]);
        FullHistory(d.notePadTexture);

        // On a page taller than the screen the wheel over the drawing scrolls a step a notch: down
        // to the bottom, and from there back up.
        Host.Click(b["NotePad"]);
        Scenes.UIObjects.gameMaster.LoadSceneById(3);
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        Host.Click(b["Pen"]);
        for (int i = 0; i < 11; i++) Host.ScrollAt(new Vector2(300, 300), new Vector2(0, -1));
        Assert.Equal(0f, d.ScrollBar1.value);
        Host.ScrollAt(new Vector2(300, 300), new Vector2(0, 1));
        Assert.Equal(0.1f, d.ScrollBar1.value, 3);
        Assert.Empty(Host.Exceptions);
    }
}
