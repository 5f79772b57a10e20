/*
 * Loads a reference page built with two textures and one 2400×3000 sprite. The test checks that
 * the show more and grammar reference toolbar buttons are active, then opens each pop-up by index
 * through ShowAndHidePopUpPanels and checks the image sizes and layout. Opening index 3 closes
 * index 0, and calling index 3 again closes it and brings back the game canvas and the Module
 * window.
 */
using EngineHost;
using Example;
using UnityEngine;
using Xunit;

public class J36_GrammarReferenceShowMore
{
    [Fact]
    public void ThePagesImagesFillTheShowMoreAndGrammarPanels()
    {
        Scenes.RegisterBuildList();
        Texture[] images = { UI.Texture("Map", 800, 300), UI.Texture("Photo", 600, 400) };
        int page = Host.RegisterScene(Scenes.LessonFolder + "Grammar.unity", () => Reference.BuildReferencePage("Grammar", images, UI.Sprite("Table", 2400, 3000)));
        Assert.True(Scenes.StartProgram());
        var gm = Scenes.UIObjects.gameMaster;
        var popUps = gm.GetComponent<PopUpCanvasesController>();
        gm.LoadSceneById(page);
        Assert.True(Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f));
        // Reads a toolbar button's active state through its IInteractiveButton component.
        bool Active(UIButton b) => Scenes.UIObjects.buttons[(int)b].GetComponent<IInteractiveButton>().isActive();
        Assert.True(Active(UIButton.ShowMore) && Active(UIButton.GrammarReference));

        popUps.ShowAndHidePopUpPanels(0);  // what the toolbar's Show more button asks for
        var showMore = popUps.PopUpCanvases[0].GetComponent<ShowMoreManager>();
        Assert.True(popUps.PopUpCanvases[0].enabled);
        Assert.False(SceneDetails.GameCanvas.enabled);
        Assert.Equal(VisibleWindows.ShowMore, VisibleWindowModel_static.VisibleWindow);
        Assert.Same(images[1], showMore.rawImage[1].texture);
        // 600×400 × 0.972 gives 583.2×388.8.
        Assert.Equal(new Vector2(583.2f, 388.8f), showMore.rawImage[1].rectTransform.sizeDelta);
        // A third image slot exists but stays hidden, because the page only has two images.
        Assert.False(showMore.rawImage[2].gameObject.activeSelf);
        float total = (300 + 400) * 0.972f;  // shorter than the 900 high view: centred
        // total = 700 × 0.972 = 680.4, so the gap is (900 − 680.4)/2 = 109.8. The first image
        // therefore sits at y −109.8 and the container is 790.2 high.
        Assert.Equal(-(900 - total) / 2, showMore.rawImage[0].rectTransform.anchoredPosition.y, 3);
        Assert.Equal(total + (900 - total) / 2, showMore.ShowMore_Container.sizeDelta.y, 3);

        popUps.ShowAndHidePopUpPanels(3);  // grammar reference: the 2400 wide table is fitted to 1920
        var grammar = popUps.PopUpCanvases[3].GetComponent<GrammarReferenceManager>();
        Assert.False(popUps.PopUpCanvases[0].enabled);
        Assert.True(popUps.PopUpCanvases[3].enabled);
        Assert.Equal("Table", grammar.imageLocation.sprite.name);
        // Scaling 2400 wide down to 1920 is a factor of 0.8, so the 3000 height becomes 2400.
        Assert.Equal(new Vector2(1920, 2400), grammar.imageLocation.rectTransform.sizeDelta);
        Assert.Equal(2400, grammar.ShowMore_Container.sizeDelta.y);
        Assert.Equal(1f, grammar.myScrollbar.value);

        // Calling the same index a second time toggles its panel closed.
        popUps.ShowAndHidePopUpPanels(3);
        Assert.False(popUps.PopUpCanvases[3].enabled);
        Assert.True(SceneDetails.GameCanvas.enabled);
        Assert.Equal(VisibleWindows.Module, VisibleWindowModel_static.VisibleWindow);
        Assert.Empty(Host.Exceptions);
    }
}
