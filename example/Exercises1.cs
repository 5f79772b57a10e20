// Exercise pages (circle the word, drag and drop, cross off, match) built in code with the fields the editor would set,
// and the toolbar's Check / Show all presses.
using System.Linq;
using EngineHost;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    public static class Exercises1
    {
        /// <summary>Loads a page scene through the GameMaster (register it after Scenes.RegisterBuildList and StartProgram).</summary>
        public static bool LoadPage(string name, System.Action build)
        {
            return Navigation.Load(Host.RegisterScene(Scenes.LessonFolder + name + ".unity", build));
        }

        /// <summary>A tap at the centre of c's rect, reaching whatever takes the raycast there.</summary>
        public static void Tap(Component c) => Host.Click(Host.ScreenPointOf(c.gameObject));

        /// <summary>Clicks the toolbar's Check or Show all toggle (once its last flip is over): the toggle flips and the
        /// GameMaster action the editor wired to it runs; false (nothing done) when the button stays off.</summary>
        public static bool Toolbar(UIButton button)
        {
            var toggle = Scenes.UIObjects.buttons[(int)button].GetComponent<MyUIToggle>();
            if (!Host.RunUntil(() => toggle.isActive, 1f)) return false;
            Host.Click(toggle.gameObject);
            Host.Frames(2);
            return true;
        }

        /// <summary>The effect clip (right/wrong...) that the action starts on the shared FX source, or null.</summary>
        public static string SoundOf(System.Action act)
        {
            var fx = Scenes.UIObjects.fxSource;
            fx.Stop(); fx.clip = null;
            act();
            return fx.isPlaying ? fx.clip.name : null;
        }

        /// <summary>The textures and sprites an exercise page's buttons share.</summary>
        public sealed class Look
        {
            public Texture disabled = UI.Texture("CheckDisabled"), available = UI.Texture("CheckAvailable"), correct = UI.Texture("CheckCorrect"), wrong = UI.Texture("CheckWrong");
            public Texture bluePen = UI.Texture("PenBlue"), orangePen = UI.Texture("PenOrange");
            public Sprite blue = UI.Sprite("BlueButton"), selected = UI.Sprite("SelectedButton"), grey = UI.Sprite("DisabledButton");
        }

        /// <summary>A lesson page (PageManager, Game_canvas with zoom, scroll view and scroll bar) whose task module is returned empty.</summary>
        public static RectTransform Page(string title, out RectTransform content)
        {
            var module = Scenes.PageFrame(true, "Module 1", 1400, true, out content);
            UI.Text("Title", module, title).raycastTarget = false;
            return module;
        }

        static T At<T>(T c, float x, float y) where T : Component { ((RectTransform)c.transform).anchoredPosition = new Vector2(x, y); return c; }

        static Image Word(string name, Transform parent, string text, float x, float y)
        {
            var slot = At(UI.Image(name, parent, 150, 60), x, y);
            slot.color = Color.clear;
            UI.Text("Text", slot.transform, text, 150, 60).raycastTarget = false;
            return slot;
        }

        static SoloCheckButton SoloCheck(Transform parent, Look look, float x, float y, int id, Object target, string method, object argument = null)
        {
            var image = At(UI.RawImage("SoloCheck", parent, 40, 40), x, y);
            var b = image.gameObject.AddComponent<SoloCheckButton>();
            b.myImage = image; b.ID = id;
            b.Disabled = look.disabled; b.Available = look.available; b.Correct = look.correct; b.Wrong = look.wrong;
            Scenes.Wire(b.gameObject.AddComponent<EventTrigger>(), EventTriggerType.PointerDown, target, method, argument ?? b);
            return b;
        }

        static OrangeBlueToggleButton PenToggle(string name, Transform parent, Look look, float x, float y)
        {
            var image = At(UI.RawImage(name, parent, 40, 40), x, y);
            var t = image.gameObject.AddComponent<OrangeBlueToggleButton>();
            t.bluePen = look.bluePen; t.orangePen = look.orangePen;
            image.texture = look.bluePen;
            return t;
        }

        // ---------------- J16 circle the word ----------------
        /// <summary>Two questions in one component: "is / are / am" (single choice, "is") and "red / sky / blue" (several, "red" and
        /// "blue"); each with its check button and a show-correct toggle; a CircleCountGame shows a number per question answered right.</summary>
        public static void BuildCirclePage()
        {
            var look = new Look();
            var module = Page("Circle the word", out _);
            var logic = module.gameObject.AddComponent<CircleLogic>();
            var comp = UI.Rect("CircleComponent", module, 1400, 300).gameObject.AddComponent<CircleComponent>();
            comp.circleLogic = logic;
            logic.circleComponents = new[] { comp };
            string[][] words = { new[] { "is", "are", "am" }, new[] { "red", "sky", "blue" } };
            bool[][] right = { new[] { true, false, false }, new[] { true, false, true } };
            comp.CircleGroups = new CircleGroup[2];
            var count = module.gameObject.AddComponent<CircleCountGame>();
            var numbers = new System.Collections.Generic.List<GameObject>();
            for (int g = 0; g < 2; g++)
            {
                var group = comp.CircleGroups[g] = new CircleGroup { thereCanBeOnlyOne = g == 0 };
                var row = At(UI.Rect("Question " + (g + 1), comp.transform, 1400, 80), 0, 350 - 120 * g);
                for (int w = 0; w < 3; w++)
                {
                    var slot = Word(words[g][w], row, words[g][w], -400 + 200 * w, 0).gameObject.AddComponent<CircleTheWord>();
                    slot.circleComponent = comp;
                    slot.isCorrect = right[g][w];
                    group.Slots.Add(slot);
                }
                group.soloCheckButton = SoloCheck(row, look, 300, 0, g, comp, "CheckButtonPressed");
                var show = PenToggle("ShowCorrect", row, look, 370, 0);
                Scenes.Wire(show.gameObject.AddComponent<EventTrigger>(), EventTriggerType.PointerDown, comp, "SoloShowCorrectOnly", show);
                show.gameObject.SetActive(false);
                group.ShowCorrectButton = show.gameObject;
                var number = At(UI.Text("Number " + (g + 1), row, (g + 1).ToString(), 40, 40), -600, 0);
                number.gameObject.SetActive(false);
                numbers.Add(number.gameObject);
            }
            Scenes.Set(count, "correct", look.correct);
            Scenes.Set(count, "penOrange", look.orangePen);
            Scenes.Set(count, "buttonsActiveBlueImages", comp.CircleGroups.Select(g => g.soloCheckButton.myImage).ToList());
            Scenes.Set(count, "buttonsShowCorrect", comp.CircleGroups.Select(g => g.ShowCorrectButton.GetComponent<RawImage>()).ToList());
            Scenes.Set(count, "numbers", numbers);
        }

        // ---------------- J17 drag and drop ----------------
        /// <summary>A lesson page whose module holds the drag and drop below.</summary>
        public static void BuildDragAndDropPage(string[] words, int[][] correct, bool onlyOne, bool dontAllowSameInBothSlots)
        {
            var module = Page("Drag and drop", out var content);
            DragAndDrop(module, content, words, correct, onlyOne, dontAllowSameInBothSlots);
        }

        /// <summary>A DragAndDropLogic on module with answer buttons ("Button " + word, at the bottom) and one component per row
        /// of slots ("Slot 1", "Slot 2"...) whose correct answers are the given word indices; each slot has its check button
        /// and show-correct toggle.</summary>
        public static DragAndDropLogic DragAndDrop(Transform module, Transform content, string[] words, int[][] correct, bool onlyOne, bool dontAllowSameInBothSlots)
        {
            var look = new Look();
            var logic = module.gameObject.AddComponent<DragAndDropLogic>();
            logic.ThereCanBeOnlyOne = onlyOne;
            logic.DontAllowSameValuesInBothSlots = dontAllowSameInBothSlots;
            logic.ListWithAllButtons = words.ToList();
            logic.BlueButton = look.blue; logic.SelectedButton = look.selected; logic.DisabledButton = look.grey;
            logic.ValrirexBlue = new Color(0, 0.4f, 0.8f, 1);
            logic.content_Container = content.gameObject;
            for (int i = 0; i < words.Length; i++)
            {
                var image = At(UI.Image("Button " + words[i], module, 150, 60), -400 + 200 * i, -350);
                image.sprite = look.blue;
                UI.Text("Text", image.transform, words[i], 150, 60).raycastTarget = false;
                var b = image.gameObject.AddComponent<DragAndDropButton>();
                b.ID = i; b.dragAndDropLogic = logic;
                image.gameObject.AddComponent<HandCursorUI>();
                Scenes.Wire(image.gameObject.AddComponent<EventTrigger>(), EventTriggerType.PointerDown, b, "ButtonClicked");
                logic.Buttons.Add(image.gameObject);
                logic.buttonUsageCounter.Add(0);
            }
            for (int c = 0; c < correct.Length; c++)
            {
                var row = At(UI.Rect("Sentence " + (c + 1), module, 1400, 80), 0, 350 - 120 * c);
                var comp = row.gameObject.AddComponent<DragAndDropComponent>();
                comp.dragAndDropLogic = logic;
                int n = correct[c].Length;
                (comp.slots, comp.soloCheckButtons, comp.soloCheckCorrectButtons) = (new GameObject[n], new SoloCheckButton[n], new GameObject[n]);
                for (int s = 0; s < n; s++)
                {
                    var slot = Word("Slot " + (s + 1), row, "", -300 + 350 * s, 0).gameObject.AddComponent<DragAndDropSlot>();
                    slot.correctID = correct[c][s];
                    slot.dragAndDropComponent = comp;
                    comp.slots[s] = slot.gameObject;
                    comp.soloCheckButtons[s] = SoloCheck(row, look, -180 + 350 * s, 0, s, comp, "MonoCheckPressed");
                    var show = PenToggle("ShowCorrect", row, look, -130 + 350 * s, 0);
                    var solo = show.gameObject.AddComponent<DragAndDropSoloShow>();
                    Scenes.Set(solo, "dragAndDropComponent", comp);
                    Scenes.Set(solo, "ID", s);
                    show.gameObject.SetActive(false);
                    comp.soloCheckCorrectButtons[s] = show.gameObject;
                }
                logic.dragAndDropComponents.Add(comp);
            }
            logic.numberOfSlots = correct.Sum(c => c.Length);
            return logic;
        }

        // ---------------- J18 cross off ----------------
        /// <summary>Sentences whose correct word and cross-off line are hidden until their write toggle (or Show all) reveals them.</summary>
        public static void BuildCrossOffPage(params string[] answers)
        {
            var look = new Look();
            var module = Page("Cross off", out _);
            var logic = module.gameObject.AddComponent<CrossOffLogic>();
            for (int i = 0; i < answers.Length; i++)
            {
                var row = At(UI.Rect("Sentence " + (i + 1), module, 1400, 80), 0, 350 - 120 * i);
                var comp = row.gameObject.AddComponent<CrossOffComponent>();
                comp.Granite = new Color(0.25f, 0.25f, 0.3f, 1);
                comp.CorrectText = At(UI.Text("CorrectText", row, answers[i], 150, 60), -300, 0);
                comp.CorrectText.color = Color.clear;
                comp.CrossOffLine = At(UI.Image("CrossOffLine", row, 150, 6), -100, 0);
                comp.CrossOffLine.color = Color.clear;
                comp.CrossOffLine.raycastTarget = comp.CorrectText.raycastTarget = false;
                comp.writeButton = PenToggle("WriteButton", row, look, 300, 0);
                Scenes.Wire(comp.writeButton.gameObject.AddComponent<EventTrigger>(), EventTriggerType.PointerDown, comp, "WriteButtonPressed");
                logic.CrossOffComponents.Add(comp);
            }
        }

        // ---------------- J19 match ----------------
        /// <summary>Senders on the left, receivers on the right (IDs = list positions; sender i matches receiver i), each sender with
        /// its check button; lines are made from a prefab into the line container.</summary>
        public static void BuildMatchPage(int pairs)
        {
            var look = new Look();
            var module = Page("Match", out _);
            var logic = module.gameObject.AddComponent<MatchLogic>();
            var entries = logic.entries_Container = UI.Rect("Entries", module, 1400, 600).gameObject;
            At(entries.transform, 0, 150);
            logic.LineContainer = UI.Rect("Lines", entries.transform, 0, 0);
            logic.ShowAllLinesContainer = UI.Rect("ShowAllLines", entries.transform, 0, 0);
            logic.CanvasTransform = module.GetComponentInParent<Canvas>().transform;
            var line = UI.Image("Line", null, 0, 10);
            line.color = Color.black;
            line.raycastTarget = false;
            line.rectTransform.pivot = new Vector2(0, 0.5f);
            logic.DrawLinePrefab = Host.Prefab(line.gameObject);
            for (int i = 0; i < pairs; i++)
                foreach (bool receiver in new[] { false, true })
                {
                    var column = UI.Rect((receiver ? "Receiver " : "Sender ") + (i + 1), entries.transform, 100, 100);
                    At(column, receiver ? 300 : -300, 200 - 150 * i);
                    var dotImage = UI.Image("Dot", column, 40, 40);
                    UI.Image("Circle", dotImage.transform, 40, 40).raycastTarget = false;
                    var dot = dotImage.gameObject.AddComponent<MatchDot>();
                    dot.matchLogic = logic; dot.isReceiver = receiver; dot.ID = i;
                    if (receiver) { logic.Receivers.Add(dot); continue; }
                    dot.soloCheckButton = SoloCheck(column, look, -100, 0, i, dot, "SoloCheckPressed1", true);
                    logic.Senders.Add(dot);
                }
        }
    }

    /// <summary>Colours equal to within float rounding.</summary>
    public sealed class ColorNear : System.Collections.Generic.IEqualityComparer<Color>
    {
        public bool Equals(Color a, Color b) => Mathf.Abs(a.r - b.r) + Mathf.Abs(a.g - b.g) + Mathf.Abs(a.b - b.b) + Mathf.Abs(a.a - b.a) < 0.01f;
        public int GetHashCode(Color c) => 0;
    }
}
