/*
 * Walks the notepad through adding, browsing and deleting pages. It checks that each page keeps
 * its own drawing and undo history and that notepad strokes do not reach the page texture.
 * Deletion goes through a confirmation canvas, and the page counter text is checked as
 * "current/total".
 */
using EngineHost;
using Example;
using UnityEngine;
using Xunit;

public class J30_NotepadPages
{
    [Fact]
    public void PagesAreAddedBrowsedUndoneOnTheirOwnAndDeletedAfterConfirmation()
    {
        var b = J27_Drawing.OpenBoardPage();
        var d = b.drawable;
        var pad = b.notePad;
        Color32 red = d.PenColor;
        // Counts only pen-red pixels on the notepad texture, so each page's count compares
        // directly with the values stored after drawing.
        int Ink() => J27_Drawing.Ink(d.notePadTexture, red).count;

        Host.Click(b["NotePad"]);
        Assert.True(b.interaction.NotePadCanvas.enabled);
        Host.Click(b["Pen"]);
        Host.Drag(new Vector2(400, 800), new Vector2(700, 800), 6);
        int first = Ink();
        Assert.True(first > 0);
        Assert.Equal(0, J27_Drawing.Ink(d.scrollableTexture, red).count);

        Host.Click(b["AddPage"]);
        Assert.Equal(("2/2", 0), (pad.pageCounter.text, Ink()));
        // A new page starts with an empty history, so undo is greyed even though page 1 has a
        // stroke.
        Assert.False(d.undoButton.raycastTarget);
        Host.Drag(new Vector2(400, 300), new Vector2(1000, 300), 6);
        int second = Ink();
        Assert.True(second > first);

        Host.Click(b["PreviousPage"]);
        Assert.Equal(("1/2", first), (pad.pageCounter.text, Ink()));
        Host.Click(b["Undo"]);   // page 1's own history
        Assert.Equal(0, Ink());
        Host.Drag(new Vector2(400, 800), new Vector2(700, 800), 6);
        Assert.True(d.undoButton.raycastTarget);   // the new stroke can be undone
        Host.Click(b["NextPage"]);
        Assert.Equal(("2/2", second), (pad.pageCounter.text, Ink()));

        Host.Click(b["RemovePage"]);
        Assert.True(pad.ConfirmationCanvas.enabled);
        Host.Click(b["CancelDelete"]);
        Assert.Equal("2/2", pad.pageCounter.text);
        Host.Click(b["RemovePage"]);
        Host.Click(b["ConfirmDelete"]);
        Assert.Equal(("1/1", first), (pad.pageCounter.text, Ink()));
        // With a single page left, the remove button stops taking presses.
        Assert.False(pad.RemoveButton.raycastTarget || pad.ConfirmationCanvas.enabled);

        // Deleting page 1 moves page 2 down with its own history: undo takes back page 2's stroke.
        Host.Drag(new Vector2(400, 500), new Vector2(700, 500), 6);
        Host.Click(b["AddPage"]);
        // This long stroke on page 2 is the one the final undo must take back.
        Host.Drag(new Vector2(400, 300), new Vector2(1000, 300), 6);
        Host.Click(b["PreviousPage"]);
        Host.Click(b["RemovePage"]);
        Host.Click(b["ConfirmDelete"]);
        Assert.Equal("1/1", pad.pageCounter.text);
        Host.Click(b["Undo"]);
        Assert.Equal(0, Ink());
        Assert.Empty(Host.Exceptions);
    }
}
