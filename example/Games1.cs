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
    public static class Games1
    {
        /// <summary>Starts the program, then loads a game page (PageManager, Game_canvas, a module with GameLogic and SAMaster
        /// holding what build adds) through the GameMaster. True once the page is up.</summary>
        public static bool Open(string name, Action<Transform> build)
        {
            Scenes.RegisterBuildList();
            int idx = Host.RegisterScene(Scenes.LessonFolder + name + ".unity", () => GamePage(build));
            if (!Scenes.StartProgram()) return false;
            Scenes.UIObjects.gameMaster.LoadSceneById(idx);
            return Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f);
        }

        static void GamePage(Action<Transform> build)
        {
            var pm = UI.Node("PageManager").AddComponent<PageManager>();
            var canvas = UI.Canvas("Game_canvas");
            var holder = UI.Fill("ZoomHolder", canvas.transform);
            var area = pm.ScrollAreaRect = UI.Fill("ScrollArea", UI.Fill("ZoomBox", holder));
            var view = UI.Fill("ScrollView", area);
            var scroll = view.gameObject.AddComponent<ScrollRect>();
            var content = scroll.content = UI.Rect("Content", view, 1920, 1080);
            scroll.viewport = view;
            var drawArea = UI.RawImage("DrawAreaScrolable", content, 1920, 1080);
            drawArea.gameObject.AddComponent<DrawSurface2>();
            pm.DrawAreaScrolable = drawArea.gameObject;
            var module = UI.Fill("Module", content);
            module.gameObject.AddComponent<GameLogic>();
            module.gameObject.AddComponent<SAMaster>().audioSource = module.gameObject.AddComponent<AudioSource>();
            pm.ModuleOfTask = module.gameObject;
            UI.Image("Background", module, 1920, 1080);
            var bar = UI.Rect("GameCanvasScrollBar", canvas.transform, 30, 1080);
            UI.Rect("Track", bar, 30, 1080);
            UI.Rect("Arrows", bar, 30, 1080);
            scroll.verticalScrollbar = UI.Add<Scrollbar>("Scrollbar", bar, 30, 1080);
            pm.GameCanvasScrollBar = bar.gameObject;
            build(module);
        }

        /// <summary>The UI scene's custom cursor (hand over buttons): cursor canvas, follower, cursor image, brush, click effect.</summary>
        public static void AddCursor()
        {
            var canvas = UI.Canvas("Cursor_Canvas", 100);
            var target = UI.Rect("CursorTarget", canvas.transform, 1, 1);
            target.anchorMin = target.anchorMax = Vector2.zero;
            var cursorRect = UI.Rect("Cursor", target, 32, 32);
            var image = UI.Image("CursorImage", cursorRect, 32, 32);
            UI.Rect("Particles", image.transform, 32, 32);
            UI.Image("Brush", target, 32, 32).gameObject.SetActive(false);
            var effect = UI.Image("ClickEffect", canvas.transform, 64, 64);
            effect.gameObject.SetActive(false);
            foreach (var g in canvas.GetComponentsInChildren<Graphic>(true)) g.raycastTarget = false;
            var cursor = canvas.gameObject.AddComponent<CursorControllerUI>();
            cursor.TargetRect = target; cursor.cursorRect = cursorRect; cursor.cursorImage = image; cursor.EffectRect = effect.rectTransform;
            cursor.handCursor = UI.Sprite("Hand"); cursor.handDragCursor = UI.Sprite("HandDrag"); cursor.selectedCursor = UI.Sprite("Arrow");
            cursor.pen = UI.Sprite("Pen"); cursor.marker = UI.Sprite("Marker"); cursor.text = UI.Sprite("TextCursor"); cursor.eraser = UI.Sprite("Eraser");
            cursor.magnifier = UI.Sprite("Magnifier"); cursor.peek = UI.Sprite("Peek"); cursor.hide = UI.Sprite("Hide"); cursor.earth = UI.Sprite("Earth");
        }

        static T At<T>(T c, float x, float y) where T : Component { ((RectTransform)c.transform).anchoredPosition = new Vector2(x, y); return c; }

        /// <summary>The team selection panel: one button per avatar (sprites named after the teams) and a start button.</summary>
        public static AvatarController AvatarPanel(Transform parent, params string[] teams)
        {
            var panel = UI.Image("SelectPlayersPanel", parent, 1600, 800);
            var avatars = panel.gameObject.AddComponent<AvatarController>();
            var buttons = new List<Button>();
            for (int i = 0; i < teams.Length; i++)
            {
                avatars.ListOfAvatars.Add(UI.Sprite(teams[i]));
                buttons.Add(At(UI.Image("Avatar " + teams[i], panel.transform, 150, 150), -600 + i * 200, 100).gameObject.AddComponent<Button>());
            }
            Scenes.Set(avatars, "avatarButtons", buttons);
            Scenes.Set(avatars, "startButton", At(UI.Image("StartTeams", panel.transform, 200, 80), 0, -300).gameObject.AddComponent<Button>());
            return avatars;
        }

        static GameObject Panel(string name, Transform parent, bool active = true)
        {
            var go = UI.Fill(name, parent).gameObject;
            go.SetActive(active);
            return go;
        }

        /// <summary>Answer buttons (click area with the quiz button, frame, text) under one container, in answer order.</summary>
        static TMP_Text[] AnswerButtons(Transform parent, int count, Action<QuizButton> wire)
        {
            var answers = UI.Rect("Answers", parent, 1600, 120);
            At(answers, 0, -250);
            var texts = new TMP_Text[count];
            for (int i = 0; i < count; i++)
            {
                var click = At(UI.Add<NonDrawingGraphic>("Answer" + i, answers, 350, 100), -400 + i * 400, 0);
                var frame = UI.Image("Frame", click.transform, 350, 100);
                frame.raycastTarget = false;
                texts[i] = UI.Text("Text", frame.transform, "", 350, 100);
                texts[i].raycastTarget = false;
                var button = click.gameObject.AddComponent<QuizButton>();
                button.normal = UI.Sprite("AnswerNormal");
                button.selected = UI.Sprite("AnswerSelected");
                wire(button);
            }
            return texts;
        }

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
            var quiz = UI.Fill("TeamQuiz", module).gameObject.AddComponent<QuizGameMultiplayer>();
            quiz.gameObject.AddComponent<AudioSource>();
            quiz.correct = UI.Clip("Correct", 1f); quiz.wrong = UI.Clip("Wrong", 1f); quiz.selectedSound = UI.Clip("Select", 0.2f);
            quiz.questions = new[] { "Choose the past of 'go'.", "Choose the plural of 'mouse'." };
            quiz.sentences = new[] { "Yesterday I ... to school.", "Two ... ran away." };
            quiz.answer1 = new[] { "goed", "mouses" };
            quiz.answer2 = new[] { "went", "mice" };
            quiz.answer3 = new[] { "gone", "mousen" };
            quiz.answer4 = new string[0];
            quiz.correctIndex = new[] { 1, 1 };
            quiz.Image1 = new Sprite[0];
            quiz.TimeBetweenQuestions = 2;
            quiz.AvatarColors = new[] { Color.red, Color.blue, Color.green, Color.yellow, Color.cyan, Color.magenta };

            var components = quiz.QuizComponents = Panel("QuizComponents", quiz.transform, false);
            quiz.theQuestion = At(UI.Text("Question", components.transform, "", 1200, 80), 0, 300);
            quiz.theSentence = At(UI.Text("Sentence", components.transform, "", 1200, 80), 0, 200);
            quiz.imageHolder = At(UI.Image("ImageHolder", components.transform, 300, 200), 0, 0);
            quiz.QuestionIndicator = At(UI.Text("QuestionIndicator", components.transform, "", 80, 80), -800, 300);
            quiz.AnswerText = AnswerButtons(components.transform, 3, b => b.quizGame = quiz);
            quiz.delayBar = DelayBar(components.transform);

            var labels = quiz.TeamLabels = At(UI.Rect("TeamLabels", quiz.transform, 200, 600), -800, 0);
            var scores = At(UI.Rect("Scores", quiz.transform, 80, 600), -650, 0);
            quiz.scoreCounter = new VisuallyIncreaseTextCounter[6];
            for (int i = 0; i < 6; i++)
            {
                At(UI.Text("TeamLabel" + i, labels, "", 200, 50), 0, 250 - i * 60).gameObject.SetActive(false);
                quiz.scoreCounter[i] = At(UI.Text("Score" + i, scores, "0", 80, 50), 0, 250 - i * 60).gameObject.AddComponent<VisuallyIncreaseTextCounter>();
            }
            var avatarFrame = At(UI.Image("ActiveAvatarFrame", quiz.transform, 200, 200), 750, 300);
            quiz.activePlayerAvatar = UI.Image("ActiveAvatar", avatarFrame.transform, 180, 180);
            avatarFrame.gameObject.SetActive(false);
            quiz.teamName = At(UI.Text("TeamName", quiz.transform, "", 400, 80), 750, 150);
            quiz.teamName.gameObject.SetActive(false);
            quiz.celebrationCanvas = Panel("Celebration", quiz.transform, false);

            AvatarPanel(module, "Lions", "Eagles", "Sharks", "Wolves");
        }

        // ---------------- J43 grammar quiz with coins ----------------
        public static void BuildGrammarQuiz(Transform module)
        {
            var quiz = UI.Fill("GrammarQuiz", module).gameObject.AddComponent<QuizGrammarGame>();
            quiz.quizTextFile = new TextAsset("Choose the past of 'go'.\n$goed$went$gone$goen_1\n\nChoose the plural of 'mouse'.\n$mouses$mousen$mousies$mice_3\n");
            quiz.Image1 = new Sprite[0];
            quiz.TimeBetweenQuestions = 1;
            quiz.selectedSound = UI.Clip("Select", 0.2f);

            var components = quiz.QuizComponents = Panel("QuizComponents", quiz.transform, false);
            quiz.theQuestion = At(UI.Text("Question", components.transform, "", 1200, 80), 0, 300);
            quiz.theSentence = At(UI.Text("Sentence", components.transform, "", 1200, 80), 0, 200);
            quiz.imageHolder = At(UI.Image("ImageHolder", components.transform, 300, 200), 0, 0);
            quiz.QuestionIndicator = At(UI.Text("QuestionIndicator", components.transform, "", 80, 80), -800, 300);
            quiz.AnswerText = AnswerButtons(components.transform, 4, b => b.quizGrammar = quiz);
            quiz.delayBar = DelayBar(components.transform);

            var lives = quiz.lifeImagesContainer = At(UI.Rect("Lives", quiz.transform, 300, 100), 700, 420);
            for (int i = 0; i < 3; i++) At(UI.Image("Life" + i, lives, 80, 80), -100 + i * 100, 0);
            var counter = At(UI.Text("Coins", quiz.transform, "0", 200, 80), 700, 320);
            quiz.scoreCounter = counter.gameObject.AddComponent<VisuallyIncreaseTextCounter>();
            quiz.scoreCounter.goUpByAHundread = true;

            quiz.celebrationCanvas = UI.Fill("CelebrationCanvas", quiz.transform).gameObject.AddComponent<Canvas>();
            quiz.celebrationCanvas.enabled = false;
            var coins = quiz.dropCoins = quiz.celebrationCanvas.gameObject.AddComponent<DK_MoveSwarmOnCurve>();
            var curve = UI.Rect("Curve", quiz.celebrationCanvas.transform).gameObject.AddComponent<SumBezierCurves>();
            var segment = UI.Rect("Segment", curve.transform);
            for (int i = 0; i < 4; i++) At(UI.Rect("Point" + i, segment), -600 + i * 400, 500 - i * 300);
            coins.curves = new[] { curve };
            coins.spawn = Enumerable.Range(0, 6).Select(i => UI.Image("Coin" + i, quiz.celebrationCanvas.transform, 40, 40).gameObject).ToArray();

            quiz.endGameMessage = At(UI.Text("EndGameMessage", quiz.transform, "", 1000, 100), 0, 100);
            quiz.endGameMessage.gameObject.SetActive(false);
            quiz.StartingUIComponents = Panel("StartingUI", quiz.transform);
            At(UI.Image("StartQuiz", quiz.StartingUIComponents.transform, 300, 100), 0, -100).gameObject.AddComponent<Button>().onClick.AddPersistentListener(quiz, "StartGamePressed");
        }

        // ---------------- J44 personality test ----------------
        public static void BuildPersonalityTest(Transform module)
        {
            var test = module.gameObject.AddComponent<PersonalityTestManager>();
            test.Outcomes = new[] { "Calm", "Curious", "Adventurous" };
            for (int q = 0; q < 5; q++)
                for (int o = 0; o < 4; o++)
                {
                    var b = At(UI.RawImage("Option" + q + "_" + o, module, 120, 60), -300 + o * 150, 350 - q * 100).gameObject.AddComponent<PersonalityTestButton>();
                    b.manager = test;
                    b.ID = q * 4 + o;
                }
            var submit = test.SubmitAnswersButton = At(UI.RawImage("Submit", module, 200, 60), 0, -250);
            submit.raycastTarget = false;
            UI.RawImage("SubmitFrame", submit.transform, 200, 60).raycastTarget = false;
            submit.gameObject.AddComponent<Button>().onClick.AddPersistentListener(test, "SubmitButtonPressed");
            test.AnswerPanel = At(UI.Image("AnswerPanel", module, 600, 150), 500, -250).gameObject;
            test.textAnswer = UI.Text("Answer", test.AnswerPanel.transform, "", 600, 150);
            test.AnswerPanel.SetActive(false);
        }
    }
}
