// Game pages (team quiz, wheel of fortune, DalvoRix supermarket, grammar quiz, personality test, book steps),
// built in code with the fields the editor would set, and opened through the GameMaster.
using System;
using System.Collections.Generic;
using System.Linq;
using DalvoRix;
using EngineHost;
using Games.WheelOfFortune;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Builds the pages of several classroom games in code and opens one of them through the
    /// GameMaster. Open registers the build list, registers a scene whose setup runs GamePage with
    /// the given builder, starts the program, loads that scene by index and waits up to five
    /// seconds for the loading page to report completion. GamePage lays down the page frame with
    /// GameLogic, an SAMaster wired to its own AudioSource and a full-size background, then passes
    /// the frame to a Build method. Each builder makes its objects with the UI helpers and places
    /// them with At in anchored coordinates. It hands them to the game components either by
    /// assigning public fields or by passing a value and a field name to Scenes.Set, and it wires
    /// buttons and event triggers to methods named by string. Helpers such as Panel, AnswerButtons,
    /// DelayBar, AvatarPanel, Pressable, Letters and Celebration are shared by several builders.
    /// </summary>
    public static class Games1
    {
        /// <summary>Starts the program, then loads a game page (PageManager, Game_canvas, a module with GameLogic and SAMaster
        /// holding what build adds) through the GameMaster. True once the page is up.</summary>
        public static bool Open(string name, Action<Transform> build)
        {
            // The order matters: the build list is registered first so the game scene registered
            // next gets its index after it, and the program is started only once that scene
            // exists. If StartProgram fails, nothing is loaded and the method returns false at
            // once.
            Scenes.RegisterBuildList();
            int idx = RegisterGame(name, build);
            if (!Scenes.StartProgram()) return false;
            // The index returned by RegisterGame is the one the GameMaster loads, so the page
            // built is the one whose builder was passed in.
            Scenes.UIObjects.gameMaster.LoadSceneById(idx);
            // Polls until SceneDetails.loadingPageComplete turns true, giving up after 5 seconds;
            // a timeout makes Open return false even if the scene is still loading.
            return Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f);
        }

        /// <summary>Registers a game page (after Scenes.RegisterBuildList); returns its build index.</summary>
        public static int RegisterGame(string name, Action<Transform> build) => Host.RegisterScene(Scenes.LessonFolder + name + ".unity", () => GamePage(build));

        /// <summary>
        /// Runs as the registered scene's setup, so every game page gets the same module frame,
        /// logic components and background before the game's own builder adds anything.
        /// </summary>
        static void GamePage(Action<Transform> build)
        {
            // The out value of PageFrame is not needed here and is discarded.
            var module = Scenes.PageFrame(true, "", 1080, false, out _);
            module.gameObject.AddComponent<GameLogic>();
            // SAMaster gets an AudioSource on the same object, created in the same statement, so
            // it is never left without one.
            module.gameObject.AddComponent<SAMaster>().audioSource = module.gameObject.AddComponent<AudioSource>();
            // The background is added before build runs, so everything the builder adds becomes a
            // later sibling and is drawn on top of it.
            UI.Image("Background", module, 1920, 1080);
            build(module);
        }

        /// <summary>
        /// Sets the anchored position of a UI component and returns the same component, so creation
        /// and placement chain in one expression. The cast needs the component's transform to be a
        /// RectTransform; a plain Transform would throw InvalidCastException.
        /// </summary>
        static T At<T>(T c, float x, float y) where T : Component { ((RectTransform)c.transform).anchoredPosition = new Vector2(x, y); return c; }

        /// <summary>The team selection panel: one button per avatar (sprites named after the teams) and a start button.</summary>
        public static AvatarController AvatarPanel(Transform parent, params string[] teams)
        {
            // A 1600 by 800 panel holds the avatar buttons and the start button; the returned
            // AvatarController sits on this panel, so callers can show or hide the whole selection
            // through its gameObject.
            var panel = UI.Image("SelectPlayersPanel", parent, 1600, 800);
            var avatars = panel.gameObject.AddComponent<AvatarController>();
            var buttons = new List<Button>();
            // Each team adds its sprite and its button at the same index, so sprite i and button i
            // always describe the same team. With four teams the buttons sit at x = -600, -400,
            // -200 and 0.
            for (int i = 0; i < teams.Length; i++)
            {
                avatars.ListOfAvatars.Add(UI.Sprite(teams[i]));
                buttons.Add(At(UI.Image("Avatar " + teams[i], panel.transform, 150, 150), -600 + i * 200, 100).gameObject.AddComponent<Button>());
            }
            // The button list and the start button are handed over by field name, since they are
            // set through Scenes.Set rather than assigned directly.
            Scenes.Set(avatars, "avatarButtons", buttons);
            Scenes.Set(avatars, "startButton", At(UI.Image("StartTeams", panel.transform, 200, 80), 0, -300).gameObject.AddComponent<Button>());
            return avatars;
        }

        /// <summary>
        /// A full-size object under the parent, made active or inactive before it is returned; most
        /// game panels here are built hidden by passing false.
        /// </summary>
        static GameObject Panel(string name, Transform parent, bool active = true)
        {
            var go = UI.Fill(name, parent).gameObject;
            go.SetActive(active);
            return go;
        }

        /// <summary>Answer buttons (click area with the quiz button, frame, text) under one container, in answer order.</summary>
        static TMP_Text[] AnswerButtons(Transform parent, int count, Action<QuizButton> wire)
        {
            // All answer buttons live under one 1600 by 120 container placed 250 below the centre.
            var answers = UI.Rect("Answers", parent, 1600, 120);
            At(answers, 0, -250);
            var texts = new TMP_Text[count];
            // Buttons are spaced 400 apart from x = -400: three answers sit at -400, 0 and 400,
            // four answers add one at 800.
            for (int i = 0; i < count; i++)
            {
                // The NonDrawingGraphic is the click area; the frame and text below it are
                // children.
                var click = At(UI.Add<NonDrawingGraphic>("Answer" + i, answers, 350, 100), -400 + i * 400, 0);
                var frame = UI.Image("Frame", click.transform, 350, 100);
                // Frame and text stop being raycast targets so pointer events fall through to the
                // click area that carries the QuizButton.
                frame.raycastTarget = false;
                texts[i] = UI.Text("Text", frame.transform, "", 350, 100);
                texts[i].raycastTarget = false;
                var button = click.gameObject.AddComponent<QuizButton>();
                button.normal = UI.Sprite("AnswerNormal");
                button.selected = UI.Sprite("AnswerSelected");
                // The caller's wire action links each QuizButton to its quiz, which lets one
                // helper serve both the team quiz and the grammar quiz.
                wire(button);
            }
            return texts;
        }

        /// <summary>
        /// The delay bar is a filled image, hidden by disabling the image rather than the object,
        /// with its DelayBar component pointed back at that image.
        /// </summary>
        static GameObject DelayBar(Transform parent)
        {
            var bar = UI.Image("DelayBar+", parent, 350, 100);
            var delay = bar.gameObject.AddComponent<DelayBar>();
            delay.myImage = bar;
            bar.type = Image.Type.Filled;
            bar.enabled = false;
            return bar.gameObject;
        }

        // ---------------- J40 team quiz ----------------
        public static void BuildTeamQuiz(Transform module)
        {
            // The quiz component sits on a full-size child of the module, and gets its own
            // AudioSource next to it.
            var quiz = UI.Fill("TeamQuiz", module).gameObject.AddComponent<QuizGameMultiplayer>();
            quiz.gameObject.AddComponent<AudioSource>();
            // The last argument of UI.Clip is passed as a length: 1 for the correct and wrong
            // sounds, 0.2 for the selection sound.
            quiz.correct = UI.Clip("Correct", 1f); quiz.wrong = UI.Clip("Wrong", 1f); quiz.selectedSound = UI.Clip("Select", 0.2f);
            // Questions, sentences and the answer arrays are parallel: entry k of each belongs to
            // question k, three questions in all.
            quiz.questions = new[] { "Choose the past of 'go'.", "Choose the plural of 'mouse'.", "Choose the past of 'see'." };
            quiz.sentences = new[] { "Yesterday I ... to school.", "Two ... ran away.", "I ... a film last night." };
            quiz.answer1 = new[] { "goed", "mouses", "seed" };
            quiz.answer2 = new[] { "went", "mice", "saw" };
            quiz.answer3 = new[] { "gone", "mousen", "seen" };
            // answer4 and Image1 are empty, matching the three answer buttons made below and the
            // absence of question pictures.
            quiz.answer4 = new string[0];
            // Each correct index is 1, which in this data is the entry in answer2 (went, mice,
            // saw).
            quiz.correctIndex = new[] { 1, 1, 1 };
            quiz.Image1 = new Sprite[0];
            quiz.TimeBetweenQuestions = 2;
            // Six colours, matching the six score counters and team label rows built below.
            quiz.AvatarColors = new[] { Color.red, Color.blue, Color.green, Color.yellow, Color.cyan, Color.magenta };

            // QuizComponents is built inactive; the question parts, answer buttons and delay bar
            // all go under it.
            var components = quiz.QuizComponents = Panel("QuizComponents", quiz.transform, false);
            (quiz.theQuestion, quiz.theSentence, quiz.imageHolder, quiz.QuestionIndicator) = QuestionParts(components.transform);
            // Three answer buttons, one per answer array in use; each QuizButton is linked to this
            // quiz.
            quiz.AnswerText = AnswerButtons(components.transform, 3, b => b.quizGame = quiz);
            quiz.delayBar = DelayBar(components.transform);

            var labels = quiz.TeamLabels = At(UI.Rect("TeamLabels", quiz.transform, 200, 600), -800, 0);
            var scores = At(UI.Rect("Scores", quiz.transform, 80, 600), -650, 0);
            // Six rows of label and score, one per possible team, at y = 250, 190, 130, 70, 10 and
            // -50 (250 - i * 60).
            quiz.scoreCounter = new VisuallyIncreaseTextCounter[6];
            for (int i = 0; i < 6; i++)
            {
                // Team labels start inactive; only their parent rect is handed to the quiz as
                // TeamLabels.
                At(UI.Text("TeamLabel" + i, labels, "", 200, 50), 0, 250 - i * 60).gameObject.SetActive(false);
                // Each score text starts at "0" and gets a VisuallyIncreaseTextCounter stored at
                // the same index as its label row.
                quiz.scoreCounter[i] = At(UI.Text("Score" + i, scores, "0", 80, 50), 0, 250 - i * 60).gameObject.AddComponent<VisuallyIncreaseTextCounter>();
            }
            // The active avatar image is a child of its frame, so hiding the frame also hides the
            // avatar.
            var avatarFrame = At(UI.Image("ActiveAvatarFrame", quiz.transform, 200, 200), 750, 300);
            quiz.activePlayerAvatar = UI.Image("ActiveAvatar", avatarFrame.transform, 180, 180);
            avatarFrame.gameObject.SetActive(false);
            quiz.teamName = At(UI.Text("TeamName", quiz.transform, "", 400, 80), 750, 150);
            quiz.teamName.gameObject.SetActive(false);
            // The celebration panel starts hidden, with a victory text under it.
            quiz.celebrationCanvas = Panel("Celebration", quiz.transform, false);
            UI.Text("VictoryText", quiz.celebrationCanvas.transform, "", 1200, 200);

            // The team selection panel goes on the module, not under the quiz object, with four
            // teams.
            AvatarPanel(module, "Lions", "Eagles", "Sharks", "Wolves");
            Games2.Die(module, quiz.gameObject);
        }

        /// <summary>The question, sentence, picture and question number both quizzes show.</summary>
        static (TMP_Text, TMP_Text, Image, TMP_Text) QuestionParts(Transform components) => (
            At(UI.Text("Question", components, "", 1200, 80), 0, 300),
            At(UI.Text("Sentence", components, "", 1200, 80), 0, 200),
            At(UI.Image("ImageHolder", components, 300, 200), 0, 0),
            At(UI.Text("QuestionIndicator", components, "", 80, 80), -800, 300));

        // ---------------- J43 grammar quiz with coins ----------------
        public static void BuildGrammarQuiz(Transform module)
        {
            // The grammar quiz reads its questions from a text asset instead of parallel arrays.
            var quiz = UI.Fill("GrammarQuiz", module).gameObject.AddComponent<QuizGrammarGame>();
            // Each question is a line of text followed by a line of $-prefixed options ending in
            // an underscore and a number, with a blank line between questions. In both questions
            // the number is the zero-based position of the right option: 1 for went, 3 for mice.
            quiz.quizTextFile = new TextAsset("Choose the past of 'go'.\n$goed$went$gone$goen_1\n\nChoose the plural of 'mouse'.\n$mouses$mousen$mousies$mice_3\n");
            quiz.Image1 = new Sprite[0];
            quiz.TimeBetweenQuestions = 1;
            quiz.selectedSound = UI.Clip("Select", 0.2f);

            var components = quiz.QuizComponents = Panel("QuizComponents", quiz.transform, false);
            (quiz.theQuestion, quiz.theSentence, quiz.imageHolder, quiz.QuestionIndicator) = QuestionParts(components.transform);
            // Four answer buttons here, one per $ option, at x = -400, 0, 400 and 800, each linked
            // to the grammar quiz.
            quiz.AnswerText = AnswerButtons(components.transform, 4, b => b.quizGrammar = quiz);
            quiz.delayBar = DelayBar(components.transform);

            var lives = quiz.lifeImagesContainer = At(UI.Rect("Lives", quiz.transform, 300, 100), 700, 420);
            // Three life images at x = -100, 0 and 100 inside the lives container.
            for (int i = 0; i < 3; i++) At(UI.Image("Life" + i, lives, 80, 80), -100 + i * 100, 0);
            var counter = At(UI.Text("Coins", quiz.transform, "0", 200, 80), 700, 320);
            quiz.scoreCounter = counter.gameObject.AddComponent<VisuallyIncreaseTextCounter>();
            // The coin counter is set to go up by a hundred.
            quiz.scoreCounter.goUpByAHundread = true;

            // The celebration is a separate Canvas component that starts disabled, so its curve
            // and coins stay invisible until it is enabled.
            quiz.celebrationCanvas = UI.Fill("CelebrationCanvas", quiz.transform).gameObject.AddComponent<Canvas>();
            quiz.celebrationCanvas.enabled = false;
            var coins = quiz.dropCoins = quiz.celebrationCanvas.gameObject.AddComponent<DK_MoveSwarmOnCurve>();
            // One curve with one segment of four points at (-600, 500), (-200, 200), (200, -100)
            // and (600, -400), from x = -600 + 400i and y = 500 - 300i.
            var curve = UI.Rect("Curve", quiz.celebrationCanvas.transform).gameObject.AddComponent<SumBezierCurves>();
            var segment = UI.Rect("Segment", curve.transform);
            for (int i = 0; i < 4; i++) At(UI.Rect("Point" + i, segment), -600 + i * 400, 500 - i * 300);
            coins.curves = new[] { curve };
            // Six coin images are handed to the swarm as the objects it spawns along the curve.
            coins.spawn = Enumerable.Range(0, 6).Select(i => UI.Image("Coin" + i, quiz.celebrationCanvas.transform, 40, 40).gameObject).ToArray();

            quiz.endGameMessage = At(UI.Text("EndGameMessage", quiz.transform, "", 1000, 100), 0, 100);
            quiz.endGameMessage.gameObject.SetActive(false);
            // The starting UI is the one panel left active here, while QuizComponents stays
            // hidden; its button calls StartGamePressed.
            quiz.StartingUIComponents = Panel("StartingUI", quiz.transform);
            At(UI.Image("StartQuiz", quiz.StartingUIComponents.transform, 300, 100), 0, -100).gameObject.AddComponent<Button>().onClick.AddPersistentListener(quiz, "StartGamePressed");
        }

        // ---------------- J45 book steps story ----------------
        static TMP_InputField InputField(string name, Transform parent, float x, float y)
        {
            // The image is the field's background; the text child becomes its textComponent and is
            // no raycast target, so pointer events land on the field.
            var field = At(UI.Image(name, parent, 300, 60), x, y).gameObject.AddComponent<TMP_InputField>();
            var text = UI.Text("Text", field.transform, "", 300, 60);
            text.raycastTarget = false;
            field.textComponent = text;
            return field;
        }

        /// <summary>
        /// Unlike Click, the method is called on pointer down through an EventTrigger, not on a
        /// Button click.
        /// </summary>
        static RawImage PressButton(string name, Transform parent, float x, float y, Object target, string method)
        {
            var image = At(UI.RawImage(name, parent, 120, 60), x, y);
            var trigger = image.gameObject.AddComponent<EventTrigger>();
            Scenes.Wire(trigger, EventTriggerType.PointerDown, target, method);
            return image;
        }

        public static void BuildBookSteps(Transform module)
        {
            // The manager sits on the module itself, which is where BuildJsonBookSteps looks it
            // up.
            var book = module.gameObject.AddComponent<BookStep_Manager>();
            var info = Panel("Information", module);
            // The start button lives inside the information panel, which is handed to the manager
            // as panelInformation below.
            var start = At(UI.Image("StartStory", info.transform, 300, 100), 0, -300).gameObject.AddComponent<Button>();
            var frame = Panel("MainFrame", module);
            book.MainFrame = frame.transform;
            book.TitleRect = At(UI.Rect("Title", frame.transform, 800, 80), 0, 450);
            book.TitleTMP = UI.Text("TitleText", book.TitleRect, "", 800, 80);
            book.BodyTMP = At(UI.Text("Body", frame.transform, "", 1200, 200), 0, 300);
            // Title, body, frame, picture and spawn point are all children of MainFrame.
            book.FrameRect = At(UI.Rect("Frame", frame.transform, 1400, 900), 0, 0);
            book.PanelImage = At(UI.RawImage("Picture", frame.transform, 300, 200), 700, 300);
            book.PrefabSpawnPointTransform = At(UI.Rect("SpawnPoint", frame.transform, 1200, 400), 0, 0);
            var options = At(UI.Rect("Options", module, 600, 300), 0, -300);   // outside the frame: set up while it is hidden
            // Three option buttons, each a RawImage with a BookStep_LoadButton and a label that
            // ignores raycasts.
            book.RectTransformOptionButtons = new RectTransform[3];
            for (int i = 0; i < 3; i++)
            {
                var option = book.RectTransformOptionButtons[i] = UI.RawImage("Option" + i, options, 400, 60).rectTransform;
                option.gameObject.AddComponent<BookStep_LoadButton>();
                UI.Text("Label", option, "", 400, 60).raycastTarget = false;
            }
            // The scrollbar stands at x = 900, at the right edge of the 1400-wide frame.
            book.scrollbar = At(UI.Add<Scrollbar>("StoryScrollbar", frame.transform, 20, 800), 900, 0);
            var narration = At(UI.Image("Narration", frame.transform, 60, 60), -700, 450).gameObject;
            narration.AddComponent<Button>();
            // The narration object carries both a Button and an SAButton; the SAButton is handed
            // to the manager by field name.
            Scenes.Set(book, "_saButton", narration.AddComponent<SAButton>());
            module.GetComponent<SAMaster>().SAClips = Enumerable.Range(0, 5).Select(i => UI.Clip("Narration" + i, 2f)).ToList();  // the step in place n narrates clip n + 1
            Scenes.Set(book, "startGameButton", start);
            Scenes.Set(book, "panelInformation", info);
            Scenes.Set(book, "mainFrameGameObj", frame);

            // step 1: find the keyword
            var riddle = UI.Rect("RiddleStep", module, 1200, 400);
            var keyword = riddle.gameObject.AddComponent<BookStep_FindTheKeyword>();
            Scenes.Set(keyword, "inputField", InputField("KeywordField", riddle, 0, 0));
            // The keyword step is given stepIndex 2 and the correct keyword key.
            Scenes.Set(keyword, "stepIndex", 2);
            Scenes.Set(keyword, "correctKeyword", "key");
            // Three textures are passed in order: the plain check, the right result and the wrong
            // result; the check image starts with the plain one.
            Scenes.Set(keyword, "butonsTextures", new Texture[] { UI.Texture("Check"), UI.Texture("CheckRight"), UI.Texture("CheckWrong") });
            var check = At(UI.RawImage("CheckKeyword", riddle, 120, 60), 250, 0);
            check.texture = UI.Texture("Check");
            // The check button calls CheckInput on the keyword step when clicked.
            check.gameObject.AddComponent<Button>().onClick.AddPersistentListener(keyword, "CheckInput");
            Scenes.Set(keyword, "imagesCheckButton", check);

            // step 2: decode the words
            var code = UI.Rect("CodeStep", module, 1200, 400);
            var decode = code.gameObject.AddComponent<BookStep_Decode_Manager>();
            // Each tuple gives a word's correct answer and its x position; the index from Select
            // names the word, so MOON at x = -200 is Word0 and star at x = 200 is Word1.
            decode.components = new[] { ("MOON", -200f), ("star", 200f) }.Select((w, i) =>
            {
                var c = At(UI.Rect("Word" + i, code, 300, 60), w.Item2, 100).gameObject.AddComponent<BookStep_Decode_Component>();
                Scenes.Set(c, "inputField", InputField("DecodeField" + i, c.transform, 0, 0));
                Scenes.Set(c, "correctAnswer", w.Item1);
                return c;
            }).ToArray();
            // The check button fires CheckButtonPressed on pointer down and also carries a
            // SoloCheckButton whose image is the same RawImage.
            var solo = decode.checkButton = PressButton("CheckCode", code, -100, -100, decode, "CheckButtonPressed").gameObject.AddComponent<SoloCheckButton>();
            solo.myImage = solo.GetComponent<RawImage>();
            // Four textures, one per check state: gray, blue, right and wrong.
            solo.Disabled = UI.Texture("CheckGray"); solo.Available = UI.Texture("CheckBlue"); solo.Correct = UI.Texture("CheckRight"); solo.Wrong = UI.Texture("CheckWrong");
            var show = At(UI.RawImage("ShowCorrect", code, 120, 60), 100, -100).gameObject;
            // The show-correct toggle gets its two pen textures and a pointer-down trigger, then
            // starts hidden.
            decode.showCorrectButton = show.AddComponent<OrangeBlueToggleButton>();
            decode.showCorrectButton.bluePen = UI.Texture("ShowBlue"); decode.showCorrectButton.orangePen = UI.Texture("ShowOrange");
            Scenes.Wire(show.AddComponent<EventTrigger>(), EventTriggerType.PointerDown, decode, "ShowCorrectPressed");
            show.SetActive(false);
            var next = At(UI.RawImage("ContinueToMap", code, 200, 60), 0, -180);
            // The continue button loads step index 3 and starts hidden; it is the one object in
            // ButtonsToReveil.
            next.gameObject.AddComponent<BookStep_LoadButton>().stepIndex = 3;
            next.gameObject.SetActive(false);
            decode.ButtonsToReveil = new[] { next.gameObject };

            // step 3: put the map pieces in order
            var map = UI.Rect("MapStep", module, 1200, 400);
            // The map step gets an AudioSource; both the ordering game and its celebration
            // component sit on the same object.
            map.gameObject.AddComponent<AudioSource>();
            var order = map.gameObject.AddComponent<BookSteps_PlaceInCorrectOrder>();
            var party = map.gameObject.AddComponent<BookSteps_SpecialCelebration_NORBEDOR3_1_CorrectOrder>();
            // The tiles are solved when their order matches 2, 1, 0.
            order.desiredOrder = new[] { 2, 1, 0 };
            order.swapSound = UI.Clip("Swap", 0.5f);
            // The same Tiles rect is used as the ordering game's slots and as the celebration's
            // tile transform.
            var slots = order.Slots = party.TilesTransform = UI.Rect("Tiles", map, 1000, 300);
            order.imageTransforms = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                // Three tiles at x = -300, 0 and 300; each click area holds a picture with a frame
                // and a number.
                var tile = At(UI.Add<NonDrawingGraphic>("Tile" + i, slots, 250, 250), -300 + i * 300, 0);
                tile.gameObject.AddComponent<BookSteps_PlaceInCorrectOrderTile>();
                var picture = UI.RawImage("Piece", tile.transform, 250, 250);
                // The piece picture ignores raycasts, so the tile's NonDrawingGraphic receives the
                // pointer.
                picture.raycastTarget = false;
                UI.Rect("Frame", picture.transform, 250, 250);
                UI.Rect("Number", picture.transform, 40, 40);
                // imageTransforms holds the tiles themselves, in the order they were built.
                order.imageTransforms[i] = tile.transform;
            }
            party.correctSound = UI.Clip("Solved", 1f);
            var grid = UI.Image("PowerGrid", map, 1300, 286);
            grid.raycastTarget = false;   // a picture under the tiles' row
            party.PowerGrid = grid.rectTransform;
            // The power grid filler starts with zero height.
            party.PowerGridFillerMask = UI.Rect("PowerGridFiller", map, 1300, 0);
            party.ContinueButton = UI.Image("MapContinue", map, 200, 60).gameObject;
            // The map's continue button starts hidden.
            party.ContinueButton.SetActive(false);

            // Four steps with NodeIndex 0 to 3; the first offers two options, and the other three
            // carry no options but a prefab made from the step objects built above.
            book.BookSteps = new[]
            {
                new BookStep_Manager.BookStep { StepTitle = "The locked door", NodeIndex = 0, Body = "The door is locked.", Options = new[] { "Look for the key", "Go home" }, GotoSteps = new[] { 1, 9 } },
                new BookStep_Manager.BookStep { StepTitle = "The riddle", NodeIndex = 1, Body = "What opens a door?", Options = new string[0], GotoSteps = new int[0], StepUIPrefab = Host.Prefab(riddle.gameObject) },
                new BookStep_Manager.BookStep { StepTitle = "The code", NodeIndex = 2, Body = "Decode the words.", Options = new string[0], GotoSteps = new int[0], StepUIPrefab = Host.Prefab(code.gameObject) },
                new BookStep_Manager.BookStep { StepTitle = "The map", NodeIndex = 3, Body = "Put the pieces in order.", Options = new string[0], GotoSteps = new int[0], StepUIPrefab = Host.Prefab(map.gameObject) },
            };
            // Moving the information panel to the end of the module's children draws it on top of
            // the frame, the options and the three step objects added after it.
            info.transform.SetAsLastSibling();
        }

        /// <summary>The book steps page with its story read from a JSON file (a root array of steps; a file holds no step prefabs).</summary>
        public static void BuildJsonBookSteps(Transform module)
        {
            // The normal page is built first, so the BookStep_Manager exists on the module before
            // GetComponent fetches it.
            BuildBookSteps(module);
            // The JSON holds two steps; the first step's only option lists 5 in GotoSteps, which
            // is the NodeIndex of the second step.
            Scenes.Set(module.GetComponent<BookStep_Manager>(), "storyJsonFile", new TextAsset("""
                [{"StepTitle":"The gate","NodeIndex":0,"Body":"A gate.","Options":["Go in"],"GotoSteps":[5]},
                 {"StepTitle":"The garden","NodeIndex":5,"Body":"Flowers.","Options":[],"GotoSteps":[]}]
                """));
        }

        // ---------------- J41 wheel of fortune ----------------
        public static readonly string Consonants = "BCDFGHJKLMNPQRSTVWXYZ", Vowels = "AEIOU";

        /// <summary>
        /// A button on an image that calls the named method on target when clicked.
        /// </summary>
        static Button Click(string name, Transform parent, float w, float h, float x, float y, Object target, string method)
        {
            var b = At(UI.Image(name, parent, w, h), x, y).gameObject.AddComponent<Button>();
            b.onClick.AddPersistentListener(target, method);
            return b;
        }

        /// <summary>A panel of letter buttons (in the UI's letter order) and a last child that is no letter.</summary>
        static GameObject Letters(string name, Transform parent, string letters, Object ui, string method)
        {
            // The panel is built hidden, and each letter gets a pointer-down trigger that calls
            // the method on ui.
            var panel = Panel(name, parent, false);
            // Letters run left to right from x = -750 in steps of 72: the 21 consonants end at x =
            // 690, the 5 vowels at x = -462.
            for (int i = 0; i < letters.Length; i++)
                Pressable<Image>("Letter " + letters[i], panel.transform, 70, 70, -750 + i * 72, -350, ui, method);
            // The title is added after the letters, so the letters keep child indexes 0 to n - 1
            // in string order and the title is the last child.
            UI.Text("Title", panel.transform, name, 400, 60).raycastTarget = false;
            return panel;
        }

        public static void BuildWheelOfFortune(Transform module)
        {
            // The same three team names feed the name clips and the avatar panel, so both lists
            // share one order.
            string[] teams = { "Lions", "Eagles", "Sharks" };
            var game = UI.Node("WheelOfFortune", module).AddComponent<Game_WheelOfFortune_Mananger>();
            game.gameObject.AddComponent<AudioSource>();
            // Each category is a text asset whose name is the category title and whose text holds
            // one phrase per line.
            game.categoryList = new[] { new TextAsset("red cat\n") { name = "Animals" }, new TextAsset("hot soup\n") { name = "Food" }, new TextAsset("blue sky\n") { name = "Colours" } };
            game.Welcome = UI.Clip("Welcome", 0.5f); game.And = UI.Clip("And", 0.3f); game.LetsStart = UI.Clip("LetsStart", 0.5f);
            game.SelectCategory = UI.Clip("SelectCategory", 0.5f); game.YourTurn = UI.Clip("YourTurn", 0.3f); game.VictorySound = UI.Clip("Victory", 1f);
            // Spin, sorry and bankrupt lines are arrays with one clip each.
            game.SpinTheWheel = new[] { UI.Clip("SpinIt", 0.3f) }; game.Sorry = new[] { UI.Clip("Sorry", 0.3f) }; game.Bankrupt = new[] { UI.Clip("Bankrupt", 0.3f) };
            // One name clip per team, in the order of teams.
            Scenes.Set(game, "teamNames", teams.Select(t => UI.Clip(t, 0.3f)).ToList());

            // the 3D part (camera, wheel, board) sits at the scene root
            var camera = game.CameraTransform = UI.Node("Main Camera").transform;
            // The MainCamera tag is what Camera.main looks for, and the camera uses a perspective
            // projection.
            camera.gameObject.tag = "MainCamera";
            camera.gameObject.AddComponent<Camera>().orthographic = false;
            camera.localPosition = new Vector3(-192f, 11f, 6.2f);

            // the wheel lies where the camera looks once it has moved to the wheel view
            var wheel = game.wheelController = UI.Node("Wheel").AddComponent<Game_WheelOfFortune_Wheel>();
            // The wheel is placed 30 units along the forward direction turned by the Euler angles
            // (49.778, -15.47, 0), starting from the point (-195.74, 28.73, 86.92).
            wheel.transform.position = new Vector3(-195.74f, 28.73f, 86.92f) + Quaternion.Euler(49.778f, -15.47f, 0) * Vector3.forward * 30f;
            // A 12 by 1 by 12 box collider gives the wheel a flat area that physics raycasts can
            // hit.
            wheel.gameObject.AddComponent<BoxCollider>().size = new Vector3(12, 1, 12);
            UI.Node("RotatingPart", wheel.transform);
            Scenes.Set(wheel, "manager", game);
            // Twenty-four segment values from 300 + 100 * (i % 5): 300, 400, 500, 600, 700,
            // repeated, so segment 7 is worth 500.
            Scenes.Set(wheel, "spinOucomes", Enumerable.Range(0, 24).Select(i => 300 + 100 * (i % 5)).ToArray());

            var board = game.boardController = UI.Node("Board").AddComponent<Game_WheelOfFortune_Board>();
            // Both board materials use the Standard shader and differ only by name.
            board.greenMaterial = new Material(Shader.Find("Standard")) { name = "Green" };
            board.whiteMaterial = new Material(Shader.Find("Standard")) { name = "White" };
            // Fifty-two tiles, each with a MeshRenderer and a letter text.
            board.TileScript = Enumerable.Range(0, 52).Select(i =>
            {
                var tile = UI.Node("Tile", board.transform).AddComponent<Game_WheelOfFortune_Tile>();
                tile.gameObject.AddComponent<MeshRenderer>();
                tile.letterTMP = UI.Text("Letter", tile.transform);
                return tile;
            }).ToArray();
            Scenes.Set(board, "correct", UI.Clip("BoardSolved", 0.5f));

            // The wheel's UI is a full-size child of the module, linked to the manager by field
            // name.
            var ui = game.uiController = UI.Fill("WheelUI", module).gameObject.AddComponent<Game_WheelOfFortune_UI>();
            Scenes.Set(ui, "manager", game);
            ui.CategoryTMP = At(UI.Text("Category", ui.transform, "", 400, 80), -700, 450);
            ui.Select_Category_Panel = Panel("SelectCategoryPanel", ui.transform, false);
            // One category button per category, in categoryList order, at x = -400, 0 and 400;
            // pressing one calls ReceiveCategory on the manager with the button's transform.
            Scenes.Set(ui, "_category", game.categoryList.Select((c, i) =>
            {
                var b = Pressable<Image>("CategoryButton" + i, ui.Select_Category_Panel.transform, 300, 100, -400 + i * 400, 0, game, "ReceiveCategory");
                UI.Text("Label", b.transform, "", 300, 100).raycastTarget = false;
                return b.gameObject;
            }).ToList());
            var choose = ui.Select_Player_Option_Panel = Panel("PlayerOptionPanel", ui.transform, false);
            // The player option panel holds three buttons: consonant, vowel and whole phrase.
            Click("ChooseConsonant", choose.transform, 250, 80, -300, -350, ui, "PlayerWantsTheConstants");
            Click("ChooseVowel", choose.transform, 250, 80, 0, -350, ui, "PlayerWantsTheVowels");
            Click("ChoosePhrase", choose.transform, 250, 80, 300, -350, ui, "PlayerWantsToSayTheSentence");
            // The letter panels are handed over by field name; they are hidden until shown.
            Scenes.Set(ui, "Select_Constants_Panel", Letters("ConsonantsPanel", ui.transform, Consonants, ui, "ConstantSelected"));
            Scenes.Set(ui, "Select_Vowels_Panel", Letters("VowelsPanel", ui.transform, Vowels, ui, "VowelSelected"));
            var guess = Panel("GuessPanel", ui.transform, false);
            Scenes.Set(ui, "Guess_The_Phrase_Panel", guess);
            // The guess panel holds the phrase input and a button that calls PhraseGuessed.
            ui.playerInput = InputField("PhraseInput", guess.transform, 0, -250);
            Click("GuessPhrase", guess.transform, 200, 80, 0, -350, ui, "PhraseGuessed");
            var won = ui.Player_Won_Panel = Panel("PlayerWonPanel", ui.transform, false);
            // An Image is added to the won panel so its Button catches clicks over the whole
            // panel.
            var wonClick = won.AddComponent<Image>().gameObject.AddComponent<Button>().onClick;
            // Listeners run in the order added: the panel hides itself first, then the manager
            // ends the round.
            wonClick.AddPersistentListener(won, "SetActive", false);
            wonClick.AddPersistentListener(game, "EndTheRound");
            // Frame and message ignore raycasts so clicks reach the panel's button.
            UI.Image("WonFrame", won.transform, 800, 300).raycastTarget = false;
            UI.Text("WonMessage", won.transform, "", 800, 300).raycastTarget = false;

            var boxes = new List<Transform>();
            var scores = new List<TMP_Text>();
            // Four player boxes at x = -550, -186, 178 and 542 (steps of 364), each with its score
            // text 80 lower.
            for (int t = 0; t < 4; t++)
            {
                var box = At(UI.Rect("PlayerBox" + t, ui.transform, 350, 100), -550 + t * 364, 480);
                UI.RawImage("Face", box, 80, 80);
                UI.Text("TeamName", box, "", 200, 50);
                boxes.Add(box);
                scores.Add(At(UI.Text("Score" + t, ui.transform, "", 150, 50), -550 + t * 364, 400));
            }
            Scenes.Set(ui, "PlayerBoxTransform", boxes);
            Scenes.Set(ui, "playerScoreTMP", scores);
            ui.PlayerSelectorRect = At(UI.Rect("PlayerSelector", ui.transform, 360, 110), 6, 480);
            ui.panelWheelValue = At(UI.Image("WheelValuePanel", ui.transform, 200, 80), 700, 300).gameObject;
            Scenes.Set(ui, "TMP_WheelValue", UI.Text("WheelValue", ui.panelWheelValue.transform, "", 200, 80));
            ui.panelWheelValue.SetActive(false);
            game.SpinMessage = At(UI.Text("SpinMessage", ui.transform, "Spin the wheel!", 400, 80), 0, 300).transform;
            game.SpinMessage.gameObject.SetActive(false);
            // Three burst children go under the particles object, which is hidden before its
            // Game_ParticleEffect is added.
            var particles = UI.Rect("WinnerParticles", ui.transform, 10, 10);
            for (int i = 0; i < 3; i++) UI.Rect("Burst" + i, particles, 10, 10);
            particles.gameObject.SetActive(false);
            Scenes.Set(ui, "game_ParticleEffect", particles.gameObject.AddComponent<Game_ParticleEffect>());

            // The avatar panel is built inside the wheel UI, with the same teams as the name
            // clips.
            var select = AvatarPanel(ui.transform, teams);
            ui.SelectPlayersPanel = select.gameObject;
            ui.WhiteBlockingPanel = UI.Image("WhiteBlockingPanel", select.transform, 1920, 1080).gameObject;
            // The white panel covers the full 1920 by 1080 screen and is moved to the first child,
            // so the avatar buttons and start button draw over it.
            ui.WhiteBlockingPanel.transform.SetAsFirstSibling();
        }

        // ---------------- J42 DalvoRix supermarket ----------------
        /// <summary>An object that calls method(its own transform) when pressed, as the editor's event triggers do.</summary>
        static RawImage Pressable(string name, Transform parent, float w, float h, float x, float y, Object target, string method)
            => Pressable<RawImage>(name, parent, w, h, x, y, target, method);

        /// <summary>
        /// Builds a graphic of type T at (x, y) whose EventTrigger calls the named method on target
        /// on pointer down, passing the graphic's own transform.
        /// </summary>
        static T Pressable<T>(string name, Transform parent, float w, float h, float x, float y, Object target, string method) where T : Graphic
        {
            var image = At(UI.Add<T>(name, parent, w, h), x, y);
            Scenes.Wire(image.gameObject.AddComponent<EventTrigger>(), EventTriggerType.PointerDown, target, method, image.transform);
            return image;
        }

        /// <summary>
        /// Five recipe names, index-aligned with the ingredient lists and buttons built in
        /// BuildDalvoRix.
        /// </summary>
        public static readonly string[] Recipes = { "Pizza", "Salad", "Soup", "Curry", "Pancakes" };

        public static void BuildDalvoRix(Transform module)
        {
            // The DalvoRix manager sits on the module; its information panel and start button are
            // handed over by field name.
            var game = module.gameObject.AddComponent<DalvoRixManager>();
            Scenes.Set(game, "panelInformation", Panel("Information", module));
            Scenes.Set(game, "startGameButton", At(UI.Image("StartGame", module, 300, 100), 0, -400).gameObject.AddComponent<Button>());

            // ten questions: option o of question k gives ingredient 10 * o + k
            game.Questions = Enumerable.Range(0, 10).Select(k => new DalvoRixManager.SuperMarketQuestion
            {
                QuestionString = "Question " + (k + 1),
                Answers = new[] { "A" + k, "B" + k, "C" + k },
                IngredientGiven = Enumerable.Range(0, 3).Select(o => (DalvoRixManager.Ingredients)(10 * o + k)).ToArray(),
            }).ToArray();

            game.QuestionPanel = Panel("QuestionPanel", module);
            // The options controller carries one avatar slot and one row of three choice buttons
            // per team, six teams in all.
            var options = game.OptionsController = UI.Rect("OptionsController", game.QuestionPanel.transform, 1400, 700).gameObject.AddComponent<DalvoRix_OptionsController>();
            var avatars = UI.Rect("TeamAvatars", options.transform, 120, 700);
            var choices = UI.Rect("TeamChoices", options.transform, 600, 700);
            for (int t = 0; t < 6; t++)
            {
                // Avatar slots stand 110 apart from y = 300, so slot 5 sits at y = -250; each
                // holds a Holder rect with the avatar picture.
                UI.RawImage("Avatar", UI.Rect("Holder", At(UI.Rect("Slot" + t, avatars, 100, 100), 0, 300 - t * 110), 100, 100), 100, 100);
                var row = At(UI.Rect("Team" + t, choices, 600, 100), 200, 300 - t * 110);
                // Each choice calls ButtonPressed on the options controller with its own
                // transform.
                for (int o = 0; o < 3; o++) Pressable("Choice" + t + "_" + o, row, 150, 90, -200 + o * 200, 0, options, "ButtonPressed");
            }
            options.QuestionTMP = At(UI.Text("QuestionText", game.QuestionPanel.transform, "", 1000, 80), 0, 450);
            // Three answer texts at x = -700 and y = 200, 100 and 0.
            options.AnswersTMP = Enumerable.Range(0, 3).Select(i => At(UI.Text("AnswerText" + i, game.QuestionPanel.transform, "", 300, 60), -700, 200 - i * 100)).ToArray<TMP_Text>();
            options.DefaultTexture = UI.Texture("OptionDefault");
            options.SelectedTexture = UI.Texture("OptionSelected");
            var next = At(UI.Image("NextQuestion", game.QuestionPanel.transform, 200, 80), 700, -400);
            next.gameObject.AddComponent<Button>().onClick.AddPersistentListener(game, "NextButtonPressed");
            Scenes.Set(options, "NextQuestionImage", next);
            // The next button also gets a UIEffect, which is handed to the options controller by
            // field name.
            Scenes.Set(options, "uiEffect", next.gameObject.AddComponent<Coffee.UIEffects.UIEffect>());

            game.TradePanel = Panel("TradePanel", module);
            var trader = game.Trader = UI.Rect("Trader", game.TradePanel.transform, 1800, 900).gameObject.AddComponent<DalvoRix_Trader>();
            var teamAvatars = UI.Rect("TraderAvatars", trader.transform, 1200, 150);
            // Six trader avatars at x = -500 to 500 in steps of 200, each with a face image
            // inside.
            for (int t = 0; t < 6; t++) UI.RawImage("Face", At(UI.RawImage("TraderAvatar" + t, teamAvatars, 126, 134), -500 + t * 200, 0).transform, 100, 100);
            var recipes = UI.Rect("Recipes", trader.transform, 1200, 300);
            trader.RecipeLists = new List<DalvoRix_Trader.RecipeList>();
            // Ingredient numbers follow the question scheme: Pizza's 0, 3 and 19 come from option
            // 0 of question 0, option 0 of question 3 and option 1 of question 9.
            int[][] recipeItems = { new[] { 0, 3, 7, 19 }, new[] { 12, 4, 13, 22 }, new[] { 23, 24 }, new[] { 25, 26 }, new[] { 27, 28 } };
            for (int r = 0; r < 5; r++)
            {
                // Each recipe gets a pressable image calling RecipeSelected; the recipe list at
                // index r matches Recipes[r].
                Pressable(Recipes[r], recipes, 200, 280, -500 + r * 250, 0, trader, "RecipeSelected").raycastTarget = false;
                trader.RecipeLists.Add(new DalvoRix_Trader.RecipeList { RecipeIngredients = recipeItems[r].Select(i => (DalvoRixManager.Ingredients)i).ToList() });
            }
            var tables = trader.TradeTables = UI.Rect("TradeTables", trader.transform, 1800, 900).gameObject;
            var rank = tables.AddComponent<RankMyRectTransforms>();
            // Two rows by three columns gives six cells of 280 by 400, one per team panel.
            rank.rows = 2; rank.columns = 3; rank.buttonHeight = 400; rank.buttonLength = 280; rank.verticalSpacing = 20; rank.horizontalSpacing = 20;
            for (int t = 0; t < 6; t++)
            {
                // Each team panel holds a wants rect with seven text lines and, nested inside it,
                // a gives rect with seventeen trade buttons.
                var wants = UI.Rect("Wants" + t, UI.Rect("TeamPanel" + t, tables.transform, 280, 400), 280, 400);
                for (int i = 0; i < 7; i++) UI.Text("Want" + t + "_" + i, wants, "", 260, 50);
                var gives = UI.Rect("Gives" + t, wants, 280, 400);
                for (int i = 0; i < 17; i++)
                {
                    // Give buttons run down from y = 180 in steps of 65, so the last, index 16,
                    // sits at y = -860.
                    var give = At(UI.RawImage("Give" + t + "_" + i, gives, 260, 60), 0, 180 - i * 65);
                    give.gameObject.AddComponent<DalvoRix_TradeButton>();
                    UI.Text("Label", give.transform, "", 260, 60).raycastTarget = false;
                }
            }
            // The trade tables start hidden.
            tables.SetActive(false);
            var shopping = At(UI.Rect("ShoppingList", game.TradePanel.transform, 300, 300), 800, 0);
            // Two tick marks for ingredients 0 and 19, both items of the Pizza recipe.
            trader.TickIngredients = new[] { 0, 19 }.Select(i =>
            {
                var tick = UI.RawImage("Tick" + i, shopping, 40, 40).gameObject.AddComponent<DalvoRix_TickIngredient>();
                tick.Ingredient = (DalvoRixManager.Ingredients)i;
                return tick;
            }).ToArray();
            trader.TickedTexture = UI.Texture("Ticked");
            trader.DefaultTexture = UI.Texture("Unticked");
            // ShiftIn eases from 0 at time 0 to 1 at time 1.
            trader.ShiftIn = AnimationCurve.EaseInOut(0, 0, 1, 1);
            // Six recipe title texts go in the shopping list.
            Scenes.Set(trader, "titleMenu", Enumerable.Range(0, 6).Select(i => UI.Text("RecipeTitle" + i, shopping, "", 200, 40)).ToArray<TMP_Text>());
            trader.playersNameTMP = At(UI.Text("PlayersName", game.TradePanel.transform, "", 400, 60), 0, 480);
            UI.RawImage("PlayerFace", UI.Text("Instructions", trader.playersNameTMP.transform, "", 1760, 80).transform, 60, 60);
            var messenger = trader.tradingMessenger = Panel("TradeMessage", game.TradePanel.transform, false).AddComponent<DalvoRix_TradingMessenger>();
            // The messenger's canvas is its own object, whose added Image becomes its panel image.
            messenger.TradeMessage_canvas = messenger.gameObject;
            messenger.TradeMessageTMP = UI.Text("TradeMessageText", messenger.transform, "", 800, 200);
            messenger.PanelImage = messenger.gameObject.AddComponent<Image>();
            trader.FreeItemButton = At(UI.Image("FreeItem", game.TradePanel.transform, 200, 60), -800, -450).gameObject;
            // The free item button calls OfferEachTeamAnIngredient and starts hidden.
            trader.FreeItemButton.AddComponent<Button>().onClick.AddPersistentListener(trader, "OfferEachTeamAnIngredient");
            trader.FreeItemButton.SetActive(false);

            // Six teams here, matching the six avatar slots, choice rows and trade panels.
            game.SelectPlayersPanel = AvatarPanel(module, "Lions", "Eagles", "Sharks", "Wolves", "Bears", "Foxes").gameObject;
            game.SelectPlayersPanel.SetActive(false);
            // The six character sprites for the celebration are named after the same teams.
            Celebration(module, "Lions", "Eagles", "Sharks", "Wolves", "Bears", "Foxes");
        }

        static CelebrationManager Celebration(Transform parent, params string[] characters)
        {
            // The celebration panel starts hidden; the character image, message and panel are
            // handed to the CelebrationManager by field name.
            var go = UI.Fill("Celebration", parent).gameObject;
            var celebration = go.AddComponent<CelebrationManager>();
            var panel = Panel("CelebrationPanel", go.transform, false);
            Scenes.Set(celebration, "characters", characters.Select(c => UI.Sprite(c)).ToList());
            Scenes.Set(celebration, "characterImage", UI.Image("Character", panel.transform, 300, 300));
            Scenes.Set(celebration, "messageTMP", UI.Text("CelebrationMessage", panel.transform, "", 1000, 200));
            Scenes.Set(celebration, "celebrationPanel", panel);
            return celebration;
        }

        // ---------------- J44 personality test ----------------
        public static void BuildPersonalityTest(Transform module)
        {
            // The personality test manager sits on the module with three outcome names.
            var test = module.gameObject.AddComponent<PersonalityTestManager>();
            test.Outcomes = new[] { "Calm", "Curious", "Adventurous" };
            // Five questions of four options each; option o of question q sits at x = -300 + 150o,
            // y = 350 - 100q.
            for (int q = 0; q < 5; q++)
                for (int o = 0; o < 4; o++)
                {
                    var b = At(UI.RawImage("Option" + q + "_" + o, module, 120, 60), -300 + o * 150, 350 - q * 100).gameObject.AddComponent<PersonalityTestButton>();
                    b.manager = test;
                    // IDs run from 0 to 19 as q * 4 + o; option 3 of question 2 gets 11.
                    b.ID = q * 4 + o;
                }
            var submit = test.SubmitAnswersButton = At(UI.RawImage("Submit", module, 200, 60), 0, -250);
            submit.raycastTarget = false;
            UI.RawImage("SubmitFrame", submit.transform, 200, 60).raycastTarget = false;
            // The submit button calls SubmitButtonPressed on the manager.
            submit.gameObject.AddComponent<Button>().onClick.AddPersistentListener(test, "SubmitButtonPressed");
            test.AnswerPanel = At(UI.Image("AnswerPanel", module, 600, 150), 500, -250).gameObject;
            test.textAnswer = UI.Text("Answer", test.AnswerPanel.transform, "", 600, 150);
            // The answer panel with its text starts hidden.
            test.AnswerPanel.SetActive(false);
        }
    }
}
