/*
 * Builds test pages in code, starts on them, drives pointer and keyboard input through Host, then
 * checks the resulting text, mesh, layout and activity. Each test runs the same order:
 * Scenes.RegisterBuildList, then RegisterPage with a builder lambda that creates and wires the
 * components, then StartOn. Each test ends by asserting that Host caught no exceptions.
 */
using System.Collections.Generic;
using System.Reflection;
using EngineHost;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Example.Games2;

public class J53_PageComponents
{
    /// <summary>
    /// Gives the four corners of a square centred on the origin with half-width s, in the order
    /// bottom-left, top-left, top-right, bottom-right; Square(50) spans -50 to 50 on both axes.
    /// </summary>
    static Vector2[] Square(float s) => new[] { new Vector2(-s, -s), new Vector2(-s, s), new Vector2(s, s), new Vector2(s, -s) };

    [Fact]
    public void CrystalBoxesPolygonFitTextAndEventSystemReadout()
    {
        Scenes.RegisterBuildList();
        int page = RegisterPage("PageComponents", module =>
        {
            var crystal = UI.Text("CrystalText", module, "one\ntwo\nsix", 200, 150).gameObject.AddComponent<CrystalTextController>();
            var boxes = UI.Rect("HitBoxes", module, 100, 400);
            // All four boxes share one text controller, while the text has three lines, so HitBox3
            // has no line to act on.
            for (int i = 0; i < 4; i++) UI.Image("HitBox" + i, boxes).gameObject.AddComponent<CrystalsHitBox>().crystalTextController = crystal;
            var polygon = UI.Add<UIPolygon>("Polygon", module, 200, 200);
            // Three nested rings of half-widths 50, 60 and 70; the first two are set by name
            // through Scenes.Set, the fade ring directly.
            Scenes.Set(polygon, "points", Square(50)); Scenes.Set(polygon, "outerPoints", Square(60)); polygon.outerPointsFade = Square(70);
            var frame = UI.Image("AnswerFrame", module, 220, 100);
            var answer = UI.Text("Answer", frame.transform);
            Scenes.Set(answer.gameObject.AddComponent<ContentSizeFitter>(), "m_VerticalFit", ContentSizeFitter.FitMode.PreferredSize);
            answer.gameObject.AddComponent<ResizeMyParentFrameBasedOnMyTMP>().UseLeanTween = false;
            frame.gameObject.AddComponent<TMP_InputField>().textComponent = answer;
            var readout = UI.Text("Readout", module);
            var read = readout.gameObject.AddComponent<ReadEventSystem>();
            (read.mySystem, read.myText) = (EventSystem.current, readout);
            var caret = UI.Rect("Caret", module, 10, 40).gameObject.AddComponent<LastharacterPosition>();
            (caret.myRect, caret.myText) = ((RectTransform)caret.transform, UI.Text("Typed", module, "", 200, 50));  // nothing typed yet
        });
        Assert.True(StartOn(page));

        // a crystal box past the text's three lines leaves the text alone
        Host.PointerEnter(Find("HitBox3"));
        Assert.Equal("one\ntwo\nsix", Text("CrystalText"));

        // the fade band's seam starts from the last vertex of the outline's inner ring (5..8 on a square)
        var mesh = typeof(Graphic).GetField("lastMesh", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Find<UIPolygon>("Polygon"));
        var indices = (List<int>)mesh.GetType().GetField("indices", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mesh);
        var triangles = new List<(int, int, int)>();
        // Groups the flat index list three at a time, so each tuple is one triangle in its stored
        // vertex order.
        for (int i = 0; i < indices.Count; i += 3) triangles.Add((indices[i], indices[i + 1], indices[i + 2]));
        Assert.Contains((5, 8, 13), triangles);
        Assert.DoesNotContain((5, 12, 13), triangles);

        // a typed answer of three wrapped lines: the fitted text is three lines high and its frame follows
        Host.Type(Find<TMP_InputField>("AnswerFrame"), "the cat sat on the mat by me");
        // Several frames pass so the size fitter and the parent-frame resizer both run after the
        // typed text lands.
        Host.Frames(6);
        // Three wrapped lines at 43.2 each give 129.6; the frame must match the text height
        // exactly.
        Assert.Equal(3 * 43.2f, Find<RectTransform>("Answer").rect.height, 3);
        Assert.Equal(3 * 43.2f, Find<RectTransform>("AnswerFrame").rect.height, 3);

        // The readout is expected to show the event system's name followed by its input module
        // type in brackets.
        Assert.Equal("EventSystem (StandaloneInputModule)", Text("Readout"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void LoopedImageSequenceEndsAfterItsLoops()
    {
        Scenes.RegisterBuildList();
        int page = RegisterPage("ImageSequence", module =>
        {
            var image = UI.Image("Sparkle", module, 100, 100);
            var sequence = image.gameObject.AddComponent<SequenceImages>();
            (sequence.myImage, sequence.Sprites, sequence.frameTime) = (image, new[] { UI.Sprite("Sparkle1"), UI.Sprite("Sparkle2") }, 0.1f);
            (sequence.ActivateOnEnable, sequence.loop, sequence.numberOfLoops, sequence.DestroyAtEnd) = (true, true, 2, false);
        });
        Assert.True(StartOn(page));

        // two passes of two frames, then the sequence hides its image
        Host.RunSeconds(2f);
        // Two sprites at 0.1 s over two loops take 0.4 s, so two seconds leaves ample margin for
        // the image to be hidden.
        Assert.False(Active("Sparkle"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void LoopingMoveStartedOnEnableGoesToItsDestinationAndBack()
    {
        Scenes.RegisterBuildList();
        int page = RegisterPage("MovingPanel", module =>
        {
            var mover = UI.Rect("Mover", module, 50, 50);
            mover.anchoredPosition = new Vector2(-100, 0);
            var move = mover.gameObject.AddComponent<LeanTweenMovementUI>();
            // With autoplay off and playOnEnable on, the move starts on enable: 0.5 s delay, then
            // 1 s linear from x -100 to 100.
            foreach (var (field, value) in new (string, object)[] { ("loop", true), ("autoplay", false), ("playOnEnable", true),
                ("destination", new Vector2(100, 0)), ("type", LeanTweenType.linear), ("animationTime", 1f), ("delay", 0.5f) })
                Scenes.Set(move, field, value);
        });
        Assert.True(StartOn(page));

        // enabled before its first Start: after the delay it reaches the destination, then swings back to where it began
        var mover = Find<RectTransform>("Mover");
        // Three seconds covers the 0.5 s delay plus the 1 s move.
        Assert.True(Host.RunUntil(() => mover.anchoredPosition.x >= 99.9f, 3f));
        // The loop brings it back to x -100 within one more move time plus slack.
        Assert.True(Host.RunUntil(() => mover.anchoredPosition.x <= -99.9f, 1.5f));
        Assert.Empty(Host.Exceptions);
    }
}
