// The host's scenes 0-2 (intro, UI, home page) and a small lesson folder of page scenes, built in code
// with the fields the editor would set.
using System.Collections.Generic;
using System.Linq;
using EngineHost;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds every scene in code. RegisterBuildList gives Host one builder per path, in
    /// build-index order. StartProgram and HomeIsUp then find the intro at index 0 and the home
    /// page at index 2, and BuildUI keeps its objects in UIObjects.
    /// </summary>
    public static class Scenes
    {
        public const string IntroPath = "Assets/Scenes/WHO/Intro.unity";
        public const string UIPath = "Assets/Scenes/WHO/UI.unity";
        public const string HomePath = "Assets/Scenes/WHO/MainMenu.unity";
        /// <summary>
        /// The folder ends in a slash because page paths are formed by appending the file name: for
        /// n = 2 the path is LessonFolder + "Page 2.unity".
        /// </summary>
        public const string LessonFolder = "Assets/Scenes/PE1/CB/Module 1/";

        /// <summary>Resets the engine and registers the build list: 0 intro, 1 UI, 2 home, 3-5 lesson pages.</summary>
        public static void RegisterBuildList(string persistentDataPath = null)
        {
            // The optional path goes straight to Host.Reset, with null as the default. This runs
            // before any scene is registered and before the statics are reset, so the list below
            // belongs to the new run.
            Host.Reset(persistentDataPath);
            ResetStatics();
            Host.RegisterScene(IntroPath, BuildIntro);
            Host.RegisterScene(UIPath, BuildUI);
            Host.RegisterScene(HomePath, BuildHome);
            // The loop runs three times, giving pages 1 to 3 after the three fixed scenes, which
            // makes them the fourth to sixth registrations.
            for (int i = 1; i <= 3; i++)
            {
                // A C# for loop shares one i across iterations, so a lambda capturing i would see
                // its final value 4 and every page would build as "Page 4". The copy n gives each
                // lambda its own value.
                int n = i;
                Host.RegisterScene(LessonFolder + "Page " + n + ".unity", () => BuildPage("Page " + n));
            }
        }

        /// <summary>The scripts' static state lives for the whole player run; a new run starts it afresh.</summary>
        static void ResetStatics()
        {
            // These public statics are assigned directly. moduleLogicArray set to null keeps
            // HomeIsUp false until a new page fills it.
            SceneDetails.loadingPageComplete = true;
            SceneDetails.moduleLogicArray = null;
            SceneDetails.soundManager = null;
            SceneDetails.LoadedModulePath = null;
            SceneDetails.isSceneATask = false;
            SceneDetails.TaskIndex = -1;
            SceneDetails.TaskCount = 0;
            // Enviroment and VisibleWindow through their backing fields: their setters would run book-change and
            // window-leaving code on the destroyed objects of the run before; the tool bar flags are internal
            SetStatic(typeof(SceneDetails), "_enviroment", Enviroment.Coursebook);
            // PreviousBookType has no side effects worth avoiding, so it is assigned directly
            // rather than by reflection.
            SceneDetails.PreviousBookType = 0;
            SetStatic(typeof(SceneDetails), "isWhiteboardPanelVisible", false);
            SetStatic(typeof(SceneDetails), "isWhiteboardPanelSelectedToBeVisible", false);
            // The same backing-field approach is used on a second class, so its setter does not
            // run on objects from the previous run.
            SetStatic(typeof(VisibleWindowModel_static), "_visibleWindow", VisibleWindows.Module);
        }

        /// <summary>
        /// The field is looked up by its exact name, public or not. A misspelled or renamed field
        /// makes GetField return null, and the SetValue call then throws. The instance argument is
        /// null because the field is static.
        /// </summary>
        static void SetStatic(System.Type type, string field, object value) =>
            type.GetField(field, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(null, value);

        /// <summary>Loads scene 0 and runs frames until the home page's MainMenuLogic is the module logic.</summary>
        public static bool StartProgram(float maxSeconds = 60f)
        {
            // By build index, 0 is the intro registered first. In single mode this load replaces
            // whatever scenes are open.
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
            // The result is whatever RunUntil returns for HomeIsUp within maxSeconds, 60 by
            // default.
            return Host.RunUntil(HomeIsUp, maxSeconds);
        }

        /// <summary>
        /// The intro must be gone, scene 2 must be loaded, and the first module logic must be
        /// MainMenuLogic. Because &amp;&amp; short-circuits, the null and length checks come first,
        /// and indexing [0] never throws on a null or empty array.
        /// </summary>
        public static bool HomeIsUp() =>
            !UnityEngine.SceneManagement.SceneManager.GetSceneByBuildIndex(0).IsValid()
            && SceneDetails.moduleLogicArray != null && SceneDetails.moduleLogicArray.Length > 0
            && SceneDetails.moduleLogicArray[0] is MainMenuLogic
            && UnityEngine.SceneManagement.SceneManager.GetSceneByBuildIndex(2).isLoaded;

        // ---------------- scene 0: intro ----------------
        public static void BuildIntro()
        {
            var canvas = UI.Canvas("IntroCanvas", 50);   // over the UI scene, which loads under it
            var root = canvas.transform;
            // The intro controller sits on the canvas root, alongside the white Image that serves
            // as the background and the AudioSource playing the intro music.
            var intro = root.gameObject.AddComponent<IntroPageController>();
            root.gameObject.AddComponent<Image>().color = Color.white;
            var audio = root.gameObject.AddComponent<AudioSource>();
            audio.clip = UI.Clip("IntroMusic", 20f);
            audio.playOnAwake = true;

            var logoGroup = UI.Fill("Logo", root);
            // This CanvasGroup wraps the whole logo animation. It is handed to the controller as
            // animationCanvasGroup at the end.
            var group = logoGroup.gameObject.AddComponent<CanvasGroup>();
            var logo = UI.Fill("LogoAnimation", logoGroup);
            var anim = logo.gameObject.AddComponent<TweenLogoAnimation>();

            // The pen is a parent rect holding its tip and graphic, so moving anim.Pen carries
            // both children.
            anim.Pen = UI.Rect("Pen", logo, 120, 40);
            UI.Image("PenTip", anim.Pen, 20, 20);
            anim.PenGraphic = UI.Image("PenGraphic", anim.Pen, 120, 40).gameObject;
            // The waypoint and end objects are 1 by 1 rects that serve only as positions for the
            // tweens. Only their anchoredPosition values matter.
            anim.PenWayPoint1Position = UI.Rect("PenWayPoint1", logo, 1, 1);
            anim.PenWayPoint1Position.anchoredPosition = new Vector2(-206f, -135.9f);
            anim.PenEndPosition = UI.Rect("PenEnd", logo, 1, 1);
            anim.PenEndPosition.anchoredPosition = new Vector2(-600f, -135.9f);
            anim.publication = UI.Image("Publication", logo, 300, 80).rectTransform;
            anim.PublicationWayPoint1Position = UI.Rect("PublicationWayPoint1", logo, 1, 1);
            anim.PublicationWayPoint1Position.anchoredPosition = new Vector2(0, -60);
            anim.sphere1 = UI.Image("Sphere1", logo, 40, 40).gameObject;
            anim.sphere2 = UI.Image("Sphere2", logo, 40, 40).gameObject;
            anim.glare = UI.Image("Glare", logo, 60, 60).gameObject;
            // insideGlare is a child of glare, so it moves and shows together with it.
            anim.insideGlare = UI.Image("InsideGlare", anim.glare.transform, 30, 30).gameObject;
            anim.glareEndPoint = UI.Rect("GlareEnd", logo, 1, 1);
            anim.sphereEndPoint = UI.Rect("SphereEnd", logo, 1, 1);
            anim.WhitePanelAtStart = UI.Image("WhitePanelAtStart", logo, 1920, 1080).gameObject;
            anim.ValrirexMainLogo = UI.Image("MainLogo", logo, 400, 200).rectTransform;
            // easeOutBack is a LeanTween ease that overshoots its target slightly before settling,
            // used here for the scale tween.
            anim.scaleEaseType = LeanTweenType.easeOutBack;

            intro.logoAnimationScript = anim;
            intro.WhitePanel = UI.Image("WhitePanel", root, 1920, 1080).rectTransform;
            // The controller's logo is the same object as the animation's main logo, so both
            // scripts act on one GameObject.
            intro.ValrirexLogo = anim.ValrirexMainLogo.gameObject;
            intro.book = UI.Image("Book", root, 300, 400).gameObject;
            intro.animationCanvasGroup = group;
            intro.audioSource = audio;
            intro.whiteBackground = UI.Image("WhiteBackground", root, 1920, 1080).rectTransform;
            // The white background starts fully transparent and ignores raycasts. Until it is
            // coloured, it neither shows nor blocks pointer events.
            intro.whiteBackground.GetComponent<Image>().color = Color.clear;
            intro.whiteBackground.GetComponent<Image>().raycastTarget = false;
            intro.ClickableLogo = UI.Image("ClickableLogo", root, 400, 200).gameObject;
        }

        // ---------------- scene 1: UI ----------------
        /// <summary>The objects of the UI scene that tests reach for.</summary>
        public sealed class UIScene
        {
            /// <summary>
            /// Tests reach the UI scene through these fields. Each BuildUI call replaces the whole
            /// object.
            /// </summary>
            public GameMaster gameMaster;
            public AudioSource musicSource, fxSource;
            public GameObject[] buttons;
            public AudioClip[] fxClips;
        }
        public static UIScene UIObjects;

        /// <summary>
        /// There are 17 names, and their index is the button id: MakeButton casts i to UIButton,
        /// and BubbleText indexes buttons by (int)UIButton. This order must therefore follow the
        /// UIButton enum.
        /// </summary>
        static readonly string[] buttonNames = { "Home", "GoUp", "Previous", "Next", "BookType", "Reset", "Check", "ShowAll", "ShowMore", "WordSearch", "WordList", "GrammarReference", "ShowVideo", "Captions", "Timer", "PlayPause", "Stop" };

        public static void BuildUI()
        {
            var ui = UIObjects = new UIScene();
            // The EventSystem with a StandaloneInputModule is what delivers pointer events to the
            // canvases and EventTriggers built in this scene.
            UI.Node("EventSystem").AddComponent<EventSystem>().gameObject.AddComponent<StandaloneInputModule>();

            // sounds shared by every scene
            var sound = UI.Node("SoundManager");
            var setUpSound = sound.AddComponent<SetUpStaticSoundManager>();
            // Each chained assignment stores the same AudioSource both in the sound manager and in
            // UIObjects, so tests see exactly the sources the manager plays on.
            setUpSound.FxAudioSource = ui.fxSource = sound.AddComponent<AudioSource>();
            setUpSound.MusicAudioSource = ui.musicSource = sound.AddComponent<AudioSource>();
            // Seven effect clips, each one second long, are made in the order of the names. The
            // array index of a clip is its position in this list, for example 4 for "Right".
            setUpSound.audioClips = ui.fxClips = new[] { "Click", "StrongClick", "Hover", "TextAppearing", "Right", "Wrong", "Victory" }.Select(n => UI.Clip(n, 1f)).ToArray();
            setUpSound.musicClips = new[] { UI.Clip("MenuMusic", 120f) };

            var canvas = UI.Canvas("UI_Canvas", 10);
            var root = canvas.transform;
            AddCursor();

            // the GameMaster under the canvas its tool bar controller asks to fit the video screen again
            var gmGo = UI.Node("GameMaster", root);
            root.gameObject.AddComponent<AlertCanvasRectChange>();
            gmGo.tag = "GameMaster";
            var gm = ui.gameMaster = gmGo.AddComponent<GameMaster>();
            var settings = gmGo.AddComponent<SettingsManager>();
            var toolbar = gmGo.AddComponent<WhiteBoardToolBarController>();
            // These four are fetched, not added. The field assignments below need each of them to
            // already be on gmGo by this point; otherwise GetComponent finds nothing and the first
            // assignment fails.
            var buttonsSetUp = gmGo.GetComponent<ButtonsSetUpController>();
            var popUps = gmGo.GetComponent<PopUpCanvasesController>();
            var whiteboard = gmGo.GetComponent<WhiteboardInteraction>();
            var av = gmGo.GetComponent<AVController>();
            gmGo.AddComponent<UI_InitialLoad>();
            gm.audioSource = gmGo.AddComponent<AudioSource>();

            // information bubbles and the button look
            var info = UI.Node("InfoBubbles", root).AddComponent<LoadAllCaptionsToInfoBubblesModel>();
            var look = UI.Node("InteractionGroupInfo", root).AddComponent<InteractionGroupInfo>();
            // The fx source is shared, so button sounds play on the same AudioSource the sound
            // manager uses for effects.
            look.gameMaster = gm;
            look.audioSource = ui.fxSource;
            look.normalButtonColor = new Color(0.2f, 0.4f, 0.8f); look.normalIconColor = Color.white;
            look.highlightedButtonColor = new Color(0.3f, 0.5f, 0.9f); look.toggledButtonColor = new Color(1f, 0.6f, 0.1f);
            look.toggledIconColor = Color.white; look.disabledButtonColor = Color.gray; look.disabledIconColor = new Color(0.8f, 0.8f, 0.8f);

            // the control bar along the bottom edge (the code moves its interaction group up and down in it): sockets
            // holding the UIButton buttons in enum order, in a row from the left; the audio progress bar on the right
            var navigation = UI.Rect("NavigationBar", root, 1920, 100);
            // An anchor and pivot of (0.5, 0) put the bar's bottom edge on the canvas bottom,
            // centred horizontally.
            navigation.anchorMin = navigation.anchorMax = navigation.pivot = new Vector2(0.5f, 0);
            var navigationGroup = navigation.gameObject.AddComponent<CanvasGroup>();
            var interactionGroup = UI.Rect("UIInteractionGroup", navigation, 1920, 90);
            // These are the x positions of the five sockets. Later code subtracts them again to
            // keep their children in bar coordinates.
            float[] socketX = { -335, 25, 300, 430, 850 };
            var sockets = Enumerable.Range(0, 5).Select(i => UI.Rect("Socket" + i, interactionGroup, 300, 90)).ToArray();
            for (int i = 0; i < 5; i++) sockets[i].anchoredPosition = new Vector2(socketX[i], 0);
            var bookTypeSocket = UI.Rect("BookTypeSocket", interactionGroup, 200, 90).gameObject;
            ((RectTransform)bookTypeSocket.transform).anchoredPosition = new Vector2(-920 + 90 * (int)UIButton.BookType, 0);
            var buttons = ui.buttons = new GameObject[buttonNames.Length];
            for (int i = 0; i < buttons.Length; i++)
            {
                // Parent by index, assuming the enum follows buttonNames: BookType (4) goes to its
                // own socket; Check and ShowAll (6 to 7) to socket 0; ShowMore to Captions (8 to
                // 13) to socket 1; Timer, PlayPause and Stop (14 to 16) to socket 3; everything
                // else to the interaction group. Sockets 2 and 4 receive no buttons here.
                var parent = i == (int)UIButton.BookType ? bookTypeSocket.transform : i >= (int)UIButton.Check ? sockets[i < 8 ? 0 : i < 14 ? 1 : 3] : interactionGroup;
                buttons[i] = MakeButton(buttonNames[i], (UIButton)i, parent, look, navigationGroup, gm);
                ((RectTransform)buttons[i].transform).anchoredPosition = new Vector2(-920 + 90 * i - ((RectTransform)parent).anchoredPosition.x, 0);
            }

            // the renamed info texts are those in the bubbles of their buttons
            TMP_Text BubbleText(UIButton b) => buttons[(int)b].transform.Find("InfoBubble/Info").GetComponent<TMP_Text>();
            (info.captionsInfo, info.upwardsInfo, info.bookTypeInfo) = (BubbleText(UIButton.Captions), BubbleText(UIButton.GoUp), BubbleText(UIButton.BookType));
            buttonsSetUp.InteractionButtons = buttons;
            // The sockets are passed as GameObjects in the same 0 to 4 order as socketX.
            buttonsSetUp.InteractionSockets = sockets.Select(r => r.gameObject).ToArray();
            buttonsSetUp.BookTypeSocket = bookTypeSocket;
            // the painting-panel blockers, on a canvas of their own over task pages (order 0) and under menu pages (PageCanvas),
            // the pop-ups and this canvas: the blocker covers the page; the magnifier's parts A and B its title strip and scroll bar
            var blockers = UI.Fill("PaintingPanelBlockers", root).gameObject.AddComponent<Canvas>();
            (blockers.overrideSorting, blockers.sortingOrder) = (true, 1);
            buttonsSetUp.PaintingPanelBlocker = UI.Add<NonDrawingGraphic>("PaintingPanelBlocker", blockers.transform, 1920, 1080).gameObject;
            var partA = UI.Add<NonDrawingGraphic>("PaintingPanelBlockerA", blockers.transform, 1920, 100).rectTransform;
            // With a height of 100 and centre y at 490, part A spans 440 to 540, the top strip of
            // a 1080-high frame centred on 0. Part B, 30 wide at x 945, spans 930 to 960, the
            // right edge of a 1920-wide frame.
            partA.anchoredPosition = new Vector2(0, 490);
            var partB = UI.Add<NonDrawingGraphic>("PaintingPanelBlockerB", blockers.transform, 30, 1080).rectTransform;
            partB.anchoredPosition = new Vector2(945, 0);
            (buttonsSetUp.PaintingPanelBlockerPartA, buttonsSetUp.PaintingPanelBlockerPartB) = (partA.gameObject, partB.gameObject);
            buttonsSetUp.navigationCanvasGroup = navigationGroup;
            buttonsSetUp.uiInteractionGroupRect = interactionGroup;
            buttonsSetUp.backgroundWhitePanel = UI.RawImage("BackgroundWhitePanel", root, 1920, 1080);
            buttonsSetUp.backgroundWhitePanel.raycastTarget = false;
            // As the first sibling, the white panel is drawn behind everything else on the UI
            // canvas. Because it takes no raycasts, clicks pass through it.
            buttonsSetUp.backgroundWhitePanel.transform.SetAsFirstSibling();

            // audio progress bar
            var bar = UI.Rect("AudioProgressBar", sockets[3], 400, 20);
            // The bar is a child of socket 3, so its local x of 760 - 430 = 330 places it at 760
            // in bar coordinates, to the right of the buttons.
            bar.anchoredPosition = new Vector2(760 - socketX[3], 0);
            var progress = bar.gameObject.AddComponent<AudioProgressBar>();
            progress.slider = UI.Add<Slider>("Slider", bar, 400, 20);
            progress.audioSliderBlocker = UI.Add<NonDrawingGraphic>("SliderBlocker", bar, 400, 20).gameObject;
            // One AudioProgressBar is shared by three owners: the buttons setup, the AV
            // controller, and the pop-up controller, which receives its GameObject.
            buttonsSetUp.audioProgressBar = progress;
            av.audioProgressBar = progress;
            popUps.audioProgressBar = bar.gameObject;

            // whiteboard tool bar
            var wbPanel = UI.Rect("WhiteBoardPanel", root, 1920, 120);
            var wbGroup = wbPanel.gameObject.AddComponent<CanvasGroup>();
            // The tool bar controller and the buttons setup both receive the same panel rect and
            // CanvasGroup, so they move and fade one panel.
            buttonsSetUp.whiteboardCanvasGroup = wbGroup;
            buttonsSetUp.whiteBoardPanelRect = wbPanel;
            toolbar.whiteBoardPanelRect = wbPanel;
            toolbar.uiInteractionGroupRect = interactionGroup;
            toolbar.WhiteboardCanvasGroup = wbGroup;
            toolbar.toggleWhiteboardSocket = UI.Rect("ToggleWhiteboardSocket", root, 100, 40).gameObject;
            toolbar.ToggleWhiteBoardbutton = UI.Rect("ToggleWhiteBoardButton", toolbar.toggleWhiteboardSocket.transform, 100, 40);
            UI.Text("Label", UI.Rect("LabelHolder", toolbar.ToggleWhiteBoardbutton, 100, 40), "Show Tools");

            // pop-up panels: show more, word search, word list, grammar reference, video, captions; under this canvas, so the
            // control bar stays over them (and over the word search's list, which runs on below its view)
            popUps.PopUpCanvases = new Canvas[6];
            popUps.CanvasGroups = new CanvasGroup[6];
            popUps.isCanvasOpen = new bool[6];
            popUps.isCanvasLoaded = new bool[6];
            string[] popUpNames = { "ShowMore", "WordSearch", "WordList", "GrammarReference", "Video", "Captions" };
            for (int i = 0; i < 6; i++)
            {
                // The sort orders run from 3 for ShowMore to 8 for Captions. Each canvas is
                // disabled straight away, so no pop-up shows at start.
                var c = UI.Canvas(popUpNames[i] + "_Canvas", 3 + i);
                popUps.PopUpCanvases[i] = c;
                popUps.CanvasGroups[i] = c.gameObject.AddComponent<CanvasGroup>();
                c.enabled = false;
            }
            // Index 2 is "WordList" in popUpNames, so the word-list manager is attached to that
            // pop-up's canvas.
            var wordList = popUps.wordListManager = popUps.PopUpCanvases[2].gameObject.AddComponent<WordListManager>();

            // whiteboard interaction
            whiteboard.gameMaster = gm;
            whiteboard.whiteBoardControls = UI.Node("WhiteboardControls", wbPanel).AddComponent<WhiteboardControls>();
            whiteboard.whiteBoardControls.whiteboardInteraction = whiteboard;
            whiteboard.whiteBoardControls.ZoomPanel = UI.Rect("ZoomPanel", wbPanel, 200, 60).gameObject;
            whiteboard.zoomInButton = UI.Image("ZoomIn", wbPanel, 40, 40);
            whiteboard.zoomOutButton = UI.Image("ZoomOut", wbPanel, 40, 40);
            whiteboard.UIPanelBlocker = UI.Add<NonDrawingGraphic>("UIPanelBlocker", root, 1920, 1080).gameObject;
            // Taking wbPanel's index moves the blocker into that slot and pushes wbPanel one place
            // later. The blocker then draws after everything before the panel and before the panel
            // itself.
            whiteboard.UIPanelBlocker.transform.SetSiblingIndex(wbPanel.GetSiblingIndex());   // over the control bar, under the tools
            whiteboard.UIPanelBlocker.SetActive(false);
            whiteboard.MagnifierImage = UI.Image("Magnifier", wbPanel, 40, 40);
            // The Drawable2 and the whiteboard reference each other through myDrawable and
            // whiteboardInteraction.
            var drawable = whiteboard.myDrawable = UI.Rect("Drawable", wbPanel, 1920, 1080).gameObject.AddComponent<FreeDraw.Drawable2>();
            drawable.whiteboardInteraction = whiteboard;
            drawable.undoButton = UI.Image("Undo", wbPanel, 40, 40);
            drawable.redoButton = UI.Image("Redo", wbPanel, 40, 40);

            var notesImage = UI.Image("NotesIndicator", wbPanel, 40, 40);
            notesImage.raycastTarget = false;   // a sign only
            var notes = notesImage.gameObject.AddComponent<NotesIndicator>();
            notes.BlankNotes = UI.Sprite("BlankNotes");
            notes.NotesTick = UI.Sprite("NotesTick");
            var textController = UI.Rect("DrawTextController", wbPanel, 300, 60).gameObject;
            // The text controller is tagged as well as named, so code that searches by tag can
            // find it.
            textController.tag = "DrawTextController";
            textController.AddComponent<DrawTextController>().myPanelInput = UI.Add<TMP_InputField>("FontSize", textController.transform, 80, 40);

            // notepad
            var notePadCanvas = whiteboard.NotePadCanvas = UI.Canvas("NotePad_Canvas", 15);
            notePadCanvas.enabled = false;
            // One NotePadManager is stored in three places: the whiteboard, the drawable and the
            // local variable. Likewise, at the next lines, one RawImage serves as both
            // notePadRawImage and drawable.notepadRawImage.
            var notePad = whiteboard.notePadManager = drawable.notePadManager = notePadCanvas.gameObject.AddComponent<NotePadManager>();
            notePad.whiteboardInteraction = whiteboard;
            notePad.notePadRawImage = drawable.notepadRawImage = UI.RawImage("NotePadRawImage", notePadCanvas.transform, 1720, 840);
            notePad.pageCounter = UI.Text("PageCounter", notePadCanvas.transform, "1/1");
            notePad.NextPageButton = UI.Image("NextPage", notePadCanvas.transform, 40, 40);
            notePad.PreviousPageButton = UI.Image("PreviousPage", notePadCanvas.transform, 40, 40);
            notePad.RemoveButton = UI.RawImage("RemovePage", notePadCanvas.transform, 40, 40);
            // The confirmation canvas is ordered 16, one above the notepad's 15, and also starts
            // disabled.
            notePad.ConfirmationCanvas = UI.Canvas("NotePadConfirmation_Canvas", 16);
            notePad.ConfirmationCanvas.enabled = false;

            // These builders run after the pop-up arrays, whiteboard and buttons exist, since they
            // receive those objects.
            Media.AddToUI(ui, popUps, buttonsSetUp, whiteboard);
            Reference.AddToUI(popUps, gm);
            Whiteboard.AddTools(whiteboard);
            // The Timer button is passed by its enum index. BuildTimer needs the NonDrawingGraphic
            // that MakeButton added to it.
            BuildTimer(gm, buttons[(int)UIButton.Timer], interactionGroup);

            // scene transition
            var fade = UI.Image("FadeToBlack", root, 1920, 1080);
            // The fade image starts transparent and takes no raycasts, so it stays invisible and
            // lets clicks through until the fade animation runs.
            fade.color = Color.clear;
            fade.raycastTarget = false;
            var transition = gmGo.AddComponent<SceneTransition>();
            transition.fadeToBlackAnimation = fade.gameObject.AddComponent<FadeToBlackAnimation>();
            transition.fadeToBlackAnimation.plane = fade.rectTransform;
            // The transition sits on gmGo with the GameMaster, which reaches it through
            // gm.sceneTransition.
            gm.sceneTransition = transition;
            Navigation.AddToUI(ui, root);
        }

        /// <summary>The on-screen cursor (CursorControllerUI; CursorControllerStatic reaches its parts by child index):
        /// Cursor_Canvas > 0 CursorHolder (TargetRect, follows the mouse) > 0 Cursor (cursorRect, cursorImage) > Particles,
        /// and 1 Brush (hidden); Cursor_Canvas > 1 Effect (the click effect). Nothing on it takes raycasts.</summary>
        static void AddCursor()
        {
            // The order 100 is the highest number passed to UI.Canvas in this file.
            var canvas = UI.Canvas("Cursor_Canvas", 100);
            // Creation order fixes the child indexes that CursorControllerStatic relies on. The
            // holder is made first, becoming child 0, and the effect last, becoming child 1;
            // inside the holder, Cursor comes before Brush.
            var holder = UI.Rect("CursorHolder", canvas.transform, 60, 60);
            // Anchoring at the bottom-left corner makes the holder's anchoredPosition count from
            // the canvas's lower-left.
            holder.anchorMin = holder.anchorMax = Vector2.zero;
            var image = UI.Image("Cursor", holder, 40, 40);
            image.raycastTarget = false;
            UI.Rect("Particles", image.transform, 10, 10);
            UI.Rect("Brush", holder, 40, 40).gameObject.SetActive(false);
            var effect = UI.Rect("Effect", canvas.transform, 40, 40);
            effect.gameObject.SetActive(false);
            var cursor = canvas.gameObject.AddComponent<CursorControllerUI>();
            cursor.cursorImage = image; cursor.cursorRect = image.rectTransform; cursor.TargetRect = holder; cursor.EffectRect = effect;
            cursor.handCursor = UI.Sprite("Hand"); cursor.handDragCursor = UI.Sprite("DragHand"); cursor.selectedCursor = UI.Sprite("Arrow");
            (cursor.pen, cursor.marker, cursor.text, cursor.eraser) = (UI.Sprite("PenCursor"), UI.Sprite("MarkerCursor"), UI.Sprite("TextCursor"), UI.Sprite("EraserCursor"));
            (cursor.magnifier, cursor.peek, cursor.hide, cursor.earth) = (UI.Sprite("MagnifierCursor"), UI.Sprite("PeekCursor"), UI.Sprite("HideCursor"), UI.Sprite("EarthCursor"));
        }

        /// <summary>The classroom timer panel, opened by the toolbar's Timer button.</summary>
        static void BuildTimer(GameMaster gm, GameObject toolbarButton, Transform toolbar)
        {
            var canvas = UI.Canvas("Timer_Canvas", 30);
            var timerGo = canvas.gameObject;
            // With blocksRaycasts false, nothing under this canvas catches pointer events through
            // the group.
            timerGo.AddComponent<CanvasGroup>().blocksRaycasts = false;
            canvas.enabled = false;
            var timer = timerGo.AddComponent<Timer>();
            timerGo.AddComponent<AudioSource>();
            var panel = UI.Image("TimerPanel", canvas.transform, 600, 400).rectTransform;
            panel.pivot = new Vector2(0.25f, 0.125f);   // its centre at local (150, 150): the digits come back to (150, 147) from the toolbar
            var digits = UI.Rect("MinutesSeconds", panel, 400, 150);
            var minutes = UI.Text("Minutes", digits, "00", 150, 150);
            var seconds = UI.Text("Seconds", digits, "00", 150, 150);
            // The digits and the drag areas share the same offsets of ±76 and 11, and the same 150
            // by 150 size, so each area lies under its number.
            minutes.rectTransform.anchoredPosition = new Vector2(-76, 11);
            seconds.rectTransform.anchoredPosition = new Vector2(76, 11);
            minutes.raycastTarget = seconds.raycastTarget = false;   // the drag areas take the presses, under them when the digits come back
            // Each tuple gives the area's name, the flag passed to TimeDrag, and its x position,
            // so the minutes and seconds areas get identical wiring apart from the Drag argument.
            foreach (var (name, isMinutes, x) in new[] { ("MinutesDrag", true, -76f), ("SecondsDrag", false, 76f) })
            {
                var area = UI.Add<NonDrawingGraphic>(name, panel, 150, 150);
                area.rectTransform.anchoredPosition = new Vector2(x, 11);
                var trigger = area.gameObject.AddComponent<EventTrigger>();
                Wire(trigger, EventTriggerType.PointerDown, timer, "Clicked");
                // Only Drag carries an argument. The boxed bool is never null, so Wire uses the
                // argument overload even when isMinutes is false.
                Wire(trigger, EventTriggerType.Drag, timer, "TimeDrag", isMinutes);
                Wire(trigger, EventTriggerType.PointerUp, timer, "MouseReleased");
                Wire(trigger, EventTriggerType.PointerEnter, timer, "CursorEntered");
                Wire(trigger, EventTriggerType.PointerExit, timer, "CursorExit");
            }
            var start = UI.Image("StartButton", panel, 160, 60);
            start.rectTransform.anchoredPosition = new Vector2(-100, -140);
            start.raycastTarget = false;
            start.gameObject.AddComponent<Button>().onClick.AddPersistentListener(timer, "StartTimer");
            var reset = UI.Image("ResetButton", panel, 160, 60);
            reset.rectTransform.anchoredPosition = new Vector2(100, -140);
            reset.raycastTarget = false;
            reset.gameObject.AddComponent<Button>().onClick.AddPersistentListener(timer, "ResetTimer");
            var close = UI.Image("CloseButton", panel, 40, 40);
            close.rectTransform.anchoredPosition = new Vector2(280, 180);
            close.gameObject.AddComponent<Button>().onClick.AddPersistentListener(timer, "ClosePanel");

            // Set writes these fields by name through reflection, so each string must match the
            // Timer field exactly.
            Set(timer, "gameMaster", gm);
            Set(timer, "timerTextMinutes", minutes);
            Set(timer, "timerTextSeconds", seconds);
            Set(timer, "TimeIsUpSound", UI.Clip("TimeIsUp", 2f));
            // This is the NonDrawingGraphic that MakeButton put on every button's root object.
            Set(timer, "timerButton", toolbarButton.GetComponent<NonDrawingGraphic>());
            var label = UI.Text("StartLabel", start.transform, "Start", 160, 60);
            label.raycastTarget = false;
            Set(timer, "StartButtonText", label);
            Set(timer, "StartButton", start);
            Set(timer, "ResetButton", reset);
            Set(timer, "cursorTexture", UI.Texture("DragCursor", 32, 32));
            Set(timer, "timerCanvas", canvas);
            Set(timer, "minutesSecondsOBJ", digits.gameObject);
            // The reference point is a child of the toolbar group passed in, the interaction
            // group, so it moves with the control bar.
            Set(timer, "ToolBarReferencePoint", UI.Rect("TimerReferencePoint", toolbar, 10, 10).gameObject);
            Set(timer, "easeTypeIN", LeanTweenType.easeInOutSine);
            Set(timer, "easeTypeOUT", LeanTweenType.easeInOutSine);
            var trigger14 = toolbarButton.AddComponent<EventTrigger>();
            // A click on the toolbar's Timer button calls ToggleTimer through an EventTrigger on
            // that button.
            Wire(trigger14, EventTriggerType.PointerClick, timer, "ToggleTimer");
        }

        /// <summary>An editor-wired event-trigger entry: calls method on target, with a fixed argument if one is given.</summary>
        public static void Wire(EventTrigger trigger, EventTriggerType type, Object target, string method, object argument = null)
        {
            // Each call adds one new entry, even when the trigger already has one for the same
            // event type.
            var entry = new EventTrigger.Entry { eventID = type };
            // The overload is chosen by whether argument is null. A fixed argument of null cannot
            // be passed, because such a call is wired to the method with no argument.
            if (argument == null) entry.callback.AddPersistentListener(target, method);
            else entry.callback.AddPersistentListener(target, method, argument);
            trigger.triggers.Add(entry);
        }

        /// <summary>Sets a serialized field the way the editor's inspector does, private [SerializeField] ones included.</summary>
        public static void Set(object component, string field, object value)
        {
            // GetType gives the runtime type. Private fields declared on a base class are not
            // returned. If the name is not found, f is null and SetValue throws.
            var f = component.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            f.SetValue(component, value);
        }

        static GameObject MakeButton(string name, UIButton id, Transform parent, InteractionGroupInfo look, CanvasGroup group, GameMaster gm)
        {
            // The button root is an 80 by 80 rect. Its children come in order: Button (holding
            // Icon), then InfoBubble. The BookType case adds the menu as child 2, then the label.
            var rt = UI.Rect(name, parent, 80, 80);
            var go = rt.gameObject;
            go.AddComponent<NonDrawingGraphic>();
            // only the button's NonDrawingGraphic takes raycasts at first (the scripts turn them off on a turned-off button)
            var holder = UI.RawImage("Button", rt, 80, 80);
            var icon = UI.RawImage("Icon", holder.transform, 60, 60);
            // Neither the holder nor the icon takes raycasts, so presses land on the root's
            // NonDrawingGraphic.
            holder.raycastTarget = icon.raycastTarget = false;
            var bubble = UI.Rect("InfoBubble", rt, 160, 40).gameObject;
            UI.Text("Info", bubble.transform, name, 160, 40).raycastTarget = false;
            // The bubble starts hidden. BuildUI still finds its text by path, since Find also
            // searches inactive children.
            bubble.SetActive(false);
            switch (id)
            {
                case UIButton.BookType:
                    var drop = go.AddComponent<MyUIDropDown>();
                    drop.buttonImage = holder;
                    var menu = UI.Rect("BookTypeMenu", rt, 360, 240);   // child 2, where the scripts look for it
                    menu.anchorMin = menu.anchorMax = new Vector2(0.5f, 1); menu.pivot = new Vector2(0.5f, 0);   // the entries stand on the button
                    drop.BookTypeMenu = menu.gameObject;
                    drop.BookTypeMenu.SetActive(false);
                    drop.MenuSetHeight = 240;
                    drop.ButtonTMP = UI.Text("Label", rt, "Coursebook");
                    drop.ButtonTMP.raycastTarget = false;
                    // The backing is parented to the socket, not the button, and starts at height
                    // 0. It is moved first so it draws behind the button.
                    var backing = drop.SocketThatOpensRect = UI.RawImage("Backing", parent, 360, 0).rectTransform;
                    backing.GetComponent<RawImage>().raycastTarget = false;
                    backing.SetAsFirstSibling();   // behind the button
                    backing.anchorMin = backing.anchorMax = backing.pivot = new Vector2(0.5f, 0);   // it grows upwards from the bar as the menu opens
                    drop.buttonAreaRaycast = go.GetComponent<NonDrawingGraphic>();
                    // Ten colours are spaced evenly in hue: i / 10 gives hues 0, 0.1 … 0.9, all at
                    // saturation 0.6 and value 0.9.
                    drop.SelectedColors = Enumerable.Range(0, 10).Select(i => Color.HSVToRGB(i / 10f, 0.6f, 0.9f)).ToArray();
                    break;
                case UIButton.PlayPause:
                    var play = go.AddComponent<MyUIPlayPauseButton>();
                    play.buttonImage = holder; play.IconImage = icon; play.InfoBubble = bubble; play.genericButtoninfo = look;
                    play.play = UI.Texture("PlayIcon"); play.pause = UI.Texture("PauseIcon");
                    break;
                case UIButton.Stop:
                    var stop = go.AddComponent<MyUIStopButton>();
                    stop.buttonImage = holder; stop.stopIcon = icon; stop.InfoBubble = bubble; stop.genericButtoninfo = look;
                    go.GetComponent<NonDrawingGraphic>().raycastTarget = false;   // off: its image takes the presses once it is turned on
                    break;
                default:
                    // The remaining ids from Check upward become toggles; BookType, PlayPause and
                    // Stop are handled by their own cases above. Those below Check (Home, GoUp,
                    // Previous, Next, Reset) become plain buttons.
                    if (id >= UIButton.Check)
                    {
                        var toggle = go.AddComponent<MyUIToggle>();
                        toggle.genericButtoninfo = look; toggle.myButtonImageHolder = holder.gameObject; toggle.InfoBubble = bubble;
                        // The icon texture name is the button name plus "Icon", for example
                        // "CheckIcon".
                        toggle.icon1 = UI.Texture(name + "Icon");
                    }
                    else
                    {
                        var button = go.AddComponent<MyUIButton>();
                        // ID stores the enum value as an int, the same as the button's index in
                        // buttonNames.
                        button.genericButtoninfo = look; button.myButton = holder.gameObject; button.InfoBubble = bubble; button.ID = (int)id;
                        button.EnableInteractionAfterClick = id == UIButton.Reset;   // the others' page loads turn them back on
                    }
                    break;
            }
            return go;
        }

        // ---------------- scene 2: home page ----------------
        public static void BuildHome()
        {
            // The home page's PageManager marks it as not a task and hides the whiteboard bar.
            var pm = UI.Node("PageManager").AddComponent<PageManager>();
            pm.IsTask = false;
            pm.enableWhiteboardBar = false;
            // The home page builds its own simpler frame: a Menu_canvas holding the main menu,
            // with no scroll view.
            var canvas = PageCanvas(false);
            var menu = UI.Fill("MainMenu", canvas.transform);
            menu.gameObject.AddComponent<MainMenuLogic>();
            pm.ModuleOfTask = menu.gameObject;
            // The draw area is a plain RawImage under the menu, sized to the full 1920 by 1080
            // frame.
            pm.DrawAreaScrolable = UI.RawImage("DrawArea", menu, 1920, 1080).gameObject;
            pm.GoUpCaption = "Main Menu";
        }

        // ---------------- scenes 3-5: lesson pages ----------------
        public static void BuildPage(string title)
        {
            // Lesson pages are tasks, framed with 1400 of content height and a zoom blocker. The
            // content rect from the out parameter is not needed here.
            var module = PageFrame(true, "Module 1", 1400, true, out _);
            // the last page of the folder shows its task without the control bar
            module.gameObject.AddComponent<BlankLogic>().ShowToolbars = title != "Page 3";
            UI.Text("Title", module, title);
        }

        /// <summary>A page scene's canvas: a task page's Game_canvas under the UI scene's painting-panel blockers (order 1),
        /// a menu page's (not a task: the scripts keep the blocker on there) over them, named otherwise as no game page.</summary>
        public static Canvas PageCanvas(bool isTask) => UI.Canvas(isTask ? "Game_canvas" : "Menu_canvas", isTask ? 0 : 2);

        /// <summary>A lesson page's frame: PageManager; Game_canvas > ZoomHolder (> ZoomBlocker) > ZoomBox > ScrollArea >
        /// ScrollView (ScrollRect) > Content > DrawAreaScrolable (DrawSurface2) and Module (ModuleOfTask, returned empty);
        /// Game_canvas > GameCanvasScrollBar.</summary>
        public static RectTransform PageFrame(bool isTask, string goUpCaption, float contentHeight, bool zoomBlocker, out RectTransform content)
        {
            var pm = UI.Node("PageManager").AddComponent<PageManager>();
            pm.IsTask = isTask;
            var canvas = PageCanvas(isTask);
            var zoomHolder = UI.Fill("ZoomHolder", canvas.transform);
            // The optional zoom blocker takes no raycasts at first. It is the first child of
            // ZoomHolder, ahead of ZoomBox.
            if (zoomBlocker) UI.Add<NonDrawingGraphic>("ZoomBlocker", zoomHolder, 1920, 1080).raycastTarget = false;
            var zoomBox = UI.Fill("ZoomBox", zoomHolder);
            var area = pm.ScrollAreaRect = UI.Fill("ScrollArea", zoomBox);
            var view = UI.Fill("ScrollView", area);
            var scroll = view.gameObject.AddComponent<ScrollRect>();
            // The content and the draw area use the same contentHeight, so drawing covers
            // everything that scrolls.
            content = UI.Rect("Content", view, 1920, contentHeight);
            scroll.content = content;
            // The viewport is the ScrollView itself, and the content its direct child, as
            // ScrollRect expects.
            scroll.viewport = view;
            var drawArea = UI.RawImage("DrawAreaScrolable", content, 1920, contentHeight);
            drawArea.gameObject.AddComponent<DrawSurface2>();
            pm.DrawAreaScrolable = drawArea.gameObject;
            var module = UI.Fill("Module", content);
            pm.ModuleOfTask = module.gameObject;
            pm.GoUpCaption = goUpCaption;
            // The scroll bar is a direct child of the canvas, not of the scroll view. It stays
            // fixed while the content moves, and is linked through verticalScrollbar.
            var bar = UI.Rect("GameCanvasScrollBar", canvas.transform, 30, 1080);
            UI.Rect("Track", bar, 30, 1080);
            UI.Rect("Arrows", bar, 30, 1080);
            scroll.verticalScrollbar = UI.Add<Scrollbar>("Scrollbar", bar, 30, 1080);
            pm.GameCanvasScrollBar = bar.gameObject;
            // The returned Module is empty; callers fill it, as BuildPage does with its logic and
            // title.
            return module;
        }
    }
}
