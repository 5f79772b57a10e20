// Media: the UI scene's AV parts (play/pause and stop wiring, progress bar, video and captions pop-ups) and
// page scenes with module audio, sample answers, listen and read, story karaoke, speakers and a video list,
// built in code with the fields the editor would set.
using System.Collections.Generic;
using EngineHost;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Example
{
    /// <summary>
    /// Holds the media parts of the test scenes. AddToUI fills the two static fields below once,
    /// while the UI scene is built; each Build...Page method builds one page scene in full and
    /// touches no shared state except the assets that BuildVideoPage registers.
    /// </summary>
    public static class Media
    {
        /// <summary>The UI scene's media objects that tests reach for.</summary>
        public static ShowVideoManager Video;
        /// <summary>
        /// Both fields stay null until AddToUI has run. After that, Video is the same manager that
        /// the GameMaster, the pop-up controller and the AVController hold.
        /// </summary>
        public static CaptionsManager Captions;

        // ---------------- UI scene additions (called once from Scenes.BuildUI) ----------------
        public static void AddToUI(Scenes.UIScene ui, PopUpCanvasesController popUps, ButtonsSetUpController buttons, WhiteboardInteraction whiteboard)
        {
            // The play/pause and stop buttons both get the AVController that sits on the
            // GameMaster's own object, so the toolbar and the video pop-up drive one controller.
            var gm = ui.gameMaster;
            var av = gm.GetComponent<AVController>();
            Scenes.Set(ui.buttons[(int)UIButton.PlayPause].GetComponent<MyUIPlayPauseButton>(), "AVcontroller", av);
            Scenes.Set(ui.buttons[(int)UIButton.Stop].GetComponent<MyUIStopButton>(), "AVcontroller", av);

            // the progress bar's slider as the editor's slider prefab holds it: background, fill and handle
            var slider = buttons.audioProgressBar.slider;
            // Unity UI draws siblings in hierarchy order. Moving the slider to the front of its
            // parent's children puts the progress bar's other children on top of it.
            slider.transform.SetAsFirstSibling();
            // The background is created after the slider exists and is then made the slider's
            // first child, so the fill and handle made next draw over it.
            UI.Image("Background", slider.transform, 400, 20).transform.SetAsFirstSibling();
            // The fill is created at 0 x 0 because the Slider drives the anchors of its fillRect
            // from its value. The Slider sizes it, not this call.
            slider.fillRect = UI.Image("Fill", UI.Fill("Fill Area", slider.transform), 0, 0).rectTransform;
            slider.handleRect = UI.Image("Handle", UI.Fill("Handle Slide Area", slider.transform), 20, 20).rectTransform;

            // video pop-up (panel 4)
            var videoCanvas = popUps.PopUpCanvases[4];
            // Panel 4 is 1020 x 700, slightly larger than the 960-wide video screen and black
            // screen placed inside it.
            var panel = UI.Rect("VideoPanel", videoCanvas.transform, 1020, 700);
            var v = Video = panel.gameObject.AddComponent<ShowVideoManager>();
            v.gameMaster = gm;
            v.AVcontroller = av;
            v.videoPlayer = panel.gameObject.AddComponent<VideoPlayer>();
            // With playOnAwake off, the player and the source below stay silent until the manager
            // starts them.
            v.videoPlayer.playOnAwake = false;
            // The render texture is 960 x 540 with no depth buffer. The raw image that shows it is
            // 960 x 533.
            v.videoPlayer.targetTexture = new RenderTexture(960, 540, 0);
            v.audioSource = panel.gameObject.AddComponent<AudioSource>();
            v.audioSource.playOnAwake = false;
            v.audioMixer = new UnityEngine.Audio.AudioMixer();
            // The mixer group is tied to the mixer made on the line above, so the manager's master
            // group and its mixer are the same pair.
            v.masterGroup = new UnityEngine.Audio.AudioMixerGroup { audioMixer = v.audioMixer };
            v.videoScreen = UI.RawImage("VideoScreen", panel, 960, 533).rectTransform;
            v.blackScreen = UI.Image("BlackScreen", panel, 960, 533).rectTransform;
            // The black screen and the play/pause display lie over the video screen. Turning off
            // their raycasts lets clicks pass through them.
            v.blackScreen.GetComponent<Image>().raycastTarget = false;
            v.playPauseDisplayImage = UI.Image("PlayPauseDisplay", panel, 100, 100);
            v.playPauseDisplayImage.raycastTarget = false;
            v.playDisplaySprite = UI.Sprite("PlayDisplay");
            v.pauseDisplaySprite = UI.Sprite("PauseDisplay");
            var bar = UI.Rect("VideoSlider", panel, 900, 20);
            // A y of -300 puts the bar near the bottom of the 700-tall panel, whose half-height is
            // 350.
            bar.anchoredPosition = new Vector2(0, -300);
            v.slider = UI.Add<Slider>("VideoSliderBar", bar, 900, 20);
            UI.Image("Background", v.slider.transform, 900, 20);
            v.slider.handleRect = UI.Image("Handle", UI.Fill("Handle Slide Area", v.slider.transform), 20, 20).rectTransform;
            // A single EventTrigger sends pointer down, drag and pointer up to three methods of
            // the manager, which it names as strings. A renamed method would no longer be reached.
            var sliderTrigger = v.slider.gameObject.AddComponent<EventTrigger>();
            Scenes.Wire(sliderTrigger, EventTriggerType.PointerDown, v, "PointerDownOnSlider");
            Scenes.Wire(sliderTrigger, EventTriggerType.Drag, v, "SliderDragged");
            Scenes.Wire(sliderTrigger, EventTriggerType.PointerUp, v, "PointerUpOnSlider");
            // The blocker is created after the slider under the same bar and has the same size. As
            // the later sibling, it sits above the slider for raycasts whenever it is active.
            v.SliderBlocker = UI.Add<NonDrawingGraphic>("VideoSliderBlocker", bar, 900, 20).gameObject;
            v.captions = UI.Text("VideoCaptions", panel, "", 900, 60);
            // The time display starts at "0" minutes and "00" seconds, the form shown before any
            // video loads.
            v.displayMinutes = UI.Text("VideoMinutes", panel, "0", 40, 30);
            v.displaySeconds = UI.Text("VideoSeconds", panel, "00", 40, 30);
            v.displaySpeed = UI.Text("VideoSpeed", panel, "", 200, 30);
            // the speed buttons: a button's child index picks its speed; button 2, the normal speed, starts cyan
            var speeds = UI.Rect("VideoSpeedButtons", panel, 400, 40);
            // A y of 310 places the speed row near the top of the panel, across from the slider
            // bar at -300.
            speeds.anchoredPosition = new Vector2(0, 310);
            var speed = speeds.gameObject.AddComponent<ManagerForSpeedButtons>();
            speed.videoManager2 = v;
            // Index 2 is 1x. That is why the loop below colours the button at i == 2 cyan and the
            // others brown.
            speed.speedValues = new[] { 0.5f, 0.75f, 1f, 1.5f, 2f };
            speed.brownColor = new Color(0.6f, 0.4f, 0.2f);
            speed.cyanColor = Color.cyan;
            for (int i = 0; i < speed.speedValues.Length; i++)
            {
                // x = -160 + 80 * i gives -160, -80, 0, 80 and 160, which centres the five 70-wide
                // buttons with 10-unit gaps in the 400-wide row.
                var button = Button("Speed" + i, speeds, -160 + 80 * i, 0, 70, 40);
                button.GetComponent<Image>().color = i == 2 ? speed.cyanColor : speed.brownColor;
                // The label reads "0.5x", "0.75x", "1x" and so on. It ignores raycasts so that a
                // click lands on the button's image.
                UI.Text("Label", button.transform, speed.speedValues[i] + "x", 70, 40).raycastTarget = false;
                button.AddComponent<VideoSpeedButton>();
            }
            // The loading text starts empty. It is handed over by name instead of assigned as a
            // field like the others.
            Scenes.Set(v, "loadingText", UI.Text("VideoLoading", panel, "", 300, 40));
            // The chained assignment gives four holders the same manager. It needs an
            // AlertCanvasRectChange on the GameMaster's parent, or the chain fails there.
            gm.showVideoManager = popUps.showVideoManager = av.showVideoManager = gm.transform.parent.GetComponent<AlertCanvasRectChange>().showVideoManager = v;

            // captions pop-up (panel 5): the listening scripts image in a scroll area
            var captionsCanvas = popUps.PopUpCanvases[5];
            // The captions manager is placed on pop-up canvas 5 itself, not on a child panel as
            // the video manager is.
            var c = Captions = captionsCanvas.gameObject.AddComponent<CaptionsManager>();
            c.gameMaster = gm;
            // The nesting is scroll area, then scrollable, then the 800 x 600 container, then the
            // image. The scrollbar is a sibling of the scrollable inside the scroll area.
            c.scrollArea = UI.Fill("ScrollArea", captionsCanvas.transform);
            c.scrollableRect = UI.Fill("Scrollable", c.scrollArea);
            c.Captions_Container = UI.Rect("CaptionsContainer", c.scrollableRect, 800, 600);
            c.imageLocation = UI.RawImage("CaptionsImage", c.Captions_Container, 800, 600);
            c.myScrollbar = UI.Add<Scrollbar>("Scrollbar", c.scrollArea, 20, 600);

            // the window model's scene references (the one LoadAllVisibleWindowModel of the UI scene)
            var model = UI.Node("VisibleWindowModel").AddComponent<LoadAllVisibleWindowModel>();
            // Each field receives the object the UI scene has just wired, including v, the video
            // manager built above.
            model.UIPanelBlockers = whiteboard.UIPanelBlocker;
            model.PaintingPanelBlockers = buttons.PaintingPanelBlocker;
            model.audioProgressBars = buttons.audioProgressBar.gameObject;
            model.whiteboardInteractions = whiteboard;
            model.avController = av;
            model.showVideoManagers = v;
        }

        // ---------------- page scenes ----------------

        /// <summary>PageManager and Game_canvas of a task page (as Scenes.BuildPage); returns the module object, ModuleOfTask.</summary>
        public static Transform Page(string caption = "Module 1") => Scenes.PageFrame(true, caption, 1080, false, out _);

        /// <summary>Loads a page scene through the GameMaster, as a lesson button does; false if it did not finish loading.</summary>
        public static bool Open(int buildIndex) => Navigation.Load(buildIndex);

        /// <summary>A UI Button with an image, at a position in its parent.</summary>
        public static GameObject Button(string name, Transform parent, float x, float y, float w = 80, float h = 80)
        {
            // The image is the Button's graphic and raycast target. The position is relative to
            // the parent's anchor. The method returns the GameObject so that callers can add their
            // own component.
            var img = UI.Image(name, parent, w, h);
            img.rectTransform.anchoredPosition = new Vector2(x, y);
            img.gameObject.AddComponent<Button>();
            return img.gameObject;
        }

        /// <summary>J10/J11: a page with a main track (10 s), two sample answers (2 s, 3 s) on the module's SAMaster
        /// and the track's listening scripts (an 800 x 1000 image).</summary>
        public static void BuildAudioPage()
        {
            // Page() returns the module object of a fresh task page. Every component below goes on
            // that object.
            var module = Page();
            var go = module.gameObject;
            go.AddComponent<BlankLogic>();
            go.AddComponent<AudioSource>();
            var sa = go.AddComponent<SAMaster>();
            sa.mainTrack = UI.Clip("MainTrack", 10f);
            sa.SAClips = new List<AudioClip> { UI.Clip("Answer0", 2f), UI.Clip("Answer1", 3f) };
            var links = go.AddComponent<ShowMoreGrammarReferenceVideoLinks>();  // the listening scripts
            // An empty array, not null, for the show-more images, so the page has no show-more
            // entries.
            links.showMore = new Texture[0];
            links.captionsImage = UI.Texture("ListeningScripts", 800, 1000);
            // The two buttons sit at x -200 and 200. Their IDs, 0 and 1, follow the order of the
            // two clips in SAClips.
            for (int i = 0; i < 2; i++)
                Button("SAButton" + i, module, -200 + 400 * i, 0).AddComponent<SAButton>().ID = i;
        }

        /// <summary>
        /// J12: a listen-and-read text of three sentences in two paragraphs (the second below the window's
        /// reading band), read by a 12 s song: intro 0-1 s, sentences 1-4, 4-7, 7-10 s. Links are
        /// two-digit sentence ids; each paragraph has a play button; a karaoke button swaps the track.
        /// </summary>
        public static void BuildListenAndReadPage()
        {
            var module = Page();
            var go = module.gameObject;
            var source = go.AddComponent<AudioSource>();
            source.playOnAwake = false;
            var logic = go.AddComponent<ListenAndReadLogic>();
            // One 12 s clip becomes the source's clip, the logic's song and the module SAMaster's
            // main track. The karaoke clip on the next line has the same length.
            source.clip = logic.songClip = go.GetComponent<SAMaster>().mainTrack = UI.Clip("Song", 12f);
            logic.karaokeClip = UI.Clip("Karaoke", 12f);
            logic.audioSource = source;
            logic.readingMovement = ReadingMovement.lineHeights;
            // Five markers bound four spans: 0-1 s intro, then 1-4, 4-7 and 7-10 s, one for each
            // of the three linked sentences. Sentence "01" ("Two.") spans 4-7 s.
            logic.soundMarkers = new List<float> { 0f, 1f, 4f, 7f, 10f };
            logic.playAllSelectedIndex = 0;

            var window = UI.Rect("Window", module, 1600, 500);
            var scroll = window.gameObject.AddComponent<ScrollRect>();
            var content = UI.Image("Content", window, 1600, 1500).rectTransform;
            // Anchoring and pivoting the content at its top centre makes the paragraphs' negative
            // y values measure downward from the top. ScrollRect then scrolls the 1500-tall
            // content inside the 500-tall window.
            content.anchorMin = content.anchorMax = content.pivot = new Vector2(0.5f, 1f);
            scroll.content = content;
            logic.contentContainer = content;
            logic.VerticalScrollBar1 = UI.Add<Scrollbar>("VerticalScrollBar", module, 20, 500).gameObject;

            // Paragraph 0 holds the links 00 and 01, and paragraph 1 holds 02.
            string[] texts = { "<link=00>One.</link> <link=01>Two.</link>", "<link=02>Three.</link>" };
            // 100 lies inside the 500-tall window, while 900 lies below it. The second paragraph
            // therefore starts out of view until the content scrolls.
            float[] depth = { 100f, 900f };
            for (int p = 0; p < 2; p++)
            {
                var paragraph = UI.Rect("Paragraph" + p, content, 1400, 200);
                paragraph.anchorMin = paragraph.anchorMax = new Vector2(0.5f, 1f);
                paragraph.anchoredPosition = new Vector2(0, -depth[p]);
                var text = UI.Text("Text", paragraph, texts[p], 1400, 60);
                text.rectTransform.anchoredPosition = new Vector2(0, -40);
                var piece = text.gameObject.AddComponent<ClickableText>();
                piece.myText = text;
                piece.listenAndReadLogic = logic;
                Scenes.Wire(text.gameObject.AddComponent<EventTrigger>(), EventTriggerType.PointerClick, piece, "CallTheLogic");
                // Paragraph 0 adds two sections, with IndexID 0 and 1, and paragraph 1 adds one,
                // with IndexID 0, for three sections in all. IndexID counts within a
                // ClickableText. The initializers add to the section's existing lists.
                for (int i = 0; i < (p == 0 ? 2 : 1); i++)
                    logic.clickableSections.Add(new ClickableSection { script = { piece }, IndexID = { i } });

                var button = UI.Image("ParagraphButton" + p, paragraph, 40, 40);
                button.rectTransform.anchoredPosition = new Vector2(-740, -40);
                var pb = button.gameObject.AddComponent<ListenAndReadParagraphButton>();
                pb.listenAndReadLogic = logic;
                pb.startingSecond = p == 0 ? 0.8f : 6.8f;  // a little before the paragraph's first sentence
                // Paragraph 0 plays from 0.8 to 7 s, which covers sentences 1-4 and 4-7. Paragraph
                // 1 plays from 6.8 to 10 s, which covers 7-10.
                pb.endingSecond = p == 0 ? 7f : 10f;
                pb.PositionHeightInPercentage = p == 0 ? 0f : 0.8f;
                pb.Blue = UI.Sprite("Blue"); pb.Orange = UI.Sprite("Orange");
            }

            var karaoke = UI.Rect("KaraokeButton", module, 60, 60);
            karaoke.anchoredPosition = new Vector2(850, 300);
            // Glow is created before Icon, so the icon draws on top of it.
            UI.Image("Glow", karaoke, 60, 60);
            UI.Image("Icon", karaoke, 50, 50);
            var k = karaoke.gameObject.AddComponent<KaraokeButton>();
            k.logic = logic;
            k.karaokeOn = UI.Sprite("KaraokeOn"); k.karaokeOff = UI.Sprite("KaraokeOff");
        }

        /// <summary>
        /// J13: a story strip of three frames side by side (x 0, 1000, 2000), each with a picture, a speech
        /// bubble whose text lights "Hello" at 0.5 s and "there" at 1.2 s, and a play button with its 2 s clip.
        /// Arrows below move one frame.
        /// </summary>
        public static void BuildStoryKaraokePage()
        {
            var module = Page();
            var go = module.gameObject;
            var source = go.AddComponent<AudioSource>();
            source.playOnAwake = false;
            var logic = go.AddComponent<StoryKaraokeLogic>();
            var holder = UI.Rect("StripHolder", module, 1000, 600);
            // The strip is a child of the 1000-wide holder. The holder becomes scrollArea, and the
            // strip carries the movement component.
            var strip = UI.Rect("Strip", holder, 1000, 600);
            var movement = logic.sceneFrameMovement = strip.gameObject.AddComponent<SceneFrameMovement>();
            movement.audioSource = source;
            // EaseInOut from (0,0) to (1,1) gives a curve that starts and ends slowly over a unit
            // of time.
            movement.mycurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
            movement.scrollArea = holder;
            // The array is sized for the three frames and filled slot by slot in the loop.
            movement.filmFrameDetails = new FilmFrameDetails[3];
            for (int f = 0; f < 3; f++)
            {
                var frame = UI.Rect("Frame" + f, strip, 900, 600);
                // Frames sit 1000 apart and are 900 wide, leaving a 100-unit gap. Moving by one
                // frame therefore means a step of 1000.
                frame.anchoredPosition = new Vector2(1000 * f, 0);
                var details = movement.filmFrameDetails[f] = frame.gameObject.AddComponent<FilmFrameDetails>();
                var picture = UI.Image("Picture", frame, 800, 400);
                picture.gameObject.AddComponent<Coffee.UIEffects.UIEffect>();
                details.Images = new[] { picture };
                var bubble = UI.Image("Bubble", frame, 400, 100);
                bubble.gameObject.AddComponent<ShowAndHide>();
                var text = UI.Text("Text", bubble.transform, "Hello there", 380, 80);
                var maker = text.gameObject.AddComponent<ColoredTextMaker>();
                maker.audioSource = source;
                maker.originalText = "Hello there";
                // The two arrays pair up by index: at 0.5 s the first string ("Hello" red) is
                // shown, and at 1.2 s the second ("there" red). Both fall within the frame's 2 s
                // clip.
                maker.triggerTimes = new[] { 0.5f, 1.2f };
                maker.coloredTextStrings = new[] { "<color=red>Hello</color> there", "Hello <color=red>there</color>" };
                details.SpeachBubbles = new[] { bubble };
                var button = UI.Rect("PlayButton", frame, 80, 80);
                button.anchoredPosition = new Vector2(0, -250);
                UI.Image("Glow", button, 80, 80);
                UI.Image("Icon", button, 60, 60);
                var sound = details.SinglePlayButton = button.gameObject.AddComponent<PlayImageSound>();
                // Every frame's play button and text maker use the page's single AudioSource, so
                // starting one frame's clip replaces whatever that source was playing.
                sound.audioSource = source;
                sound.audioClip = UI.Clip("Frame" + f, 2f);
                // The play button's BeginColoringTextOnclick knows only its own frame's maker.
                button.gameObject.AddComponent<BeginColoringTextOnclick>().coloredTextMakers = new[] { maker };
            }
            movement.previousArrow = UI.Image("PreviousArrow", module, 60, 60);
            movement.nextArrow = UI.Image("NextArrow", module, 60, 60);
            movement.previousArrow.rectTransform.anchoredPosition = new Vector2(-600, -380);
            movement.nextArrow.rectTransform.anchoredPosition = new Vector2(600, -380);
            // The persistent listeners pass -1 and +1 to the logic's MoveOne for the previous and
            // next arrows.
            movement.previousArrow.gameObject.AddComponent<Button>().onClick.AddPersistentListener(logic, "MoveOne", -1);
            movement.nextArrow.gameObject.AddComponent<Button>().onClick.AddPersistentListener(logic, "MoveOne", 1);
        }

        /// <summary>
        /// J14: a page of speakers in a row: a SpeakerButton (shared effects source, 1.5 s word), a
        /// SoloSpeaker (own source, 2 s), a picture's PlayImageSound (own source, 2 s), two
        /// OnClickTellAudioSourceToPlay (a one-shot clip; the source's own clip) and a button with ButtonSounds.
        /// </summary>
        public static void BuildSpeakersPage()
        {
            var module = Page();
            module.gameObject.AddComponent<BlankLogic>();
            // Source adds a silent-on-start AudioSource, with an optional clip, to the given
            // object.
            AudioSource Source(GameObject go, AudioClip clip = null) { var s = go.AddComponent<AudioSource>(); s.playOnAwake = false; s.clip = clip; return s; }
            // At places slot n at x = -600 + 200 * n, y = -200. Slots 0 through 5 run from -600 to
            // 400.
            RectTransform At(RectTransform rt, int slot) { rt.anchoredPosition = new Vector2(-600 + 200 * slot, -200); return rt; }
            var blue = UI.Texture("Blue"); var orange = UI.Texture("Orange");

            // SpeakerButton gets no AudioSource of its own, unlike the solo speaker and picture
            // below. Only its clip and textures are set.
            var speaker = At(UI.RawImage("SpeakerButton", module, 80, 80).rectTransform, 0).gameObject.AddComponent<SpeakerButton>();
            speaker.audioClip = UI.Clip("Word", 1.5f);
            // The blue and orange textures made once above are shared between the two speakers.
            speaker.Blue = blue; speaker.Orange = orange;

            var solo = At(UI.RawImage("SoloSpeaker", module, 80, 80).rectTransform, 1).gameObject.AddComponent<SoloSpeaker>();
            solo.audioSource = Source(solo.gameObject);
            solo.myAudioClip = UI.Clip("Solo", 2f);
            solo.Blue = blue; solo.Orange = orange;

            var picture = At(UI.Rect("PictureSound", module, 120, 120), 2);
            UI.Image("Glow", picture, 120, 120);
            UI.Image("Icon", picture, 60, 60);
            var image = picture.gameObject.AddComponent<PlayImageSound>();
            image.audioSource = Source(picture.gameObject);
            image.audioClip = UI.Clip("Picture", 2f);
            image.play = UI.Sprite("PlayIcon"); image.stop = UI.Sprite("StopIcon");

            var oneShot = At(UI.Image("OneShot", module, 80, 80).rectTransform, 3).gameObject.AddComponent<OnClickTellAudioSourceToPlay>();
            oneShot.audioSource = Source(oneShot.gameObject);
            // The one-shot clip is handed over by name. The source itself stays without a clip.
            Scenes.Set(oneShot, "clip", UI.Clip("Ding", 0.5f));
            var own = At(UI.Image("OwnClip", module, 80, 80).rectTransform, 4).gameObject.AddComponent<OnClickTellAudioSourceToPlay>();
            // This instance sets no separate clip. Its AudioSource is created already holding the
            // 1 s "Own" clip.
            own.audioSource = Source(own.gameObject, UI.Clip("Own", 1f));

            // ButtonSounds is added with no fields set.
            At(UI.Image("SoundButton", module, 80, 80).rectTransform, 5).gameObject.AddComponent<ButtonSounds>();
        }

        /// <summary>
        /// Each newline-separated entry has a time, then "#", then the text. The last entry, at
        /// 1:19, has no text and falls just before the end of the 80 s "video0" it belongs to.
        /// </summary>
        public const string Captions0 = "0:00:0#Hello everyone\n0:05:0#Today: verbs\n1:00:0#Irregular verbs\n1:10:0#Goodbye\n1:19:0#";

        /// <summary>
        /// J15: the videos page: a VideoManagerMain list of two grammar videos (Addressables: "video0"
        /// 80 s with "audio0" and captions, "video1" 30 s with "audio1"), the page's links starting on video 0,
        /// and, over the video pop-up, an alternative-video button ("videoAlt" 20 s, "audioAlt").
        /// </summary>
        public static void BuildVideoPage()
        {
            // Each key registers a video and an audio asset of the same length, under "video" +
            // key and "audio" + key. The AssetReferences below name these keys, so registration
            // comes first.
            foreach (var (key, seconds) in new[] { ("0", 80f), ("1", 30f), ("Alt", 20f) })
            {
                Host.RegisterAsset("video" + key, Host.CreateVideoClip("Video" + key, seconds));
                Host.RegisterAsset("audio" + key, UI.Clip("Audio" + key, seconds));
            }
            var module = Page("Videos");
            module.gameObject.AddComponent<BlankLogic>();
            var links = module.gameObject.AddComponent<ShowMoreGrammarReferenceVideoLinks>();
            links.video = new AssetReference("video0");
            links.videoAudio = new AssetReference("audio0");
            // This is a second TextAsset built from the same Captions0 string as the list's first
            // captions entry.
            links.captionsTXT = new TextAsset(Captions0);
            links.captionsImage = UI.Texture("ListeningScripts", 800, 1000);
            links.showMore = new Texture[0];
            var list = module.gameObject.AddComponent<VideoManagerMain>();
            // Videos, Audio and captions are parallel arrays indexed by list position. Video 1 has
            // no captions, so its entry is null.
            list.Videos = new[] { new AssetReference("video0"), new AssetReference("video1") };
            list.Audio = new[] { new AssetReference("audio0"), new AssetReference("audio1") };
            list.captions = new[] { new TextAsset(Captions0), null };
            for (int i = 0; i < 2; i++)
            {
                var entry = UI.RawImage("Entry" + i, module, 600, 100);
                // The entries sit at y 200 and 80, 120 apart, which leaves a 20-unit gap between
                // the 100-tall rows.
                entry.rectTransform.anchoredPosition = new Vector2(0, 200 - 120 * i);
                UI.Text("Title", entry.transform, "Grammar video " + (i + 1), 600, 100).raycastTarget = false;
                entry.gameObject.AddComponent<VideoManagerMainButton>().VideoManager = list;
            }

            // The alternative button goes on a canvas of its own, not under the page's module.
            var extras = UI.Canvas("VideoExtras_canvas", 30);
            var alternative = UI.Image("AlternativeVideoButton", extras.transform, 200, 60);
            // Position (700, 400) places the button toward the upper right.
            alternative.rectTransform.anchoredPosition = new Vector2(700, 400);
            UI.Text("Label", alternative.transform, "Alternative Video", 200, 60).raycastTarget = false;
            var switcher = alternative.gameObject.AddComponent<SwitchVideoButton>();
            switcher.AlternativeVideo = new AssetReference("videoAlt");
            switcher.AlternativeAudio = new AssetReference("audioAlt");
        }
    }
}
