// Reference material and class tools built in code as the editor would have saved them: word list,
// word search, grammar reference and show-more pop-ups, irregular verbs table, class banners, class
// input table, on-screen keyboard.
using System.Collections.Generic;
using System.Linq;
using BannerData;
using Coffee.UIEffects;
using EngineHost;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Every builder here creates objects and then wires them to component methods that are named
    /// by strings, through AddPersistentListener, Scenes.Wire and Scenes.Set. Each such string must
    /// therefore match a member of the target component exactly.
    /// </summary>
    public static class Reference
    {
        /// <summary>What the UI scene holds for these jobs: the contents of pop-ups 0-3.</summary>
        public static void AddToUI(PopUpCanvasesController popUps, GameMaster gm)
        {
            // The pop-ups are filled in the order 0, 2, 1, 3. The word list is not reached through
            // PopUpCanvases: it is the manager already stored on popUps.wordListManager.
            AddShowMore(popUps, gm);
            AddWordList(popUps, gm);
            AddWordSearch(popUps, gm);
            AddGrammarReference(popUps, gm);
        }

        /// <summary>A viewport under a pop-up with a top-anchored content rect and a scrollbar.</summary>
        static RectTransform ScrollView(Transform parent, string name, float width, float height, out Scrollbar scrollbar)
        {
            // The viewport is width by height. Its content row hangs from the viewport's top
            // centre, so rows added under it grow downward. The scrollbar is a child of parent,
            // not of the viewport, so it stays still while the content scrolls.
            var view = UI.Rect(name, parent, width, height);
            var scroll = view.gameObject.AddComponent<ScrollRect>();
            scroll.horizontal = false;
            var content = TopRow(name + "Content", view, height);
            // TopRow makes every row 1000 wide. This line gives the content the viewport's own
            // width and height instead.
            content.sizeDelta = new Vector2(width, height);
            scroll.content = content; scroll.viewport = view;
            // The scrollbar is 20 wide and as tall as the view.
            scroll.verticalScrollbar = scrollbar = UI.Add<Scrollbar>(name + "Scrollbar", parent, 20, height);
            // With BottomToTop, a value of 1 means the content is at its top end.
            scrollbar.direction = Scrollbar.Direction.BottomToTop;
            // The scrollbar sits 20 past half the view's width. For the 1600-wide show-more view
            // that is x = 820, just right of the view's right edge when the view is centred.
            // Moving the view later does not move the scrollbar.
            scrollbar.GetComponent<RectTransform>().anchoredPosition = new Vector2(width / 2 + 20, 0);
            return content;
        }

        // ---------------- pop-up 0: show more images ----------------
        static void AddShowMore(PopUpCanvasesController popUps, GameMaster gm)
        {
            // The ShowMoreManager goes on pop-up 0's own object. The scroll view, its content and
            // the scrollbar are built under it and stored on the manager.
            var manager = popUps.PopUpCanvases[0].gameObject.AddComponent<ShowMoreManager>();
            manager.gameMaster = gm;
            var content = manager.ShowMore_Container = ScrollView(manager.transform, "ShowMoreView", 1600, 900, out manager.myScrollbar);
            for (int i = 0; i < 5; i++)
            {
                // The images form a chain. Image 0 is a child of the content, and each later image
                // is a child of the one before it, so moving or resizing one image carries every
                // image after it. rawImage[i - 1] is the image added on the previous pass only
                // while the list starts empty.
                var image = UI.RawImage("ShowMoreImage" + i, i == 0 ? content : manager.rawImage[i - 1].transform, 100, 100);
                var rt = image.rectTransform;
                // Image 0 hangs from the content's top centre. Every later image is anchored and
                // pivoted at its parent image's bottom centre.
                rt.anchorMin = rt.anchorMax = rt.pivot = new Vector2(0.5f, i == 0 ? 1 : 0);
                // This Add must stay inside the loop, before the next pass reads rawImage[i - 1].
                manager.rawImage.Add(image);
            }
        }

        // ---------------- pop-up 3: grammar reference ----------------
        static void AddGrammarReference(PopUpCanvasesController popUps, GameMaster gm)
        {
            // Pop-up 3 gets the same kind of scroll view as pop-up 0, but holds a single Image
            // rather than a chain of RawImages.
            var manager = popUps.PopUpCanvases[3].gameObject.AddComponent<GrammarReferenceManager>();
            manager.gameMaster = gm;
            var content = manager.ShowMore_Container = ScrollView(manager.transform, "GrammarView", 1600, 900, out manager.myScrollbar);
            // Like the first show-more image, the grammar image hangs from the top centre of the
            // content, so it grows downward as it gets taller.
            manager.imageLocation = UI.Image("GrammarImage", content, 100, 100);
            var rt = manager.imageLocation.rectTransform;
            rt.anchorMin = rt.anchorMax = new Vector2(0.5f, 1); rt.pivot = new Vector2(0.5f, 1);
        }

        // ---------------- pop-up 2: word list ----------------
        /// <summary>Toggle buttons over a column: a press shows (or hides) the whole column.</summary>
        static ToggleShowHide ColumnToggle(string name, Transform parent, int id, WordListManager manager, AudioSource audio, float x)
        {
            // The eye icon sits 420 up at the column's x. Its Show and Hide buttons follow 50 and
            // 100 to its right, so the English column at x = -440 gets buttons at -390 and -340.
            var image = UI.Image(name, parent, 40, 40);
            image.rectTransform.anchoredPosition = new Vector2(x, 420);
            var toggle = image.gameObject.AddComponent<ToggleShowHide>();
            toggle.ID = id; toggle.imageComponent = image; toggle.audioSource = audio; toggle.toggleSound = UI.Clip("Toggle", 0.2f);
            toggle.toggleShow = UI.Sprite("EyeOpen"); toggle.toggleHide = UI.Sprite("EyeShut");
            // Each pair gives a method on the toggle and an x offset. The button label is the
            // method name's first four letters, "Show" or "Hide".
            foreach (var (action, dx) in new[] { ("ShowPressed", 50f), ("HidePressed", 100f) })
            {
                // The name becomes, for example, "EnglishColumnShowAll". Key wires the button to
                // toggle.ShowPressed(true) or toggle.HidePressed(true). The argument true is not
                // null, so the overload with an argument is used.
                var button = Key(name + action.Replace("Pressed", "All"), parent, action.Substring(0, 4), new Vector2(x + dx, 420), toggle, action, true);
                // This second listener is added after the one from Key, so a press runs the
                // toggle's own method and then the manager's ShowAndHideAll with that toggle.
                button.onClick.AddPersistentListener(manager, "ShowAndHideAll", toggle);
            }
            return toggle;
        }

        static void AddWordList(PopUpCanvasesController popUps, GameMaster gm)
        {
            // Twelve rows are built under one shared manager. Each row's component is listed in
            // WordListEntries, in row order, and holds the English and Greek texts, an example
            // text and a picture button.
            var manager = popUps.wordListManager;
            var root = manager.transform;
            manager.gameMaster = gm;
            manager.wordsData = manager.gameObject.AddComponent<WordsData>();
            // The 40 slots equal Units × LessonButtons (8 × 5). Because the length is written as a
            // literal, changing either constant does not resize this array.
            manager.wordsData.EnglishGreekTextLessonList = new TextAsset[40];  // one word list per lesson, none filled here
            manager.audioSource = manager.gameObject.AddComponent<AudioSource>();
            manager.easeType = LeanTweenType.easeOutQuad;
            UI.Image("Frame", root, 1700, 1000);
            // The scrollbar is discarded here, unlike the word search, which keeps its own.
            var content = ScrollView(root, "WordListView", 1100, 800, out _);
            manager.content_Container = content.gameObject;
            for (int i = 0; i < 12; i++)
            {
                var entry = TopRow("WordEntry" + i, content, 90);
                // The rows are stacked 90 apart from the content's top: row 0 at y = 0, row 1 at
                // -90, and row 11 at -990.
                entry.anchoredPosition = Vector2.down * 90 * i;
                var component = entry.gameObject.AddComponent<WordListComponent>();
                component.wordListManager = manager;
                // The picture frame does not take raycasts, so pointer events pass through it to
                // whatever is under it.
                UI.Image("PictureFrame", entry, 60, 60).raycastTarget = false;
                var speaker = UI.Image("Speaker", entry, 50, 50);
                speaker.gameObject.AddComponent<WordListSpeakerButton>();
                speaker.rectTransform.anchoredPosition = new Vector2(-500, 0);
                for (int t = 0; t < 2; t++)
                {
                    var toggle = UI.Image(t == 0 ? "EnglishToggle" : "GreekToggle", entry, 40, 40);
                    // The English toggle sits at x = -440 and the Greek one at 60. These are the
                    // same x values the two ColumnToggle eyes use further down, so each eye sits
                    // above its column.
                    toggle.rectTransform.anchoredPosition = new Vector2(t == 0 ? -440 : 60, 0);
                    toggle.gameObject.AddComponent<SimpleToggleButton>().wordListComponent = component;
                    // Each text is 380 wide: English centred at -200, Greek at 300. The texts do
                    // not take raycasts, so they never swallow clicks meant for the row.
                    var text = UI.Text(t == 0 ? "EnglishText" : "GreekText", entry, "", 380, 90);
                    text.rectTransform.anchoredPosition = new Vector2(t == 0 ? -200 : 300, 0);
                    text.raycastTarget = false;
                    if (t == 0) component.EnglishText = text; else component.GreekText = text;
                }
                component.ExampleText = UI.Text("ExampleText", entry, "", 10, 10);
                var picture = UI.Image("PictureButton", entry, 60, 60);
                picture.rectTransform.anchoredPosition = new Vector2(520, 0);
                picture.gameObject.AddComponent<WordListImageButton>();
                component.pictureButton = picture.gameObject;
                manager.WordListEntries.Add(component);
            }
            // Blinds and blinds2 point at one object, once as a RectTransform and once as a
            // GameObject. ImageOfText is a child of it, so it moves and hides with the blinds.
            var blinds = manager.Blinds = UI.Image("Blinds", root, 536.73f, 50).rectTransform;
            blinds.anchoredPosition = new Vector2(560, 0);
            manager.blinds2 = blinds.gameObject;
            manager.ImageOfText = UI.Text("ImageOfText", blinds, "", 500, 600);
            manager.ImageOfText.raycastTarget = false;
            // PhotoGlow is parented to the frame root, not to any row. It has raycastTarget off,
            // so it never catches pointer events meant for the picture buttons under it.
            manager.PhotoGlow = UI.Image("PhotoGlow", root, 70, 70).gameObject;
            manager.PhotoGlow.GetComponent<Image>().raycastTarget = false;
            // ID 0 is the English column and ID 1 the Greek column. Both share the manager's
            // AudioSource.
            manager.englishToggle = ColumnToggle("EnglishColumn", root, 0, manager, manager.audioSource, -440);
            manager.greekToggle = ColumnToggle("GreekColumn", root, 1, manager, manager.audioSource, 60);
        }

        // ---------------- pop-up 1: word search ----------------
        public const int LessonButtons = 5, Units = 8;  // five lessons a unit, as the word lists are grouped

        /// <summary>
        /// Pop-up 1 holds the search tools. A scroll list of text blocks sits on the left, and the
        /// texts for the chosen word and a speaker sit on the right. Above the list are three tab
        /// pages that share one spot: a search box, the lesson and unit buttons, and an A–Z strip.
        /// </summary>
        static void AddWordSearch(PopUpCanvasesController popUps, GameMaster gm)
        {
            var root = popUps.PopUpCanvases[1].transform;
            UI.Image("Frame", root, 1700, 1000);
            // One manager is stored on both the pop-up controller and the GameMaster.
            var ws = popUps.wordSearchManager = gm.wordSearchManager = root.gameObject.AddComponent<WordSearchManager>();
            ws.OrangeFrame = UI.Sprite("OrangeFrame"); ws.OrangeFrameWithExit = UI.Sprite("OrangeFrameWithExit");
            // The exit button calls ShowAndHidePopUpPanels(1). The 1 is this pop-up's index in
            // PopUpCanvases.
            ws.ExitButton = Key("Exit", root, "X", new Vector2(815, 400), popUps, "ShowAndHidePopUpPanels", 1).gameObject;  // at the frame's right, below the settings button
            ws.audioSource = root.gameObject.AddComponent<AudioSource>();
            ws.wordListManager = popUps.wordListManager;
            // The asset text holds one word per line, each line with four fields split by '$'.
            ws.CompleteWordList = new TextAsset("apple$μήλο$apple$apple\ncat$γάτα$cat$cat") { name = "CompleteWordList" };
            ws.Orange = new Color(1f, 0.5f, 0f);
            ws.handCursor = UI.Texture("Hand");
            ws.englishText = UI.Text("English", root, "", 500, 100);
            ws.greekText = UI.Text("Greek", root, "", 500, 100);
            ws.ImageStringTMP = UI.Text("ImageText", root, "", 500, 300);
            // The English, Greek and image texts all sit at x = 500, at y = 300, 180 and -50.
            foreach (var (t, y) in new[] { (ws.englishText, 300f), (ws.greekText, 180f), (ws.ImageStringTMP, -50f) }) t.rectTransform.anchoredPosition = new Vector2(500, y);
            var speakerImage = UI.Image("Speaker", root, 60, 60);
            speakerImage.rectTransform.anchoredPosition = new Vector2(300, 300);
            var speaker = ws.speaker = speakerImage.gameObject.AddComponent<WordSearchSpeaker>();
            speaker.wordSearchManager = ws; speaker.audioSource = ws.audioSource;
            // Clicking the speaker image calls SpeakerClicked on the WordSearchSpeaker, which
            // shares the manager's AudioSource.
            speakerImage.gameObject.AddComponent<Button>().onClick.AddPersistentListener(speaker, "SpeakerClicked");
            ws.ModuleLessonLabel = UI.Text("ModuleLessonLabel", root, "", 600, 50).gameObject;
            // The module/lesson label is built hidden.
            ws.ModuleLessonLabel.SetActive(false);
            ws.BlackBackGround = UI.Image("BlackBackGround", root, 10, 10).gameObject;
            ws.ColourBackGround = UI.Image("ColourBackGround", root, 10, 10).gameObject;
            ws.WordSearchBlockingCanvas = UI.Rect("BlockingCanvas", root, 10, 10).gameObject;

            // the list: blocks of up to 100 links in a scroll view
            var content = ws.WordSearch_Container = ScrollView(root, "ScrollArea", 700, 800, out var bar);
            // content.parent is the viewport that ScrollView made. scrollArea and scrollAreaRect
            // are that one object, held as a GameObject and as a RectTransform.
            ws.scrollArea = content.parent.gameObject;
            ws.scrollAreaRect = (RectTransform)content.parent;
            ws.wordSearchScrollBar = bar.gameObject;
            ((RectTransform)content.parent).anchoredPosition = new Vector2(-300, -50);
            // The number of blocks comes from the length of the manager's WordSearchBlocks array.
            // Every block starts at the content's top (TopRow's default position), and only block
            // 0 is active at first.
            for (int i = 0; i < ws.WordSearchBlocks.Length; i++)
            {
                var block = TopRow("Block" + i, content, WordSearchManager.SizeOfWordSearchComponent);
                block.sizeDelta = new Vector2(700, WordSearchManager.SizeOfWordSearchComponent);
                var text = block.gameObject.AddComponent<TextMeshProUGUI>();
                var component = block.gameObject.AddComponent<WordSearchComponent>();
                component.manager = ws; component.myTextBlock = text;
                // Every block's vertical-scroll component gets the one scrollbar from ScrollView.
                block.gameObject.AddComponent<WordSearchVerticalScroll>().scrollbar = bar;
                ws.WordSearchBlocks[i] = block.gameObject;
                block.gameObject.SetActive(i == 0);
            }

            // tabs: search, lesson, letter
            var tabs = ws.TabSystemForWordSearch = UI.Rect("Tabs", root, 900, 60).gameObject.AddComponent<TabController>();
            // The tab strip sits at y = 440, above the three pages. The pages all sit at (-300,
            // 380), so only the active page is visible there.
            tabs.GetComponent<RectTransform>().anchoredPosition = new Vector2(-300, 440);
            tabs.selectedTabTexture = UI.Texture("TabSelected"); tabs.unSelectedTabTexture = UI.Texture("TabUnselected");
            var search = UI.Rect("SearchPage", root, 700, 60);
            search.anchoredPosition = new Vector2(-300, 380);
            ws.wordInput = UI.Add<TMP_InputField>("WordInput", search, 600, 50);
            ws.wordInput.textComponent = UI.Text("Text", ws.wordInput.transform, "", 600, 50);
            // Each edit of the search box calls ValueChangedInSearchInputField on the manager.
            ws.wordInput.onValueChanged.AddPersistentListener(ws, "ValueChangedInSearchInputField");
            var lessons = ws.SelectByLessonButtonsContainer = UI.Rect("SelectByLesson", root, 700, 60).gameObject;
            ((RectTransform)lessons.transform).anchoredPosition = new Vector2(-300, 380);
            // The five lesson labels are collected here so that AddUnitStrip can fill them and
            // hand them to the unit selector.
            var titles = new TMP_Text[LessonButtons];
            for (int i = 0; i < LessonButtons; i++)
            {
                var lesson = UI.Image("SearchLesson" + i, lessons.transform, 100, 50);
                // The lesson buttons are spaced 110 apart, at x = -300, -190, -80, 30 and 140.
                lesson.rectTransform.anchoredPosition = new Vector2(-300 + 110 * i, 0);
                lesson.gameObject.AddComponent<UnitLessonSearchListPressed>().manager = ws;
                (titles[i] = UI.Text("LessonTitle", lesson.transform, "", 100, 50)).raycastTarget = false;
            }
            // The unit strip is built under the lesson page, so it shows and hides with that page.
            AddUnitStrip(ws, lessons.transform, titles);
            var letters = UI.Rect("AlphabetPage", root, 900, 60);
            letters.anchoredPosition = new Vector2(-300, 380);
            ws.AlphabetStrip = letters;
            // The letters are spaced 34 apart: A at x = -430 and Z (i = 25) at 420. A pointer-down
            // calls LoadTheAlphabetList with the letter's index, 0 for A.
            for (int i = 0; i < 26; i++)
            {
                var letter = UI.Text(((char)('A' + i)).ToString(), letters, ((char)('A' + i)).ToString(), 30, 50);
                letter.rectTransform.anchoredPosition = new Vector2(-430 + 34 * i, 0);
                Scenes.Wire(letter.gameObject.AddComponent<EventTrigger>(), EventTriggerType.PointerDown, ws, "LoadTheAlphabetList", i);
            }
            // The order of Pages, resets and the tabs must agree. Tab i shows Pages[i] and calls
            // resets[i].
            tabs.Pages = new[] { search.gameObject, lessons, letters.gameObject };
            string[] resets = { "ResetTheSearchTab", "ResetTheLessonTab", "ResetTheAlphabetTab" };
            tabs.Tabs = new RawImage[3];
            for (int i = 0; i < 3; i++)
            {
                var tab = tabs.Tabs[i] = UI.RawImage("Tab" + i, tabs.transform, 280, 60);
                tab.rectTransform.anchoredPosition = new Vector2(-300 + 300 * i, 0);
                UI.Text("Label", tab.transform, ((WordSearchTab)i).ToString(), 280, 60).raycastTarget = false;
                var trigger = tab.gameObject.AddComponent<EventTrigger>();
                // Both listeners sit on one pointer-down trigger, with TabRequest(i) added before
                // the matching reset on the manager.
                Scenes.Wire(trigger, EventTriggerType.PointerDown, tabs, "TabRequest", i);
                Scenes.Wire(trigger, EventTriggerType.PointerDown, ws, resets[i]);
                // Only the search page starts active.
                tabs.Pages[i].SetActive(i == 0);
            }
        }

        /// <summary>The units under the lesson buttons: the selector frame (child 0), then one button a unit.</summary>
        static void AddUnitStrip(WordSearchManager ws, Transform lessons, TMP_Text[] lessonTitles)
        {
            // The strip sits 70 below the lesson buttons. Its first child is the selector frame,
            // and each unit button after it is a child of its own.
            var strip = UI.Rect("WordSearchUnits", lessons, 700, 60);
            strip.anchoredPosition = new Vector2(0, -70);
            var selector = strip.gameObject.AddComponent<UnitSelectorForWordSearch>();
            selector.wordSearchManager = ws; selector.lessonsButtonsText = lessonTitles;
            // For every lesson of every unit, i / 5 gives the unit and i % 5 the lesson within it.
            // So i = 0 gives "Lesson 1.1", i = 7 gives "Lesson 2.3", and i = 39 gives "Lesson
            // 8.5".
            var titles = Enumerable.Range(0, Units * LessonButtons).Select(i => $"Lesson {i / LessonButtons + 1}.{i % LessonButtons + 1}").ToArray();
            Scenes.Set(selector, "LessonTitles", titles);
            for (int i = 0; i < LessonButtons; i++) lessonTitles[i].text = titles[i];  // saved showing the first unit
            // The frame is created before any unit button, so it is child 0. It is 74 wide around
            // 70-wide buttons and does not take raycasts, so clicks reach the button beneath it.
            var frame = selector.Unit_SelectorRectTransform = UI.Image("WordSearchUnitFrame", strip, 74, 60).rectTransform;
            frame.GetComponent<Image>().raycastTarget = false;
            for (int i = 0; i < Units; i++)
            {
                var unit = UI.Image("WordSearchUnit" + (i + 1), strip, 70, 50);
                // The units are spaced 80 apart, from x = -280 for unit 1 to 280 for unit 8.
                unit.rectTransform.anchoredPosition = new Vector2(-280 + 80 * i, 0);
                unit.gameObject.AddComponent<WordSearchUnitSelection>().unitSelectorForWordSearch = selector;
                UI.Text("Label", unit.transform, (i + 1).ToString(), 70, 50).raycastTarget = false;
            }
            // Child 1 is the first unit button, because the frame is child 0. The frame therefore
            // starts over unit 1, at x = -280.
            frame.anchoredPosition = ((RectTransform)strip.GetChild(1)).anchoredPosition;
        }

        /// <summary>
        /// Builds a 60×60 button with a text label at the given position. It wires one persistent
        /// listener to method on target.
        /// </summary>
        static Button Key(string name, Transform parent, string label, Vector2 at, Object target, string method, object argument = null)
        {
            var image = UI.Image(name, parent, 60, 60);
            image.rectTransform.anchoredPosition = at;
            var button = image.gameObject.AddComponent<Button>();
            // A null argument selects the overload with no parameter, so null can never be passed
            // as an argument. Boxed values such as false or 0 are not null and are passed.
            if (argument == null) button.onClick.AddPersistentListener(target, method);
            else button.onClick.AddPersistentListener(target, method, argument);
            UI.Text("Label", image.transform, label, 60, 60).raycastTarget = false;
            return button;
        }

        /// <summary>A text box in the UI scene and the on-screen keyboard it opens; the keyboard waits off screen.</summary>
        public sealed class KeyboardScene { public TMP_InputField field; public KeyboardInput keyboard; public RectTransform panel; public Dictionary<string, Button> keys = new Dictionary<string, Button>(); }

        /// <summary>
        /// Builds the keyboard on a canvas of its own. Selecting the answer field points the
        /// keyboard at that field and then calls ShowKeyboard. The returned KeyboardScene maps each
        /// key's label, or its name for the control keys, to its Button.
        /// </summary>
        public static KeyboardScene BuildKeyboard()
        {
            var k = new KeyboardScene();
            // An EventSystem is created only when none exists. Without one, the field and buttons
            // get no pointer or selection events.
            if (EventSystem.current == null) UI.Node("EventSystem").AddComponent<EventSystem>();
            var root = UI.Canvas("Keyboard_Canvas", 40).transform;
            var manager = root.gameObject.AddComponent<KeyboardInputManager>();
            k.field = UI.Add<TMP_InputField>("AnswerField", root, 400, 60);
            UI.Image("Background", k.field.transform, 400, 60);
            k.field.textComponent = UI.Text("Text", k.field.transform, "", 400, 60);
            k.field.textComponent.raycastTarget = false;
            k.field.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 300);

            k.panel = UI.Image("KeyboardPanel", root, 900, 300).rectTransform;
            // At x = -1700 the panel lies beyond the left edge of a screen-sized canvas.
            k.panel.anchoredPosition = new Vector2(-1700, -374);
            k.panel.gameObject.AddComponent<DraggablePanel2>();
            var keyboard = k.keyboard = k.panel.gameObject.AddComponent<KeyboardInput>();
            manager.keyboardPanel = k.panel.gameObject;
            // Scenes.Set fills the manager's keyboardPanelRT by name, with the same panel as
            // keyboardPanel.
            Scenes.Set(manager, "keyboardPanelRT", k.panel);
            // These six letters become keys spaced 70 apart, from x = -400 to -50. The "1" key
            // follows at x = 20.
            string letters = "abhioy";
            for (int i = 0; i < letters.Length; i++)
            {
                string c = letters[i].ToString();
                // Only the letter keys and "1" go into keyboardButtons. Space, Backspace, Shift,
                // Caps and Close are kept only in the dictionary.
                keyboard.keyboardButtons.Add(k.keys[c] = Key("Key_" + c, k.panel, c, new Vector2(-400 + 70 * i, 100), keyboard, "PressKey", c));
            }
            k.keys["1"] = Key("Key_1", k.panel, "1", new Vector2(20, 100), keyboard, "PressKey", "1");
            keyboard.keyboardButtons.Add(k.keys["1"]);
            // The space key has an empty label and is stored under "Space".
            k.keys["Space"] = Key("Space", k.panel, "", new Vector2(-400, 20), keyboard, "PressSpace");
            k.keys["Backspace"] = Key("Backspace", k.panel, "<-", new Vector2(-330, 20), keyboard, "PressBackspace");
            k.keys["Shift"] = Key("Shift", k.panel, "Shift", new Vector2(-260, 20), keyboard, "TapShift");
            k.keys["Caps"] = Key("CapsLock", k.panel, "Caps", new Vector2(-190, 20), keyboard, "ToggleCapsLock");
            // The Caps key's Image is handed to the keyboard as capsLockButtons.
            keyboard.capsLockButtons = k.keys["Caps"].GetComponent<Image>();
            k.keys["Close"] = Key("Close", k.panel, "X", new Vector2(400, 100), manager, "CloseKeyboard");

            // SetCurrentInput is added before ShowKeyboard, so the keyboard knows its field before
            // the manager shows the panel.
            k.field.onSelect.AddPersistentListener(keyboard, "SetCurrentInput", k.field);
            k.field.onSelect.AddPersistentListener(manager, "ShowKeyboard", k.field);
            return k;
        }

        // ---------------- class banners (the class selection screen of the home page) ----------------
        public sealed class BannerScene
        {
            /// <summary>
            /// These are references to the built objects, returned so that the caller can reach the
            /// manager, the creator and each button without searching the scene.
            /// </summary>
            public ClassBannersManager manager; public ClassBannerCreator creator; public TMP_InputField nickname; public RawImage mainMenuCrest;
            public Transform crests, colours, container, deleteHolder;
            public GameObject create, edit, delete, start, ok, cancel, confirmDelete, cancelDelete;
        }

        /// <summary>
        /// Builds the class screen: the banner list with its four action buttons, one banner-box
        /// prefab, a hidden create/edit panel and a hidden delete confirmation. There is one crest
        /// picker per crest name and one colour picker per colour.
        /// </summary>
        public static BannerScene BuildClassBanners(params string[] crestNames)
        {
            var b = new BannerScene();
            var canvas = UI.Canvas("ClassSelect_Canvas", 50);
            var root = canvas.transform;
            // UI.Fill puts the manager's object under the canvas root. Banners, buttons and the
            // two panels all hang from that root.
            var manager = b.manager = UI.Fill("ClassSelect", root).gameObject.AddComponent<ClassBannersManager>();
            manager.Canvas_ClassSelect = canvas;
            // Each crest name becomes a 64×80 texture, in the same order as the crest pickers
            // built below.
            manager.CrestIcons = crestNames.Select(n => (Texture)UI.Texture(n, 64, 80)).ToArray();
            // The three colours set how many colour pickers are built.
            manager.BannerColors = new[] { new Color(0.9f, 0.2f, 0.2f), new Color(0.2f, 0.6f, 0.2f), new Color(0.2f, 0.3f, 0.9f) };
            b.container = manager.Banner_Container = UI.Rect("BannerContainer", manager.transform, 1500, 700);
            // The four action buttons sit in a row at y = -450, at x = -300, -100, 100 and 300.
            b.create = Key("CreateButton", manager.transform, "Create", new Vector2(-300, -450), manager, "CREATEButtonPressed").gameObject;
            b.edit = Key("EditButton", manager.transform, "Edit", new Vector2(-100, -450), manager, "EDITButtonPressed").gameObject;
            b.delete = Key("DeleteButton", manager.transform, "Delete", new Vector2(100, -450), manager, "DELETEButtonPressed").gameObject;
            b.start = Key("StartButton", manager.transform, "Start", new Vector2(300, -450), manager, "StartButtonPressedToExit").gameObject;
            manager.CreateButton = b.create; manager.EditButton = b.edit; manager.DeleteButton = b.delete; manager.StartButton = b.start;
            b.mainMenuCrest = manager.MainMenuCrestIcon = UI.RawImage("MainMenuCrestIcon", root, 80, 100);
            b.mainMenuCrest.rectTransform.anchoredPosition = new Vector2(-880, 460);   // top left, clear of the banners

            // the banner box: post-it / banner (the button) / crest icon / class name / nickname
            var box = UI.Rect("BannerBox", null, 330, 340);
            // The box has no parent, so it is built apart from the canvas and then turned into the
            // prefab.
            box.gameObject.AddComponent<ClassPostItController>();
            var banner = UI.RawImage("Banner", box, 330, 340);
            var bannerButton = banner.gameObject.AddComponent<BannerButton>();
            // These two gradient objects are given to the creator as well, so banners and the
            // create/edit panel share them.
            bannerButton.GreyGradient = new TMP_ColorGradient(Color.gray);
            bannerButton.OrangeGradient = new TMP_ColorGradient(new Color(1f, 0.5f, 0f));
            var icon = UI.RawImage("Icon", banner.transform, 64, 80);
            icon.gameObject.AddComponent<UIEffect>();
            icon.raycastTarget = false;
            // ClassName is a child of the icon, and Nickname is a child of ClassName. This line
            // turns off raycasts only for Nickname.
            UI.Text("Nickname", UI.Text("ClassName", icon.transform, "", 300, 50).transform, "", 300, 50).raycastTarget = false;
            // The icon itself holds no TMP_Text, so this finds ClassName and turns its raycasts
            // off too.
            icon.GetComponentInChildren<TMP_Text>().raycastTarget = false;
            var prefab = Host.Prefab(box.gameObject);
            // Manager and creator get the same prefab: the manager through Scenes.Set by name, the
            // creator through its field.
            Scenes.Set(manager, "BannerBoxPrefab", prefab);

            // create / edit panel: the preview spot, crest and colour pickers, nickname, OK and Cancel
            var panel = UI.Image("CreateEditBannerPanel", root, 1200, 800).gameObject;
            var creator = b.creator = panel.AddComponent<ClassBannerCreator>();
            manager.CreateEditBannerPanel = panel;
            creator.manager = manager;
            // Because the prefab is shared, a change to the box layout above reaches both the
            // listed banners and the preview.
            creator.BannerBoxPrefab = prefab;
            creator.BannerPos = UI.Rect("BannerPos", panel.transform, 330, 340);
            ((RectTransform)creator.BannerPos).anchoredPosition = new Vector2(-300, 50);   // the preview on the left, the pickers on the right
            // The creator gets the same container the manager's banners live in.
            creator.BannerContainer = b.container;
            creator.GrayGradient = bannerButton.GreyGradient;
            creator.OrangeGradient = bannerButton.OrangeGradient;
            b.crests = UI.Rect("CrestIconContainer", panel.transform, 600, 100);
            manager.CrestIconContainer = b.crests;
            b.colours = UI.Rect("ColourContainer", panel.transform, 600, 100);
            (((RectTransform)b.crests).anchoredPosition, ((RectTransform)b.colours).anchoredPosition) = (new Vector2(250, 200), new Vector2(250, 50));
            // Crest pickers keep the default ButtonType, and colour pickers get ButtonType 1. Row
            // places both kinds at x = -260 + 80 × i, so the third icon sits at -100.
            for (int i = 0; i < crestNames.Length; i++)
                Row(UI.RawImage(crestNames[i], b.crests, 60, 80), i).gameObject.AddComponent<CrestMiniIcon>().manager = creator;
            for (int i = 0; i < manager.BannerColors.Length; i++)
            {
                var mini = Row(UI.RawImage("Colour" + i, b.colours, 60, 60), i).gameObject.AddComponent<CrestMiniIcon>();
                mini.manager = creator; mini.ButtonType = 1;
            }
            // One input field is shared by the creator, the manager and the returned scene.
            b.nickname = creator.inputField = manager.TMP_Nickname = UI.Add<TMP_InputField>("NicknameField", panel.transform, 400, 60);
            b.nickname.textComponent = UI.Text("Text", b.nickname.transform, "", 400, 60);
            ((RectTransform)b.nickname.transform).anchoredPosition = new Vector2(250, -100);
            // Every edit of the nickname calls InputFieldForNicknameUpdated on the creator.
            b.nickname.onValueChanged.AddPersistentListener(creator, "InputFieldForNicknameUpdated");
            b.ok = creator.OkButton = Key("OkButton", panel.transform, "OK", new Vector2(450, -350), creator, "OKButtonPressed").gameObject;
            b.cancel = creator.CancelButton = Key("CancelButton", panel.transform, "Cancel", new Vector2(-450, -350), creator, "CancelButtonPressed").gameObject;
            // The panel is built hidden until something activates it.
            panel.SetActive(false);

            // delete confirmation: the window holds the banner being deleted in its fifth child
            var confirm = manager.DeleteConfirmationPanel = UI.Image("DeleteConfirmationPanel", root, 1920, 1080).gameObject;
            // The confirmation is a full 1920×1080 image over the screen, with a 600×500 window
            // inside it.
            var window = UI.Image("Window", confirm.transform, 600, 500).transform;
            // The window's children go Question, Yes, No, Frame, BannerHolder, so the holder is
            // child index 4. Adding a child before it shifts that index.
            UI.Text("Question", window, "Delete this class?");
            b.confirmDelete = Key("Yes", window, "Yes", new Vector2(-100, -200), manager, "DELETEBannerConfirmed").gameObject;
            b.cancelDelete = Key("No", window, "No", new Vector2(100, -200), manager, "DELETEBannerCanceled").gameObject;
            UI.Rect("Frame", window, 400, 400);
            b.deleteHolder = UI.Rect("BannerHolder", window, 330, 340);
            // The confirmation is hidden once it is built.
            confirm.SetActive(false);
            return b;
        }

        /// <summary>Places a picker's i-th icon in its row, 80 apart from the left.</summary>
        static RawImage Row(RawImage icon, int i) { icon.rectTransform.anchoredPosition = new Vector2(-260 + 80 * i, 0); return icon; }

        // ---------------- lesson pages with reference material ----------------
        /// <summary>A lesson page whose module links show-more images and a grammar reference, and shows the word list.</summary>
        public static void BuildReferencePage(string title, Texture[] showMore, Sprite grammar)
        {
            // The module is the lesson page found by its title.
            var module = PageModule(title);
            var links = module.gameObject.AddComponent<ShowMoreGrammarReferenceVideoLinks>();
            // A null image array becomes an empty one.
            links.showMore = showMore ?? new Texture[0];
            links.grammarReference = grammar;
            // This looks for the PageManager whose ModuleOfTask is this module, inactive objects
            // included. If none matches, LINQ's Last throws.
            Object.FindObjectsByType<PageManager>(FindObjectsInactive.Include, FindObjectsSortMode.None).Last(p => p.ModuleOfTask == module.gameObject).showWordList = true;
        }

        // ---------------- class input table (a lesson page whose table is kept per class) ----------------
        /// <summary>The module of a lesson page just built by Scenes.BuildPage (found by its title).</summary>
        static Transform PageModule(string title)
        {
            // The page is built first; then every BlankLogic, inactive ones included, is searched
            // for one whose first TMP_Text child reads exactly the title.
            Scenes.BuildPage(title);
            return Object.FindObjectsByType<BlankLogic>(FindObjectsInactive.Include, FindObjectsSortMode.None)
                .Last(l => l.GetComponentInChildren<TMP_Text>().text == title).transform;
        }

        /// <summary>A lesson page with a class table: rows of four cells and a delete control, an add-row button.</summary>
        public static void BuildTablePage()
        {
            // One template row is built with four input cells and a hidden delete control. The "+"
            // button calls CreateEntry on the table manager.
            var module = PageModule("Class table");
            var panel = UI.Image("TablePanel", module, 1200, 400);
            var table = panel.gameObject.AddComponent<InputTableManager>();
            var entries = UI.Rect("Entries", panel.transform, 1200, 300);
            var row = UI.Rect("Row", entries, 1200, 40);
            for (int i = 0; i < 4; i++)
            {
                var field = UI.Add<TMP_InputField>("Cell" + i, row, 250, 40);
                // The cells are spaced 260 apart, at x = -450, -190, 70 and 330, each 250 wide.
                field.GetComponent<RectTransform>().anchoredPosition = new Vector2(-450 + 260 * i, 0);
                UI.Image("Background", field.transform, 250, 40);
                field.textComponent = UI.Text("Text", field.transform, "", 250, 40);
                field.textComponent.raycastTarget = false;
            }
            var delete = UI.Image("Delete", row, 40, 40);
            delete.rectTransform.anchoredPosition = new Vector2(580, 0);
            // The delete control passes its own row object to DeleteEntry. It starts hidden.
            delete.gameObject.AddComponent<Button>().onClick.AddPersistentListener(table, "DeleteEntry", row.gameObject);
            delete.gameObject.SetActive(false);
            table.entriesParent = entries;
            table.entriesParentpanel = panel.rectTransform;
            Key("AddRow", panel.transform, "+", new Vector2(0, -180), table, "CreateEntry");
        }

        // ---------------- irregular verbs table ----------------
        public sealed class VerbsScene
        {
            /// <summary>
            /// These are references to the built table, returned to the caller.
            /// </summary>
            public InfiniteScrollerForIrregularVerbs scroller; public ScrollRect scroll; public RectTransform viewport;
            public IrregularVerbsMainToggle[] toggles; public AudioSource audio;
        }

        /// <summary>
        /// A 1000-wide rect whose anchor and pivot are both the parent's top centre. At position
        /// (0, 0) its top edge meets the parent's top, so rows are moved down with negative y, as
        /// the word list does.
        /// </summary>
        static RectTransform TopRow(string name, Transform parent, float height)
        {
            var rt = UI.Rect(name, parent, 1000, height);
            rt.anchorMin = new Vector2(0.5f, 1); rt.anchorMax = new Vector2(0.5f, 1); rt.pivot = new Vector2(0.5f, 1);
            return rt;
        }

        /// <summary>The table: a header of four eye toggles over a scroll view whose content pools rows of
        /// speaker/eye/form cells. verbs[i] = { infinitive, simple past, past participle, Greek }; the infinitive shows at first.</summary>
        public static VerbsScene BuildIrregularVerbs(string[][] verbs)
        {
            // The content is 100 tall per verb, so 30 verbs give 3000. Every verbs[i] needs at
            // least four entries, or the Select calls below throw.
            var v = new VerbsScene();
            var root = UI.Canvas("IrregularVerbs_Canvas", 5).transform;
            v.audio = root.gameObject.AddComponent<AudioSource>();
            v.viewport = UI.Rect("Viewport", root, 1000, 450);
            v.viewport.gameObject.AddComponent<NonDrawingGraphic>();
            v.scroll = v.viewport.gameObject.AddComponent<ScrollRect>();
            v.scroll.horizontal = false;
            v.scroll.movementType = ScrollRect.MovementType.Clamped;
            // These lists run parallel: index i in each list describes verb i.
            var content = TopRow("Content", v.viewport, verbs.Length * 100);
            v.scroll.content = content; v.scroll.viewport = v.viewport;
            var scroller = v.scroller = content.gameObject.AddComponent<InfiniteScrollerForIrregularVerbs>();
            v.viewport.gameObject.AddComponent<IrregularCanvasDetectChange>().infiniteScrollerForIrregularVerbs = scroller;
            v.scroll.onValueChanged.AddPersistentListener(scroller, "ScrollingAway");
            scroller.scrollable = v.viewport; scroller.ContainerRect = content; scroller.audioSource = v.audio;
            scroller.secondaryColor = new Color(0.9f, 0.95f, 1f);
            scroller.binoculars = UI.Texture("Binoculars"); scroller.glowingBinoculars = UI.Texture("GlowingBinoculars");
            scroller.Infinite = verbs.Select(x => x[0]).ToList(); scroller.SimplePast = verbs.Select(x => x[1]).ToList();
            scroller.PastParticiple = verbs.Select(x => x[2]).ToList(); scroller.Greek = verbs.Select(x => x[3]).ToList();
            // Each verb starts with only its infinitive shown, matching the pressed state of the
            // first header eye.
            scroller.isInfiniteSelected = verbs.Select(x => true).ToList(); scroller.isSimplePastSelected = verbs.Select(x => false).ToList();
            scroller.isPastParticipleSelected = verbs.Select(x => false).ToList(); scroller.isGreekSelected = verbs.Select(x => false).ToList();

            // The row template has 11 cells spaced 90 apart, from x = -450 to 450. Cells 0, 3 and
            // 6 are speakers; cells 1, 4, 7 and 9 are eyes; cells 2, 5, 8 and 10 are texts. The
            // Greek text at 10 has no speaker.
            var row = TopRow("VerbRow", null, 100);
            row.gameObject.AddComponent<RawImage>();
            TMP_Text text = null;
            for (int i = 0; i < 11; i++)
            {
                var cell = UI.Rect("Cell" + i, row, 80, 80);
                cell.anchoredPosition = new Vector2(-450 + 90 * i, 0);
                // The cell kinds are chosen by index. Any index not listed here becomes a text
                // cell.
                if (i == 0 || i == 3 || i == 6) cell.gameObject.AddComponent<RawImage>().gameObject.AddComponent<IrregularVerbSpeaker>();
                else if (i == 1 || i == 4 || i == 7 || i == 9) cell.gameObject.AddComponent<RawImage>().gameObject.AddComponent<EyeController>();
                else
                {
                    text = cell.gameObject.AddComponent<TextMeshProUGUI>();
                    text.raycastTarget = false;
                    // Each text cell is the target of the eye just before it. This works only
                    // because the eye at i - 1 is created on an earlier pass.
                    row.GetChild(i - 1).GetComponent<EyeController>().target = cell.gameObject;
                }
            }
            // The row has no parent, so it becomes the prefab the scroller pools.
            scroller.irregularVerbEntryPrefab = Host.Prefab(row.gameObject);

            var header = UI.Rect("Header", root, 1000, 80);
            header.anchoredPosition = new Vector2(0, 300);
            Texture visible = UI.Texture("EyeVisible"), hidden = UI.Texture("EyeHidden");
            // Each header eye is placed over its column's eye cell, at -450 + 90 × (column - 1).
            // Column 2 goes to -360 (cell 1), and column 10 goes to 360 (cell 9).
            v.toggles = new[] { 2, 5, 8, 10 }.Select(column =>
            {
                var eye = UI.RawImage("Eye" + column, header, 60, 60);
                eye.rectTransform.anchoredPosition = new Vector2(-450 + 90 * (column - 1), 0);
                var toggle = eye.gameObject.AddComponent<IrregularVerbsMainToggle>();
                // Only the infinitive eye starts pressed.
                toggle.IrregularVerbsContainer = content; toggle.childindexNumber = column; toggle.isPressed = column == 2;
                toggle.eyeVisible = visible; toggle.eyeHidden = hidden; toggle.infiniteScrollerForIrregularVerbs = scroller;
                return toggle;
            }).ToArray();
            // The array order (2, 5, 8, 10) maps to infinitive, simple past, past participle and
            // Greek.
            scroller.infiniteButton = v.toggles[0]; scroller.simplePastButton = v.toggles[1];
            scroller.pastParticleButton = v.toggles[2]; scroller.greekButton = v.toggles[3];
            // This runs after every field above is set.
            scroller.ChangeInDimentions();  // [ExecuteAlways]: the editor pooled the rows for the view's height
            return v;
        }

        /// <summary>Two plainer verb lists: a full list whose rows past the tenth appear on the first scroll,
        /// and the older pooled list (SmartContentContainerManager) that follows its content's position.</summary>
        public static (Transform full, SmartContentContainerManager smart, ScrollRect smartScroll) BuildVerbLists(string[][] verbs)
        {
            // The full list builds every row but shows only the first ten. A scroll event over its
            // view calls ShowTheRemainingIrregularVerbs. With 25 verbs, rows 0–9 are active, rows
            // 10–24 hidden, and the content is 2500 tall.
            var root = UI.Canvas("VerbLists_Canvas", 6).transform;
            var fullView = UI.Image("FullList", root, 900, 450);
            fullView.rectTransform.anchoredPosition = new Vector2(-500, 0);
            var full = TopRow("FullContent", fullView.transform, verbs.Length * 100);
            // Each row is named by its index and sits 100 below the one before.
            for (int i = 0; i < verbs.Length; i++)
            {
                var r = TopRow(i.ToString(), full, 100);
                r.anchoredPosition = Vector2.down * 100 * i;
                UI.Text("Infinitive", r, verbs[i][0]);
                r.gameObject.SetActive(i < 10);
            }
            var reveal = full.gameObject.AddComponent<ShowRemainingIrregularVerbs>();
            // The full list has no ScrollRect. Only the EventTrigger's Scroll event reaches the
            // reveal component.
            Scenes.Wire(fullView.gameObject.AddComponent<EventTrigger>(), EventTriggerType.Scroll, reveal, "ShowTheRemainingIrregularVerbs");

            var view = UI.Image("SmartList", root, 900, 450).rectTransform;
            view.anchoredPosition = new Vector2(500, 0);
            var scroll = view.gameObject.AddComponent<ScrollRect>();
            scroll.horizontal = false; scroll.movementType = ScrollRect.MovementType.Clamped;
            var content = TopRow("SmartContent", view, verbs.Length * 100);
            scroll.content = content; scroll.viewport = view;
            // The pooled row has three cells, all left at the row's centre. Only cell 2 holds
            // text.
            var row = TopRow("Row", null, 100);
            row.gameObject.AddComponent<RawImage>();
            for (int i = 0; i < 3; i++) UI.Rect("Cell" + i, row, 80, 80);
            row.GetChild(2).gameObject.AddComponent<TextMeshProUGUI>();
            // This list is given only the infinitives and the row prefab, not the other three
            // columns.
            var smart = content.gameObject.AddComponent<SmartContentContainerManager>();
            smart.scrollable = view; smart.ContainerRect = content; smart.irregularVerbEntryPrefab = Host.Prefab(row.gameObject);
            smart.Infinite = verbs.Select(x => x[0]).ToList();
            smart.secondaryColor = new Color(0.9f, 0.95f, 1f);
            // The tuple returns the full list's content, the pooled manager and the ScrollRect
            // that drives it.
            return (full, smart, scroll);
        }
    }
}
