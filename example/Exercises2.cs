// Exercise pages (multiple choice, tick, write, snake search, numbers to letters, oral summary, special case,
// sub menu, second part) built in code with the fields and wiring the editor would set, and the toolbar presses
// that drive them.
using System;
using System.Linq;
using EngineHost;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    public static class Exercises2
    {
        // ---------------- pages and the toolbar ----------------

        /// <summary>Registers a lesson page (after Scenes.RegisterBuildList) whose "Module" object (ModuleOfTask) fill builds.</summary>
        public static int RegisterPage(string name, Action<RectTransform> fill, bool isTask = true)
            => Host.RegisterScene(Scenes.LessonFolder + name + ".unity", () => BuildPage(fill, isTask));

        static void BuildPage(Action<RectTransform> fill, bool isTask) => fill(Scenes.PageFrame(isTask, "Module 1", 1080, false, out _));

        /// <summary>Starts the program (a press skips the intro) and loads the page through the GameMaster.</summary>
        public static bool Enter(int sceneIndex)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
            if (!Host.RunUntil(() => Object.FindFirstObjectByType<GameMaster>() != null, 2f)) return false;
            Host.Frames(2);
            Host.PointerDown(Object.FindFirstObjectByType<IntroPageController>().gameObject);
            if (!Host.RunUntil(Scenes.HomeIsUp, 3f)) return false;
            return Navigation.Load(sceneIndex);
        }

        public static bool IsOn(UIButton b) => Scenes.UIObjects.buttons[(int)b].GetComponent<IInteractiveButton>().isActive();
        public static bool IsToggled(UIButton b) => Scenes.UIObjects.buttons[(int)b].GetComponent<IInteractiveButton>().isToggleOn();

        /// <summary>Presses a toolbar button the user can press, then lets its flip animation end.</summary>
        public static void Press(UIButton b)
        {
            if (!IsOn(b)) throw new InvalidOperationException(b + " is turned off");
            Host.Click(Scenes.UIObjects.buttons[(int)b]);
            Host.RunSeconds(0.45f);
        }

        /// <summary>A click at the centre of an object, reaching whatever takes raycasts there.</summary>
        public static void Tap(Component c) { Host.Click(Host.ScreenPointOf(c.gameObject)); Host.Frame(); }

        /// <summary>The name of the texture a RawImage shows.</summary>
        public static string Tex(Component c) => c.GetComponent<RawImage>().texture.name;

        /// <summary>The result sound the exercise played last ("Right" or "Wrong"), or null.</summary>
        public static string ResultSound()
        {
            var fx = Scenes.UIObjects.fxSource;
            return fx.isPlaying && fx.clip != null ? fx.clip.name : null;
        }

        // ---------------- shared parts ----------------

        static RawImage Raw(string name, Transform parent, float x, float y, string texture = null, float w = 60, float h = 60)
        {
            var r = UI.RawImage(name, parent, w, h);
            r.rectTransform.anchoredPosition = new Vector2(x, y);
            if (texture != null) r.texture = UI.Texture(texture);
            return r;
        }

        static RectTransform Row(string name, Transform parent, float y)
        {
            var r = UI.Rect(name, parent, 1200, 80);
            r.anchoredPosition = new Vector2(0, y);
            return r;
        }

        /// <summary>A small per-item check button; a click calls method(argument, or the button itself) on target.</summary>
        static SoloCheckButton SoloCheck(Transform parent, float x, Object target, string method, object argument = null)
        {
            var image = Raw("SoloCheck", parent, x, 0);
            var b = image.gameObject.AddComponent<SoloCheckButton>();
            b.myImage = image;
            b.Disabled = UI.Texture("CheckDisabled"); b.Available = UI.Texture("CheckAvailable");
            b.Correct = UI.Texture("CheckCorrect"); b.Wrong = UI.Texture("CheckWrong");
            if (target != null) image.gameObject.AddComponent<Button>().onClick.AddPersistentListener(target, method, argument ?? b);
            return b;
        }

        /// <summary>A click on c calls method on target (with the argument, if one is given), as the inspector wires it.</summary>
        static T OnClick<T>(T c, Object target, string method, object argument = null) where T : Component
        {
            Scenes.Wire(c.gameObject.AddComponent<EventTrigger>(), EventTriggerType.PointerClick, target, method, argument);
            return c;
        }

        /// <summary>The per-item "show correct" toggle, hidden until a wrong check.</summary>
        static OrangeBlueToggleButton ShowCorrect(Transform parent, float x)
        {
            var b = Raw("ShowCorrect", parent, x, 0, "Blue").gameObject.AddComponent<OrangeBlueToggleButton>();
            b.bluePen = b.GetComponent<RawImage>().texture; b.orangePen = UI.Texture("Orange");
            b.gameObject.SetActive(false);
            return b;
        }

        // ---------------- J20 multiple choice ----------------

        /// <summary>One row of option buttons per item (one answer each); correct[i] is item i's right option.</summary>
        public static MultipleChoiceLogic MultipleChoice(Transform module, int options, params int[] correct)
        {
            var logic = module.gameObject.AddComponent<MultipleChoiceLogic>();
            logic.MultipleChoiceComponents = new MultipleChoiceComponent[correct.Length];
            for (int i = 0; i < correct.Length; i++)
            {
                var row = Row("Item" + i, module, 350 - 120 * i);
                var c = logic.MultipleChoiceComponents[i] = row.gameObject.AddComponent<MultipleChoiceComponent>();
                c.multipleChoiceLogic = logic;
                c.maxSelectableButtons = 1;
                for (int j = 0; j < options; j++)
                {
                    var b = Raw("Option" + j, row, -400 + 150 * j, 0, "Default").gameObject.AddComponent<FourStateMultipleChoicesButton>();
                    b.ID = j; b.defaultIcon = b.GetComponent<RawImage>().texture;
                    b.selected = UI.Texture("Selected"); b.correct = UI.Texture("Correct"); b.wrong = UI.Texture("Wrong");
                    b.multipleChoiceLogic = logic; b.multipleChoiceComponent = c;
                    c.buttons.Add(b);
                    c.isCorrect.Add(j == correct[i]);
                }
                c.soloCheckButton = SoloCheck(row, 300, c, "SoloCheckPressed");
                var show = ShowCorrect(row, 400);
                c.ShowCorrectButton = OnClick(show, c, "SoloShowCorrectPressed", show).gameObject;
            }
            return logic;
        }

        // ---------------- J21 tick ----------------

        /// <summary>One row of tick boxes per item; correct[i] lists item i's right boxes (as many may be ticked).</summary>
        public static TickLogic Tick(Transform module, int options, params int[][] correct)
        {
            var logic = module.gameObject.AddComponent<TickLogic>();
            for (int i = 0; i < correct.Length; i++)
            {
                var row = Row("Sentence" + i, module, 350 - 120 * i);
                var c = row.gameObject.AddComponent<TickComponent>();
                c.tickLogic = logic;
                c.IndexesOfCorrectAnswers.AddRange(correct[i]);
                c.maxSelectableButtons = correct[i].Length;  // OnValidate in the editor
                for (int j = 0; j < options; j++)
                {
                    var image = UI.Image("Box" + j, row, 60, 60);
                    image.rectTransform.anchoredPosition = new Vector2(-400 + 150 * j, 0);
                    var b = image.gameObject.AddComponent<FourStateTickButtonMultipleTickSentences>();
                    b.ID = j; b.myRenderer = image.GetComponent<CanvasRenderer>();
                    b.defaultIcon = image.sprite = UI.Sprite("Default"); b.selected = UI.Sprite("Selected");
                    b.correct = UI.Sprite("Correct"); b.wrong = UI.Sprite("Wrong");
                    b.tickMultipleSentencesComponent = c; b.ModuleLogic = logic;
                    image.gameObject.AddComponent<Button>().onClick.AddPersistentListener(b, "ButtonClicked");
                    c.ListOfButtonScr.Add(b);
                    c.isButtonSelected.Add(false);
                }
                c.soloCheckButton = OnClick(SoloCheck(row, 300, null, null), c, "SoloCheckButtonPressed");
                c.ShowCorrectButton = OnClick(ShowCorrect(row, 400), c, "ShowCorrectButtonPressed");
                logic.TickMultipleSentencesComponents.Add(c);
            }
            return logic;
        }

        // ---------------- J22 write ----------------

        /// <summary>Rows of hidden model answers, each with the button that reveals it.</summary>
        public static WriteLogic Write(Transform module, params string[] answers)
        {
            var logic = module.gameObject.AddComponent<WriteLogic>();
            var c = UI.Rect("Answers", module, 1200, 600).gameObject.AddComponent<WriteComponent>();
            c.Answers = new GameObject[answers.Length];
            for (int i = 0; i < answers.Length; i++)
            {
                var row = Row("Row" + i, c.transform, 250 - 120 * i);
                var b = Raw("Write_button" + (i + 1), row, -400, 0, "Blue").gameObject.AddComponent<WriteButton>();
                b.ID = i; b.Blue = b.GetComponent<RawImage>().texture; b.Orange = UI.Texture("Orange"); b.writeComponent = c;
                c.Answers[i] = UI.Text("Answer" + i, row, answers[i]).gameObject;
                c.Answers[i].SetActive(false);
            }
            logic.writeComponents = new[] { c };
            return logic;
        }

        // ---------------- J23 snake search ----------------

        /// <summary>A letter grid (rows of equal length) hiding words; a tile is clicked at each end of a word.</summary>
        public static SnakeSearchLogic SnakeSearch(Transform module, string[] rows, params string[] words)
        {
            var logic = module.gameObject.AddComponent<SnakeSearchLogic>();
            var c = UI.Rect("SnakeSearch", module, 1000, 600).gameObject.AddComponent<SnakeSearchComponent>();
            var grid = UI.Rect("Grid", c.transform, 600, 400);
            grid.anchoredPosition = new Vector2(-200, 150);
            c.LettersPerRow = rows[0].Length;
            c.SnakeLogic = logic;
            c.hiddenWords = words;
            for (int r = 0; r < rows.Length; r++)
                for (int k = 0; k < rows[r].Length; k++)
                {
                    var tile = Raw("Tile" + (r * c.LettersPerRow + k), grid, -180 + 80 * k, 120 - 80 * r, null, 70, 70);
                    tile.gameObject.AddComponent<SnakeSearchTile>();
                    UI.Text("Letter", tile.transform, rows[r][k].ToString(), 70, 70);
                }
            c.highlightImages = words.Select(w => { var h = Raw("Found_" + w, c.transform, 300, 0, null, 100, 30); h.raycastTarget = false; h.gameObject.SetActive(false); return h.gameObject; }).ToArray();
            var buttons = Row("Buttons", c.transform, -200);
            c.checkButton = SoloCheck(buttons, 300, c, "CheckButtonPressed", true);
            c.showCorrectButton = OnClick(ShowCorrect(buttons, 400), c, "ShowCorrectButtonPressed");
            logic.snakeSearchComponents = new[] { c };
            return logic;
        }

        // ---------------- J24 numbers to letters ----------------

        /// <summary>A decoder (letter i+1 is key i) and one row of number cells per word, each word spelled from the decoder.</summary>
        public static NumbersToLettersLogic NumbersToLetters(Transform module, string decoder, params string[] words)
        {
            var logic = module.gameObject.AddComponent<NumbersToLettersLogic>();
            logic.CharsInDecoder = decoder.ToCharArray();
            var keys = Row("Decoder", module, -350);
            for (int i = 0; i < decoder.Length; i++)
            {
                var key = UI.Rect("Key" + decoder[i], keys, 70, 90);
                key.anchoredPosition = new Vector2(-400 + 90 * i, 0);
                UI.Rect("Indicator", key, 70, 10);
                var face = UI.RawImage("Face", key, 70, 70);
                UI.Text("Letter", face.transform, decoder[i].ToString(), 70, 70).raycastTarget = false;
                key.gameObject.AddComponent<NumbersToLetters_DecoderButton>().logic = logic;
            }
            logic.numbersToLettersComponents = new NumbersToLettersComponent[words.Length];
            for (int w = 0; w < words.Length; w++)
            {
                var row = Row("Word" + w, module, 350 - 120 * w);
                var c = logic.numbersToLettersComponents[w] = row.gameObject.AddComponent<NumbersToLettersComponent>();
                for (int k = 0; k < words[w].Length; k++)
                {
                    var cell = Raw("Cell" + k, row, -400 + 90 * k, 0, null, 70, 70).gameObject.AddComponent<NumbersToLetters_Cell>();
                    UI.Text("Letter", cell.transform, "", 70, 40).raycastTarget = false;
                    UI.Text("Number", cell.transform, (decoder.IndexOf(words[w][k]) + 1).ToString(), 70, 20).raycastTarget = false;
                    c.MyCells.Add(cell);
                    logic.AllCells.Add(cell);
                }
                c.soloCheckButton = SoloCheck(row, 300, c, "SoloCheckButtonPressed");
                c.showCorrectButton = OnClick(ShowCorrect(row, 400), c, "ShowCorrectButtonPressed");
            }
            return logic;
        }

        // ---------------- J25 oral summary, special case, sub menu, sample answers ----------------

        /// <summary>One track in sections (markers in seconds, one more than the sections), a play button per section, and hidden answers.</summary>
        public static OralSummaryLogic OralSummary(Transform module, float trackSeconds, float[] markers, int answers)
        {
            var logic = module.gameObject.AddComponent<OralSummaryLogic>();
            logic.audioSource = module.gameObject.AddComponent<AudioSource>();
            logic.audioSource.clip = UI.Clip("Summary", trackSeconds);
            logic.audioSource.playOnAwake = false;
            logic.soundMarkers.AddRange(markers);
            for (int i = 0; i < markers.Length - 1; i++)
            {
                var image = UI.Image("PlaySection" + i, Row("Section" + i, module, 350 - 120 * i), 60, 60);
                image.rectTransform.anchoredPosition = new Vector2(-400, 0);
                image.color = Color.blue;
                var b = image.gameObject.AddComponent<ButtonPlaySection>();
                b.ID = i; b.oralSummaryLogic = logic;
            }
            for (int i = 0; i < answers; i++)
            {
                var answer = UI.Text("Answer" + i, module, "Answer " + i);
                answer.rectTransform.anchoredPosition = new Vector2(200, 350 - 120 * i);
                answer.gameObject.SetActive(false);
                logic.entries.Add(answer.gameObject);
            }
            return logic;
        }

        /// <summary>A module with logic T whose SAMaster holds a main track (10 s) and one sample answer (2 s), with its answer button.</summary>
        public static void SampleAnswers<T>(RectTransform module) where T : Component
        {
            module.gameObject.AddComponent<AudioSource>();
            var sa = module.gameObject.AddComponent<SAMaster>();
            sa.mainTrack = UI.Clip("MainTrack", 10f);
            sa.SAClips.Add(UI.Clip("Answer", 2f));
            Media.Button("SAButton", module, 0, 0).AddComponent<SAButton>();
            module.gameObject.AddComponent<T>();
        }

        // ---------------- J26 second part ----------------

        /// <summary>
        /// A one-item multiple choice whose Check and Show all also reach a write task (TriggerASecondaryLogic), and which,
        /// once all correct, hands over to a tick task shown beside the module (TriggerSecondPartOfExersice).
        /// </summary>
        public static void TwoPartExercise(RectTransform module)
        {
            MultipleChoice(module, 3, 1);
            var notes = UI.Rect("Notes", module.parent, 1200, 400);
            notes.anchoredPosition = new Vector2(0, -150);
            Write(notes, "Model answer");
            var secondary = module.gameObject.AddComponent<TriggerASecondaryLogic>();
            secondary.GameObjectsWithSecondaryLogic.Add(notes.gameObject);
            secondary.triggerCheckAll = true;

            var part2 = UI.Rect("Part2", module.parent, 1920, 1080);
            part2.anchoredPosition = new Vector2(0, -450);
            Tick(part2, 3, new[] { 0 });
            part2.gameObject.SetActive(false);
            var trigger = module.gameObject.AddComponent<TriggerSecondPartOfExersice>();
            trigger.SetSecondaryLogic(part2.GetComponent<TickLogic>());
            trigger.GameObjectsToEnable.Add(part2.gameObject);
            trigger.GameObjectsToDisable.Add(notes.gameObject);
        }
    }
}
