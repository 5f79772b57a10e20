// Navigation, menus, pop-ups and the song/credits pages, built in code with the fields the editor would set:
// the UI scene's wiring of the control bar (AddToUI) and the page scenes the navigation jobs run through.
using System.Collections.Generic;
using System.Linq;
using EngineHost;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Example
{
    public static class Navigation
    {
        public const string MenuPath = "Assets/Scenes/WHO/Menu.unity";
        public const string UnitsPath = "Assets/Scenes/PE1/CB/Units.unity";
        public const string UnitFolder = "Assets/Scenes/PE1/CB/Module 2/";
        public const string LessonIndexPath = UnitFolder + "Lesson_1.unity";
        public const string TaskFolder = UnitFolder + "Lesson_1/";
        public const string WorkbookLessonPath = "Assets/Scenes/WHO/WB/Lesson_1.unity";
        public const string GrammarLessonPath = "Assets/Scenes/WHO/GR/Lesson_1.unity";
        public const string MenuLessonPath = "Assets/Scenes/B1+/CB/Module 2/Module 2-Lessons/Lesson 2.unity";
        public const string SongMenuPath = "Assets/Scenes/WHO/Songs/Songs.unity";
        public const string SongPath = "Assets/Scenes/WHO/Songs/Song 2.unity";
        public const int TasksPerTab = 2;

        /// <summary>Build indices of the scenes registered by RegisterScenes.</summary>
        public static int Menu, Units, LessonIndex, FirstTask, Lesson2, WorkbookLesson, MenuLesson, SongMenu, Song;

        /// <summary>Adds this area's scenes after the build list of Scenes.RegisterBuildList: menus, a unit with a lesson
        /// index and its tasks (right after it in build order, as the task loaders need), the workbook page, songs.</summary>
        public static void RegisterScenes()
        {
            Menu = Host.RegisterScene(MenuPath, BuildMenu);
            Units = Host.RegisterScene(UnitsPath, BuildUnits);
            LessonIndex = Host.RegisterScene(LessonIndexPath, () => BuildLessonIndex(new[] { TasksPerTab, TasksPerTab }));
            FirstTask = LessonIndex + 1;
            for (int i = 1; i <= 2 * TasksPerTab; i++)
            {
                int n = i;
                Host.RegisterScene(TaskFolder + "Task " + n + ".unity", () => Scenes.BuildPage("Task " + n));
            }
            Lesson2 = Host.RegisterScene(UnitFolder + "Lesson_2.unity", () => BuildLessonIndex(new[] { 1 }));
            WorkbookLesson = Host.RegisterScene(WorkbookLessonPath, () => BuildLessonIndex(new[] { 1 }));
            Host.RegisterScene(GrammarLessonPath, () => BuildLessonIndex(new[] { 1 }));
            MenuLesson = Host.RegisterScene(MenuLessonPath, () => Scenes.BuildPage("Lesson 2"));
            SongMenu = Host.RegisterScene(SongMenuPath, BuildSongMenu);
            Song = Host.RegisterScene(SongPath, () => Scenes.BuildPage("Song 2"));
        }

        /// <summary>Loads a registered page through the GameMaster and runs until it is up.</summary>
        public static bool Load(int buildIndex)
        {
            Scenes.UIObjects.gameMaster.LoadSceneById(buildIndex);
            if (!Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f)) return false;
            Host.RunSeconds(0.4f);  // the control bar slides in where a pointer reaches it
            return true;
        }

        public static GameObject Button(UIButton b) => Scenes.UIObjects.buttons[(int)b];
        public static bool Active(UIButton b) => Button(b).GetComponent<IInteractiveButton>().isActive();

        /// <summary>A scene object by name, inactive ones included.</summary>
        public static GameObject Find(string name) =>
            Object.FindObjectsByType<Transform>(FindObjectsInactive.Include, FindObjectsSortMode.None).First(t => t.name == name).gameObject;

        static void Trigger(GameObject go, Object target, string method, object argument = null, EventTriggerType type = EventTriggerType.PointerClick)
            => Scenes.Wire(go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>(), type, target, method, argument);

        // ---------------- scene 1: the control bar's wiring ----------------

        /// <summary>What the UI scene holds for the navigation jobs, called at the end of BuildUI: the control bar's
        /// editor-wired calls (every toolbar press goes through these), the book type menu, the settings panel.</summary>
        public static void AddToUI(Scenes.UIScene ui, Transform root)
        {
            var gm = ui.gameMaster;
            var gmGo = gm.gameObject;
            var popUps = gmGo.GetComponent<PopUpCanvasesController>();
            var nav = gmGo.GetComponent<NavigationController>() ?? gmGo.AddComponent<NavigationController>();
            GameObject B(UIButton b) => ui.buttons[(int)b];

            // the control bar's editor-wired calls
            Trigger(B(UIButton.Home), nav, "NavigateHome");
            Trigger(B(UIButton.GoUp), nav, "GoUp");
            Trigger(B(UIButton.Previous), nav, "LoadPreviousScene");
            Trigger(B(UIButton.Next), nav, "LoadNextScene");
            Trigger(B(UIButton.Check), gm, "Check", true);
            Trigger(B(UIButton.ShowAll), gm, "ShowAll");
            B(UIButton.Reset).AddComponent<ResetSceneButton>();
            for (int i = 0; i < 5; i++) Trigger(ui.buttons[(int)UIButton.ShowMore + i], popUps, "ShowAndHidePopUpPanels", i);
            Trigger(B(UIButton.Captions), popUps, "CaptionsButtonPressed");

            // book type menu: one entry per book, in BookTypes order from the top
            var drop = B(UIButton.BookType).GetComponent<MyUIDropDown>();
            drop.navigationController = nav;
            string[] books = { "Coursebook", "Workbook", "Companion", "Grammar Ref" };
            for (int i = 0; i < books.Length; i++)
            {
                var entry = UI.Image(books[i], drop.BookTypeMenu.transform, 340, 66);
                entry.rectTransform.anchorMin = entry.rectTransform.anchorMax = Vector2.zero; entry.rectTransform.pivot = new Vector2(0.5f, 0);
                Place(entry, 173.5f, 76 * (3 - i));   // from the menu's bottom left, as ManuallyModifyTheBookTypeDropDown sets them
                entry.gameObject.AddComponent<SelectBookTypeButton>();
                UI.Text("Label", entry.transform, books[i]).raycastTarget = false;
            }

            Settings.AddSettingsPanel(ui, root);
        }

        // ---------------- page scenes ----------------

        /// <summary>PageManager and the page canvas with the module object holding logic T.</summary>
        static RectTransform Page<T>(bool isTask) where T : Component
        {
            var pm = UI.Node("PageManager").AddComponent<PageManager>();
            pm.IsTask = isTask;
            pm.enableWhiteboardBar = isTask;
            var canvas = Scenes.PageCanvas(isTask);
            var module = UI.Fill("Module", canvas.transform);
            module.gameObject.AddComponent<T>();
            pm.ModuleOfTask = module.gameObject;
            var draw = UI.RawImage("DrawArea", module, 1920, 1080);
            draw.raycastTarget = false;
            pm.DrawAreaScrolable = draw.gameObject;
            return module;
        }

        static Image Place(Image image, float x, float y) { image.rectTransform.anchoredPosition = new Vector2(x, y); return image; }

        /// <summary>Home-style menu: book button, lesson link, the unit panels with their lesson buttons, word search and credits.</summary>
        public static void BuildMenu()
        {
            var menu = Page<MainMenuLogic>(false);

            var book = Place(UI.Image("BookButton", menu, 200, 200), -700, 300);
            var bookButton = book.gameObject.AddComponent<MainMenuButton>();
            bookButton.LoadPath = Scenes.LessonFolder + "Page 1.unity";
            bookButton.image = book.gameObject;
            bookButton.oval = UI.Image("Oval", book.transform, 220, 220).gameObject;
            bookButton.oval.GetComponent<Image>().raycastTarget = false;

            var zelda = Place(UI.Image("VocabularyButton", menu, 200, 200), -400, 300);
            var zeldaButton = zelda.gameObject.AddComponent<MainMenuButtonZelda>();
            zeldaButton.LoadPath = Scenes.LessonFolder + "Page 2.unity";
            zeldaButton.image = zelda.gameObject;
            zeldaButton.oval = UI.Rect("Oval", zelda.transform, 220, 220).gameObject;
            var sparkle = UI.Image("Sparkle", zelda.transform, 200, 200);
            sparkle.raycastTarget = false;
            zeldaButton.sequenceImages = sparkle.gameObject.AddComponent<SequenceImages>();
            zeldaButton.sequenceImages.myImage = sparkle;
            zeldaButton.sequenceImages.DestroyAtEnd = false;
            zeldaButton.sequenceImages.frameTime = 0.05f;
            zeldaButton.sequenceImages.Sprites = new[] { UI.Sprite("Sparkle1"), UI.Sprite("Sparkle2") };

            Place(UI.Image("LessonLink", menu, 200, 80), -700, 0).gameObject.AddComponent<LoadSceneOnClick>().linkedScenePath = LessonIndexPath;
            Place(UI.Image("WordSearchButton", menu, 200, 80), -700, -200).gameObject.AddComponent<MainMenuAsksGameMasterToOpenWordSearch>();

            // unit panels (children of the animation, in unit order) and the lesson buttons they show
            var unitsRt = UI.Rect("UnitPanels", menu, 600, 1160);
            unitsRt.anchoredPosition = new Vector2(300, 0);
            var units = unitsRt.gameObject.AddComponent<DKTestMenuAnimation>();
            var panels = new GameObject[2];
            var whites = new RawImage[2];
            for (int i = 0; i < 2; i++)
            {
                var panel = Place(UI.Image("Unit" + (i + 1), unitsRt, 140, 1160), -200 + 300 * i, 0);
                panel.gameObject.AddComponent<TriggerMyMenuPanel>();
                UI.Rect("Content", panel.transform, 140, 1160);
                whites[i] = UI.RawImage("White", panel.transform, 140, 1160);
                whites[i].raycastTarget = false;
                panels[i] = panel.gameObject;
            }
            units.TargetPoint = UI.Rect("TargetPoint", menu, 1, 1).gameObject;
            units.glow = UI.Image("Glow", menu, 160, 1180).gameObject;
            units.glow.GetComponent<Image>().raycastTarget = false;
            units.glow.SetActive(false);
            Scenes.Set(units, "panels", panels);
            Scenes.Set(units, "whiteImages", whites);
            Scenes.Set(units, "lessonPaths", new[] { "Lesson 1", "Lesson 2", "Lesson 3" });
            units.lessonButtons = new RectTransform[3];
            for (int i = 0; i < 3; i++)
            {
                // each in a holder of its own: a lock sets the button's place in its parent to (0,-90), then raises it
                var holder = UI.Rect("LessonHolder" + (i + 1), menu, 120, 60);
                holder.anchoredPosition = new Vector2(800, 200 - 150 * i);
                var lesson = UI.Image("LessonButton" + (i + 1), holder, 120, 60);
                var button = lesson.gameObject.AddComponent<MainMenuLessonButton>();
                Scenes.Set(button, "panelTweensController", units);
                Scenes.Set(button, "ID", i);
                units.lessonButtons[i] = lesson.rectTransform;
            }

            // credits: enabling the object opens them
            var credits = UI.Canvas("Credits_Canvas", 40);
            credits.transform.SetParent(menu, false);
            credits.gameObject.AddComponent<AudioSource>().clip = UI.Clip("CreditsMusic", 30f);
            var creditsController = credits.gameObject.AddComponent(typeof(MainMenuLogic).Assembly.GetType("CreditsController"));
            var blackScreen = UI.Image("BlackScreen", credits.transform, 1920, 1080).rectTransform;
            blackScreen.anchoredPosition = new Vector2(1920, 0);
            Scenes.Set(creditsController, "BlackScreen", blackScreen);
            Scenes.Set(creditsController, "CreditsText", UI.Text("CreditsText", blackScreen, "Credits", 800, 1500).rectTransform);
            credits.gameObject.SetActive(false);
            Place(UI.Image("CreditsButton", menu, 160, 60), 800, -450).gameObject.AddComponent<Button>().onClick.AddPersistentListener(credits.gameObject, "SetActive", true);
        }

        /// <summary>The unit menu: a unit button fills the lesson buttons (titles and scene paths) of the coursebook's lesson
        /// selector and, through the call the editor wires on it, those of the grammar book's unit selector.</summary>
        public static void BuildUnits()
        {
            var menu = Page<MainMenuLogic>(false);
            var selectorRt = UI.Rect("LessonSelector", menu, 1920, 1080);
            var selector = selectorRt.gameObject.AddComponent<LessonSelector>();
            var unitBar = UI.Rect("UnitBar", selectorRt, 1600, 100);
            unitBar.anchoredPosition = new Vector2(0, 400);
            selector.Unit_SelectorRectTransform = UI.Rect("UnitHighlight", unitBar, 100, 100);
            var grammarRt = UI.Rect("UnitSelector", menu, 1920, 1080);
            var grammar = grammarRt.gameObject.AddComponent<UnitSelector>();
            grammar.Unit_SelectorRectTransform = selector.Unit_SelectorRectTransform;
            selector.lessonDetails = new LessonSelector.LessonDetails[2];
            grammar.lessonDetails = new UnitSelector.LessonDetails[2];
            for (int u = 0; u < 2; u++)
            {
                var unit = Place(UI.Image("Unit" + (u + 1), unitBar, 100, 100), -600 + 200 * u, 0).gameObject.AddComponent<UnitButton>();
                unit.ID = u;
                unit.lessonSelector = selector;
                Trigger(unit.gameObject, grammar, "ButtonSelected", unit, EventTriggerType.PointerDown);
                selector.lessonDetails[u] = new LessonSelector.LessonDetails
                {
                    Title = new[] { "Intro", "Lesson 1", "Lesson 2", "Lesson 3", "Lesson 4", "Lesson 5", "Time for fun", "Review" }.Select(t => "U" + (u + 1) + " " + t).ToArray()
                };
                grammar.lessonDetails[u] = new UnitSelector.LessonDetails
                {
                    Title = new[] { "Module 1", "Module 2", "Module 3", "Module 4", "Module 5", "Revision" }.Select(t => "U" + (u + 1) + " " + t).ToArray()
                };
            }
            LessonButtons(selector, "LessonButton", selectorRt, 8, 0);
            Scenes.Set(selector, "StartingPath", "Assets/Scenes/PE1/CB/Module ");
            LessonButtons(grammar, "GrammarButton", grammarRt, 6, 450);
            Scenes.Set(grammar, "StartingPath", "Assets/Scenes/PE1/GR/Module ");
            Scenes.Set(grammar, "isCoursebook", false);
        }

        /// <summary>A column of lesson buttons (scene link and title) for a lesson or unit selector.</summary>
        static void LessonButtons(Component selector, string name, Transform parent, int count, float x)
        {
            var links = new LoadSceneOnClick[count];
            var texts = new TMP_Text[count];
            for (int i = 0; i < count; i++)
            {
                var button = Place(UI.Image(name + i, parent, 300, 80), x, 300 - 90 * i);
                links[i] = button.gameObject.AddComponent<LoadSceneOnClick>();
                texts[i] = UI.Text("Title", button.transform, "", 300, 80);
                texts[i].raycastTarget = false;
            }
            Scenes.Set(selector, "lessonButtonsText", texts);
            Scenes.Set(selector, "ButtonsLinks", links);
        }

        /// <summary>A lesson's index page: one tab per lesson part, each page holding the pins of its tasks
        /// (Load_Scene_Task_By_TabController), the first page's pins also as plain Load_Scene_Task buttons.</summary>
        public static void BuildLessonIndex(int[] pinsPerTab)
        {
            var module = Page<SubMenuLogic>(false);
            int n = pinsPerTab.Length;
            var tabsRt = UI.Rect("Tabs", module, 1600, 80);
            tabsRt.anchoredPosition = new Vector2(0, 450);
            var tabs = tabsRt.gameObject.AddComponent<LessonIndexTabController>();
            tabs.lessonIndexLogic = module.GetComponent<SubMenuLogic>();
            var container = UI.Rect("LessonContainer", module, 1600, 800);
            var slider = UI.Add<Slider>("Slider", module, 300, 30);
            slider.transform.SetAsFirstSibling();
            var mover = container.gameObject.AddComponent<SliderMovesRectTransformHorizontal>();
            mover.mySlider = slider;
            mover.GameCanvas = (RectTransform)module.parent;
            mover.ContainerRect = container;
            for (int t = 0; t < n; t++)
            {
                var slot = Place(UI.Image("TabSlot" + t, tabsRt, 200, 80), -600 + 220 * t, 0);
                slot.raycastTarget = false;
                UI.RawImage("Shade", slot.transform, 200, 80).raycastTarget = false;
                var tab = UI.Image("Tab", slot.transform, 200, 80);
                UI.Text("Label", tab.transform, "Part " + (t + 1)).raycastTarget = false;
                Trigger(tab.gameObject, tabs, "TabSelected", tab.transform);
                tabs.Tabs.Add(tab);
                tabs.LessonIndex.Add(t - 1);

                var page = UI.Rect("Lesson" + t, container, 1600, 800);
                var pins = UI.Rect("Pin_container", UI.Rect("PageContent", page, 1600, 800), 1600, 200);
                for (int p = 0; p < pinsPerTab[t]; p++)
                {
                    var pin = Place(UI.Image("Pin" + (p + 1), pins, 100, 100), -300 + 200 * p, 0).gameObject;
                    pin.AddComponent<Load_Scene_Task_By_TabController>();
                }
                page.gameObject.SetActive(t == 0);
                tabs.Lessons.Add(page.gameObject);
            }
            tabs.TaskCount = pinsPerTab;
            tabs.LessonContainerWidth = Enumerable.Repeat(1600, n).ToArray();
            tabs.DoubleSidedBookCover = new RawImage[n];
            tabs.FullBook = new Texture[n];
            tabs.PageShades = new Texture[n];
            tabs.sliderMovesRectTransformHorizontal = mover;

            // the quick links under the index: task n of the lesson by its place among them
            var quick = UI.Rect("QuickLinks", module, 600, 80);
            quick.anchoredPosition = new Vector2(0, -450);
            for (int p = 0; p < pinsPerTab[0]; p++)
                Place(UI.Image("Quick" + (p + 1), quick, 80, 80), -200 + 100 * p, 0).gameObject.AddComponent<Load_Scene_Task>();
        }

        /// <summary>The module object of the page scene being built by Scenes.BuildPage.</summary>
        static GameObject BuiltModule() =>
            UnityEngine.SceneManagement.SceneManager.GetSceneAt(UnityEngine.SceneManagement.SceneManager.sceneCount - 1)
                .GetRootGameObjects().First(r => r.name == "Game_canvas").GetComponentsInChildren<BlankLogic>(true)[0].gameObject;

        /// <summary>A lesson page with a main track and links to show-more images and a grammar reference.</summary>
        public static void BuildPopUpPage()
        {
            Scenes.BuildPage("Reading");
            var module = BuiltModule();
            var links = module.AddComponent<ShowMoreGrammarReferenceVideoLinks>();
            links.showMore = new Texture[] { UI.Texture("More1", 600, 400), UI.Texture("More2", 600, 300) };
            links.grammarReference = UI.Sprite("Grammar", 2000, 500);
            module.AddComponent<AudioSource>();
            module.AddComponent<SAMaster>().mainTrack = UI.Clip("Reading", 30f);
        }

        /// <summary>A lesson page whose module holds, beside its BlankLogic, an oral summary (answers shown by Show all)
        /// and a special case that never checks right.</summary>
        public static void BuildExercisePage()
        {
            Scenes.BuildPage("Exercise");
            var module = BuiltModule();
            var summary = module.AddComponent<OralSummaryLogic>();
            for (int i = 0; i < 2; i++)
            {
                var answer = UI.Text("Answer" + (i + 1), module.transform, "Answer " + (i + 1)).gameObject;
                answer.SetActive(false);
                summary.entries.Add(answer);
            }
            module.AddComponent<SpecialCaseLogic>();
        }

        /// <summary>The record-style song menu: one button per song, each loading its page.</summary>
        public static void BuildSongMenu()
        {
            var module = Page<MainMenuLogic>(false);
            var manager = module.gameObject.AddComponent<SongMenuManager>();
            var audio = module.gameObject.AddComponent<AudioSource>();
            audio.clip = UI.Clip("SongsPreview", 60f);
            manager.vinilChange = UI.Clip("VinilChange", 1f);
            manager.VinilRect = UI.Image("Vinil", module, 500, 500).rectTransform;
            manager.VinilRect.GetComponent<Image>().raycastTarget = false;
            manager.vinilSticker = UI.RawImage("Sticker", manager.VinilRect, 200, 200);
            manager.vinilSticker.raycastTarget = false;
            manager.greenLightTransform = UI.Image("GreenLight", module, 30, 30).transform;
            manager.greenLightTransform.GetComponent<Image>().raycastTarget = false;
            manager.greenLightTransform.gameObject.SetActive(false);
            manager.Buttons = UI.Rect("Buttons", module, 1200, 100);
            manager.Buttons.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -400);
            manager.scenePaths = new List<string>();
            manager.vinilTextures = new List<Texture>();
            for (int i = 1; i <= 3; i++)
            {
                Place(UI.Image("Song" + i, manager.Buttons, 300, 100), -400 + 400 * (i - 1), 0).gameObject.AddComponent<SongMenuButton>();
                manager.scenePaths.Add("Assets/Scenes/WHO/Songs/Song " + i + ".unity");
                manager.vinilTextures.Add(UI.Texture("Sticker" + i));
            }
        }
    }
}
