using System.Linq;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J28_BoardItems
{
    static RectTransform Item(Whiteboard.Board b, string name) =>
        b.drawable.scrollableRawImage.transform.Cast<Transform>().Select(t => (RectTransform)t).Single(t => t.name == name);

    [Fact]
    public void TextBoxHidePeekAndWebLinkArePlacedEditedAndUsed()
    {
        var b = J27_Drawing.OpenBoardPage();
        var x = b.interaction;
        Host.Click(b["Redo"]);   // greyed, with nothing to redo: the press reaches nothing

        // A text box drawn 300 x 150, typed into, coloured and enlarged from the text panel.
        Host.Click(b["Text"]);
        Host.Drag(new Vector2(200, 900), new Vector2(500, 750), 6);
        var box = Item(b, "TextPanel");
        Assert.Equal(new Vector2(300, 150), box.sizeDelta);
        Assert.Same(box.gameObject, x.SelectedTextPanel);
        Host.Type(box.GetChild(1).GetComponent<TMP_InputField>(), "Hello class");
        Host.RunSeconds(0.6f);  // the text panel slides up from behind the tool row
        Host.Click(b["TextColor1"]);
        Host.Click(b["FontBigger"]);
        var label = box.GetChild(0).GetComponent<TMP_Text>();
        Assert.Equal(("Hello class", Color.red, 32f), (label.text, label.color, label.fontSize));
        Assert.Equal("32", b.fontSize.text);

        // A hide panel: drawn, resized by its handle, dragged, deleted from its tools.
        Host.Click(b["Hide"]);
        Host.Drag(new Vector2(1200, 900), new Vector2(1500, 700), 6);
        var hide = Item(b, "HidePanel");
        Assert.Equal(new Vector2(300, 200), hide.sizeDelta);
        Host.Click(hide.gameObject);
        Host.Drag(hide.GetChild(3).gameObject, Host.ScreenPointOf(hide.GetChild(3).gameObject) + new Vector2(100, -50), 5);
        Assert.Equal(new Vector2(400, 250), hide.sizeDelta);
        Vector2 at = hide.anchoredPosition;
        Host.Drag(hide.gameObject, Host.ScreenPointOf(hide.gameObject) + new Vector2(-200, 0), 5);
        Assert.Equal(at + new Vector2(-200, 0), hide.anchoredPosition);
        Host.Click(hide.GetChild(2).GetChild(0).gameObject);
        Host.Frame();
        Assert.False(hide != null);

        // A peek panel: only the area outside it gets covered.
        Host.Click(b["Peek"]);
        Host.Drag(new Vector2(1200, 450), new Vector2(1600, 250), 6);
        var peek = Item(b, "PeekPanel").GetComponent<PeekCoverScreen>();
        Assert.Equal((100f, -100f, 200f, -200f), (peek.TOP.anchoredPosition.y, peek.BOTTOM.anchoredPosition.y, peek.RIGHT.anchoredPosition.x, peek.LEFT.anchoredPosition.x));
        Assert.Equal(Color.clear, peek.GetComponent<Image>().color);

        // A web link: placed, tried with Go as a bare host and as a full address (which opens as
        // typed), given that address, then opened from the page once the board is left.
        Host.Click(b["WWWLink"]);
        Host.Click(new Vector2(800, 300));
        var link = Item(b, "WWWLink").GetComponent<WWWDrawButton>();
        Assert.Equal("www.", b.webAddress.text);
        Host.RunSeconds(0.6f);  // the link panel slides up from behind the tool row
        const string full = "https://example.org/a?b=1";
        Host.Type(b.webAddress, "example.com");
        Host.Click(b["GoLink"]);
        Host.Type(b.webAddress, new string('\b', 15) + full);
        Host.Click(b["GoLink"]);
        Host.Click(b["AssignLink"]);
        Assert.Equal(full, link.WebAddressString);
        Host.Click(b["Mouse_button"]);
        Host.Frames(3);
        Host.Click(link.gameObject);
        Assert.Equal(new[] { "https://www.example.com", full, full }, Application.OpenedURLs);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void LeavingTheBoardPutsAwayHideAndPeekControlsButAPeekPanelCanBeTakenUpAgain()
    {
        var b = J27_Drawing.OpenBoardPage();
        Host.Click(b["Hide"]);
        Host.Drag(new Vector2(200, 900), new Vector2(500, 700), 6);
        var hide = Item(b, "HidePanel");
        Host.Click(b["Peek"]);
        Host.Drag(new Vector2(1200, 450), new Vector2(1600, 250), 6);
        var peek = Item(b, "PeekPanel");
        Host.Click(hide.gameObject);
        Assert.True(hide.GetChild(2).gameObject.activeSelf);
        Host.Click(b["Mouse_button"]);
        Host.Frames(3);
        Assert.False(hide.GetChild(2).gameObject.activeSelf || hide.GetChild(3).gameObject.activeSelf);
        Assert.False(peek.GetChild(2).gameObject.activeSelf || peek.GetChild(3).gameObject.activeSelf);
        Host.Click(peek.gameObject);  // from the page: back to the board with the peek panel selected
        Assert.Equal(VisibleWindows.Painting, VisibleWindowModel_static.VisibleWindow);
        Assert.True(peek.GetChild(3).gameObject.activeSelf);
        Assert.Empty(Host.Exceptions);
    }
}
