// Game pages built in code with the fields the editor would set: NORBEDOR games, voice games, TTF
// games and small games, each group on one lesson page whose module holds the games side by side.
using System;
using System.Collections.Generic;
using System.Linq;
using Coffee.UIEffects;
using EngineHost;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Builds lesson pages in code and drives them by object name. RegisterPage registers a scene
    /// whose build callback makes the page frame, puts BlankLogic on its module, runs a
    /// caller-supplied builder such as Norbedor, Voice, Ttf or SmallGames, and then calls Spread to
    /// lay out the loose graphics. Each builder creates objects through the Obj, Btn, Filled, Game
    /// and Celebration helpers. It then writes each game's fields by name through S, which forwards
    /// to Scenes.Set, so every field-name string must match the manager's member exactly. StartOn
    /// loads a registered page through the GameMaster; Find, Text, Active, Press and Fx then reach
    /// the built objects by the names given here.
    /// </summary>
    public static class Games2
    {
        /// <summary>Registers a lesson page whose module (BlankLogic) holds what games builds; returns its build index.</summary>
        public static int RegisterPage(string name, Action<Transform> games) =>
            Host.RegisterScene(Scenes.LessonFolder + name + ".unity", () =>
            {
                // The builder and Spread both work on the returned module transform; the out value
                // is discarded.
                var module = Scenes.PageFrame(true, name, 1080, false, out _);
                // BlankLogic goes on before games(module) runs, so it is already on the module
                // while the builders add their children beneath it.
                module.gameObject.AddComponent<BlankLogic>();
                // The builder adds every game as a child of the module, so Spread in the next step
                // sees all of them.
                games(module);
                // Spread runs last so it sees every graphic the builder created; anything added to
                // the page afterwards keeps the position it was built with.
                Spread(module);
            });

        /// <summary>Lays the page out so that no control covers another, as on the editor's page: each graphic that is not
        /// inside another goes, in hierarchy order, to the next place of rows running from the top left of what the screen shows
        /// of the page, left of the settings button (big panels stay).</summary>
        static void Spread(Transform module)
        {
            // These are cursors in the module's local space: x is the left edge of the next place,
            // y is the top of the current row, and rowHeight is the tallest graphic placed in that
            // row so far. Rows run from -940 to 790, beginning at a top of 490. For example, three
            // 100x60 buttons get centres at x -890, -780 and -670, all at y 460.
            float x = -940, y = 490, rowHeight = 0;
            // Passing true includes inactive objects, so hidden buttons get a place as well. The
            // order is hierarchy order, which is the order the builders created the objects in.
            foreach (var g in module.GetComponentsInChildren<Graphic>(true))
            {
                var size = g.rectTransform.rect.size;
                // Graphics wider than 400 (full-page games, the celebration panel, large images)
                // are left where they are. So is any graphic that has a Graphic on its parent or
                // on a higher ancestor inside the module; it moves with that ancestor instead.
                // IsChildOf is also true for the module itself.
                if (size.x > 400 || g.transform.parent.GetComponentsInParent<Graphic>(true).Any(p => p.transform.IsChildOf(module))) continue;
                // When the graphic would end past 790, a new row starts back at -940, 10 below the
                // tallest item of the row just finished. For example, with x at 700 a 100-wide
                // button would end at 800, so it wraps. Since anything wider than 400 is skipped,
                // every graphic fits on an empty row.
                if (x + size.x > 790) (x, y, rowHeight) = (-940, y - rowHeight - 10, 0);
                // The slot's centre is half the size right of and below the cursor. TransformPoint
                // turns it into world space so the result holds whatever the canvas scale is. The
                // transform's pivot goes to that centre.
                g.transform.position = module.TransformPoint(new Vector3(x + size.x / 2, y - size.y / 2, 0));
                (x, rowHeight) = (x + size.x + 10, Mathf.Max(rowHeight, size.y));
            }
        }

        /// <summary>Starts the program and opens the page through the GameMaster.</summary>
        public static bool StartOn(int page)
        {
            // When the program does not start, the page is never requested and the result is
            // false.
            if (!Scenes.StartProgram()) return false;
            // The id is the build index that RegisterPage returned for the page.
            Scenes.UIObjects.gameMaster.LoadSceneById(page);
            // The result is whatever Host.RunUntil reports for SceneDetails.loadingPageComplete,
            // with 5f as its limit.
            return Host.RunUntil(() => SceneDetails.loadingPageComplete, 5f);
        }

        /// <summary>
        /// Searches every loaded Transform, including inactive ones. First throws
        /// InvalidOperationException when no object has the name. With FindObjectsSortMode.None, a
        /// name that is used twice gives no set choice between the matches.
        /// </summary>
        public static GameObject Find(string name) =>
            Object.FindObjectsByType<Transform>(FindObjectsInactive.Include, FindObjectsSortMode.None).First(t => t.name == name).gameObject;
        /// <summary>
        /// Goes through Find, so it throws the same way for an unknown name; the named object must
        /// carry a T for the result to be usable.
        /// </summary>
        public static T Find<T>(string name) where T : Component => Find(name).GetComponent<T>();
        /// <summary>
        /// Reads the label through Find&lt;T&gt;, so the named object must carry a TMP_Text.
        /// </summary>
        public static string Text(string name) => Find<TMP_Text>(name).text;
        /// <summary>
        /// activeInHierarchy is false when the object or any of its ancestors is inactive, and many
        /// objects here are built inactive on purpose.
        /// </summary>
        public static bool Active(string name) => Find(name).activeInHierarchy;
        /// <summary>
        /// Clicks the object found by name, so it throws for an unknown name just as Find does.
        /// </summary>
        public static void Press(string name) => Host.Click(Find(name));
        /// <summary>
        /// The null-conditional makes this null when fxSource has no clip assigned, rather than
        /// throwing.
        /// </summary>
        public static string Fx() => Scenes.UIObjects.fxSource.clip?.name;

        // ---------------- building blocks ----------------
        static void S(object component, string field, object value) => Scenes.Set(component, field, value);

        /// <summary>
        /// A plain rect with no Graphic, so Spread never moves it itself, although any graphic
        /// children without a graphic ancestor still get places. The active flag is applied after
        /// creation, so an inactive object still exists in the hierarchy and Find can reach it.
        /// </summary>
        static GameObject Obj(string name, Transform parent, bool active = true)
        {
            var go = UI.Rect(name, parent).gameObject;
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// The 100x60 Image is both the button's target graphic and what Spread sizes the slot by.
        /// The active flag is applied after the Button is added, so an inactive button already has
        /// all its parts.
        /// </summary>
        static Button Btn(string name, Transform parent, bool active = true)
        {
            var img = UI.Image(name, parent, 100, 60);
            var b = img.gameObject.AddComponent<Button>();
            b.targetGraphic = img;
            b.gameObject.SetActive(active);
            return b;
        }

        /// <summary>
        /// A Filled image at fillAmount 0 draws nothing until something raises the amount.
        /// </summary>
        static Image Filled(string name, Transform parent)
        {
            var img = UI.Image(name, parent);
            img.type = Image.Type.Filled;
            img.fillAmount = 0f;
            return img;
        }

        /// <summary>
        /// The root is page-sized (1920x1080). The AudioSource and SAMaster are added before T, so
        /// they already exist when T is added and its Awake runs on an active object.
        /// </summary>
        static T Game<T>(string name, Transform parent, bool withSAMaster = false) where T : Component
        {
            var go = UI.Rect(name, parent, 1920, 1080).gameObject;
            if (withSAMaster) { go.AddComponent<AudioSource>(); go.AddComponent<SAMaster>(); }
            return go.AddComponent<T>();
        }

        /// <summary>The end-of-game panel of a page (no character pictures).</summary>
        static CelebrationManager Celebration(Transform parent)
        {
            // The manager sits on its own node and the panel is a sibling of it rather than its
            // child. The panel is 800 wide, so Spread leaves it in place.
            var c = UI.Node("Celebration", parent).AddComponent<CelebrationManager>();
            var panel = UI.Image("CelebrationPanel", parent, 800, 600);
            S(c, "characterImage", UI.Image("CelebrationCharacter", panel.transform));
            S(c, "messageTMP", UI.Text("CelebrationMessage", panel.transform));
            S(c, "celebrationPanel", panel.gameObject);
            // The panel is hidden only after its children have been made and handed to the
            // manager, so the manager holds references to objects that are inactive until it shows
            // them.
            panel.gameObject.SetActive(false);
            return c;
        }

        // ---------------- J46 NORBEDOR games ----------------
        public static void Norbedor(Transform module)
        {
            // One celebration is built before the games and shared by the three games below that
            // take it.
            var celebration = Celebration(module);
            // The calls run in hierarchy order, which is also the order Spread places their loose
            // graphics in.
            SpotTheWords(module);
            SpotTheHobbies(module);
            GiveDirections(module);
            CreateYourOwnStory(module);
            FunAtTheFair(module);
            WhatDidSheBuy(module, celebration);
            WhosWho(module, celebration);
            WhatToWear(module, celebration);
        }

        static void SpotTheWords(Transform parent)
        {
            // No SAMaster here; only the games built with true get the AudioSource and SAMaster
            // pair.
            var m = Game<NORBEDORCanYouSpotTheWords_Manager>("SpotWords", parent);
            // The three word buttons live under this inactive container, so they stay hidden until
            // the container is shown.
            var hidden = Obj("SpotWordsHidden", m.transform, false);
            var words = new List<Button>();
            for (int i = 0; i < 3; i++)
            {
                var b = Btn("Word" + i, hidden.transform);
                // Each word button gets an empty filled child that starts at fillAmount 0.
                Filled("WordFill" + i, b.transform);
                words.Add(b);
            }
            var begin = Btn("SpotWordsBegin", m.transform);
            // The listener is persistent, so pressing SpotWordsBegin calls BeginGame on this
            // manager by name.
            begin.onClick.AddPersistentListener(m, "BeginGame");
            var remaining = Obj("SpotWordsRemaining", m.transform, false);
            S(m, "Hidden", hidden);
            S(m, "buttonBegin", begin.gameObject);
            S(m, "titleInformationGame", Obj("SpotWordsTitle", m.transform));
            S(m, "Remaining", remaining);
            S(m, "buttonsHidden", words);
            S(m, "remainingItemsText", UI.Text("SpotWordsText", remaining.transform));
        }

        /// <summary>Twelve hidden hobbies (the count the manager starts from), each with its scroll position for hints.</summary>
        public static NORBEDOR_CanYouSpotTheHobbies_Manager SpotTheHobbies(Transform parent)
        {
            // Returned so that Voice can build the same picture and reuse its container and
            // manager.
            var m = Game<NORBEDOR_CanYouSpotTheHobbies_Manager>("Hobbies", parent);
            var container = Obj("HobbiesContainer", m.transform, false);
            var buttons = new List<Button>();
            // The buttons are added to the container in order, so child i of HobbiesContainer is
            // Hobby i; Voice relies on this when it takes the first three children.
            for (int i = 0; i < 12; i++)
            {
                var b = Btn("Hobby" + i, container.transform);
                Filled("HobbyFill" + i, b.transform);
                // The shadow is added but switched off.
                b.gameObject.AddComponent<UIShadow>().enabled = false;
                buttons.Add(b);
            }
            var start = Btn("HobbiesStart", m.transform);
            S(m, "buttons", buttons);
            // One scroll value per hobby, i/12: Hobby0 gets 0, Hobby6 gets 0.5 and Hobby11 gets
            // about 0.917, so the list is as long as buttons.
            S(m, "targetValues", Enumerable.Range(0, 12).Select(i => i / 12f).ToList());
            S(m, "scrollbar", UI.Add<Scrollbar>("HobbiesScrollbar", m.transform));
            S(m, "textRemainingHobbyItems", UI.Text("HobbiesText", m.transform));
            S(m, "hintButton", Btn("HobbiesHint", m.transform));
            S(m, "startGame", start);
            S(m, "suspects_container_Hidden_Hobbies", container);
            S(m, "remainingHoppiItems", Obj("HobbiesRemaining", m.transform, false));
            S(m, "hintInFormation", Obj("HobbiesHintInfo", m.transform, false));
            S(m, "titleInfo", Obj("HobbiesTitle", m.transform));
            return m;
        }

        static void GiveDirections(Transform parent)
        {
            // the step manager: a walker goes through two pivots, turning before the second
            var m = Game<NORBEDOR_CanYouGiveDirectionsManager>("Directions", parent);
            var walker = UI.Image("Walker", m.transform, 40, 40);
            var p1 = UI.Rect("Pivot1", m.transform, 10, 10);
            // Pivot positions are local to the game root: first (200, 0), then (200, 300), which
            // is 300 straight up from the first.
            p1.localPosition = new Vector3(200, 0, 0);
            var p2 = UI.Rect("Pivot2", m.transform, 10, 10);
            p2.localPosition = new Vector3(200, 300, 0);
            var go = Btn("GoStraightOn", m.transform);
            // TurnLeft starts inactive, and with raycastTarget off it receives no presses even
            // once it is shown.
            var next = Btn("TurnLeft", m.transform, false);
            next.image.raycastTarget = false;
            S(m, "steps", new[]
            {
                new Step
                {
                    // rotationIndices and targetRotations are parallel arrays: index 1 pairs with
                    // a 90-degree turn about z.
                    animatedObject = walker.gameObject, pivotPoints = new[] { p1, p2 }, moveButton = go,
                    buttonsObjects = new List<GameObject> { next.gameObject }, disablebuttonsObjects = new List<GameObject> { go.gameObject },
                    rotationIndices = new[] { 1 }, targetRotations = new[] { new Vector3(0, 0, 90) }
                }
            });
            // TaxiButton is a separate button from the step's moveButton.
            S(m, "yourButton", Btn("TaxiButton", m.transform));

            // the route manager: the taxi follows route A's Bezier curve and the scrollbar follows it
            var taxi = UI.Image("Taxi", m.transform, 60, 30).gameObject.AddComponent<NORBEDOR_CanYouGiveDirectionsManagers>();
            // Route A is built from three control points: (0, 0), (300, 300) and (600, 0), local
            // to the game root.
            var points = new List<Transform>();
            foreach (var (x, y) in new[] { (0f, 0f), (300f, 300f), (600f, 0f) })
            {
                // The name takes points.Count before the Add, so the points are RoutePoint0,
                // RoutePoint1 and RoutePoint2.
                var p = UI.Rect("RoutePoint" + points.Count, m.transform, 10, 10);
                p.localPosition = new Vector3(x, y, 0);
                points.Add(p);
            }
            var nextStop = Btn("NextStop", m.transform);
            // Like TurnLeft, NextStop ignores presses; it is the one button listed in
            // enableRayCastNextButtons below.
            nextStop.image.raycastTarget = false;
            S(taxi, "controlPointsA", points);
            // duration and speedScrollBar both get 15f.
            S(taxi, "duration", 15f);
            S(taxi, "speedScrollBar", 15f);
            S(taxi, "startButton", Btn("RouteA", m.transform));
            S(taxi, "scrollbar", UI.Add<Scrollbar>("RouteScrollbar", m.transform));
            // Route A's scrollbar values run from 1 to 0.4.
            S(taxi, "startValueA", 1f);
            S(taxi, "endValueA", 0.4f);
            S(taxi, "errorPath", Obj("ErrorPath", m.transform, false));
            // A single inactive ArrowPoints object is the whole list.
            S(taxi, "ShowArrowPointsButton", new List<GameObject> { Obj("ArrowPoints", m.transform, false) });
            S(taxi, "enableRayCastNextButtons", new List<Button> { nextStop });
            S(taxi, "enableArrow", true);
            // route B, the wrong way: it shows the error path and puts the taxi back
            var pointsB = new List<Transform>();
            // Route B has two control points, from the origin up and to the left at (-300, 300).
            foreach (var (x, y) in new[] { (0f, 0f), (-300f, 300f) })
            {
                // These are named RouteBPoint0 and RouteBPoint1, apart from route A's points.
                var p = UI.Rect("RouteBPoint" + pointsB.Count, m.transform, 10, 10);
                p.localPosition = new Vector3(x, y, 0);
                pointsB.Add(p);
            }
            S(taxi, "controlPointsB", pointsB);
            S(taxi, "startButtonB", Btn("RouteB", m.transform));
            S(taxi, "startValueB", 1f);
            // Route B's values run from 1 to 0.8.
            S(taxi, "endValueB", 0.8f);
            // The footprint list is given but left empty.
            S(taxi, "activateObjectsFootPrint", new List<ActivateObjectsFootPrint>());
        }

        static void CreateYourOwnStory(Transform parent)
        {
            // No SAMaster is added here.
            var m = Game<NORBEDOR_CreateYourOwnStoryManager>("Story", parent);
            // A card gets one button per target card, but at least one. A card with no targets is
            // an ending: its single button is flagged true in isEndingButton. A card with targets
            // gets an empty flag list. For example, card 1 with targets 2 and 3 gets Card1Button0
            // and Card1Button1.
            NORBEDOR_CreateYourOwnStoryManager.StepCards Card(int id, string info, string story, params int[] targets)
            {
                var card = Obj("Card" + id, m.transform);
                // Math.Max keeps ending cards, which have no targets, at one button.
                int n = Math.Max(1, targets.Length);
                return new NORBEDOR_CreateYourOwnStoryManager.StepCards
                {
                    ids_cards = id, informationCard = info, story = story, cardContainer = card,
                    buttonCard = Enumerable.Range(0, n).Select(i => Btn("Card" + id + "Button" + i, card.transform)).ToList(),
                    targetCardIds = targets.ToList(), isEndingButton = targets.Length == 0 ? new List<bool> { true } : new List<bool>()
                };
            }
            // Card 1 branches to card 2 or card 3, and each of those is an ending whose story text
            // is filled in. Card 1's story is empty.
            S(m, "stepCards", new[]
            {
                Card(1, "Ben wakes up late.", "", 2, 3),
                Card(2, "He runs to the bus.", "He gets to school on time."),
                Card(3, "He walks to school.", "He is late for his test.")
            });
            // The Ending object is active, while its EndingText label is switched off under
            // EndingPage.
            var ending = Obj("Ending", m.transform);
            // The label is the first-level child of EndingPage, not of Ending itself.
            UI.Text("EndingText", Obj("EndingPage", ending.transform).transform).gameObject.SetActive(false);
            S(m, "endingText", ending);
            S(m, "informationPanel", Obj("StoryInformation", m.transform));
            S(m, "startGame", Obj("StoryStart", m.transform));
            S(m, "theFisrtcard", Obj("StoryFirstCard", m.transform));
        }

        static void FunAtTheFair(Transform parent)
        {
            // true gives the fair its AudioSource and SAMaster before the manager is added.
            var m = Game<NORBEDOR_FunAtTheFair_Manager>("Fair", parent, true);
            // Each market gets one buy button and one return button per cost, all inactive inside
            // an inactive market object. For example, Rides with costs 20, 10 and 5 gets RidesBuy0
            // to RidesBuy2 and RidesReturn0 to RidesReturn2.
            NORBEDOR_FunAtTheFair_Manager.ButtonData Market(string name, float minutes, params float[] costs)
            {
                var market = Obj(name, m.transform, false);
                return new NORBEDOR_FunAtTheFair_Manager.ButtonData
                {
                    Market = market, time = minutes, costs = costs.ToList(),
                    buttons = costs.Select((c, i) => Btn(name + "Buy" + i, market.transform, false)).ToList(),
                    closeButtons = costs.Select((c, i) => Btn(name + "Return" + i, market.transform, false)).ToList()
                };
            }
            // Rides takes 60 with three costs and Food takes 90 with one cost of 25.
            S(m, "activatedButtonsSpots", new List<NORBEDOR_FunAtTheFair_Manager.ButtonData> { Market("Rides", 60, 20, 10, 5), Market("Food", 90, 25) });
            S(m, "ButtonbtnAtTheFairStarGame", Btn("FairStart", m.transform));
            S(m, "IntroGame", Obj("FairIntro", m.transform));
            S(m, "costText", UI.Text("FairPounds", m.transform));
            S(m, "timeText", UI.Text("FairHours", m.transform));
            S(m, "purchaseText", Obj("FairPurchase", m.transform, false));
        }

        static void WhatDidSheBuy(Transform parent, CelebrationManager celebration)
        {
            // Public fields below are set directly, and the others by name through S.
            var m = Game<NORBEDOR_WhatDidSheBuy_Manager>("Shopping", parent, true);
            var items = Obj("ShoppingItems", m.transform, false);
            m.itemButtons = new List<Button>();
            for (int i = 0; i < 3; i++)
            {
                var b = Btn("ShopItem" + i, items.transform);
                // Each item sprite is 130x65, but the button image stays 100x60 as Btn made it,
                // and that is the size Spread uses.
                b.image.sprite = UI.Sprite("Groceries" + i, 130, 65);
                // The item starts as an empty fill, so nothing of the picture shows until its
                // fillAmount is raised.
                b.image.type = Image.Type.Filled;
                b.image.fillAmount = 0f;
                m.itemButtons.Add(b);
            }
            var wrong = Btn("WrongItem", items.transform);
            // Unlike the hobbies, the wrong item's shadow is left enabled.
            wrong.gameObject.AddComponent<UIShadow>();
            m.wrongItemButtons = new List<Button> { wrong };
            m.Images = new List<Image> { UI.Image("Bought0", m.transform), UI.Image("Bought1", m.transform) };
            m.messageText = UI.Text("ShoppingMessage", m.transform);
            m.itemCountText = UI.Text("ShoppingCount", m.transform);
            var timerGo = Obj("ShoppingTimer", m.transform, false);
            // The timer lives on an inactive object, so its Awake and Start wait until the object
            // is shown. The object is also handed over as _CountdownTimer.
            m.TTF_countdownTimer = timerGo.AddComponent<TTF_CountdownTimer>();
            S(m.TTF_countdownTimer, "timerText", UI.Text("ShoppingTime", timerGo.transform));
            // The shopping countdown starts from 5f.
            S(m.TTF_countdownTimer, "timeRemaining", 5f);
            S(m, "_strat", Btn("ShoppingStart", m.transform));
            S(m, "_title", Obj("ShoppingTitle", m.transform));
            S(m, "_titlemask", Obj("ShoppingTitleMask", m.transform));
            S(m, "_CountdownTimer", timerGo);
            S(m, "setUpImageItems", items);
            S(m, "celebrationManager", celebration);
        }

        static void WhosWho(Transform parent, CelebrationManager celebration)
        {
            // true gives the game its AudioSource and SAMaster before the manager.
            var m = Game<NORBEDOR_WhosWho_Manager>("WhosWho", parent, true);
            S(m, "celebrationManager", celebration);
            // the seats (slots 0-2, whose right names are Anna, Tom, Kate): a drag and drop of the names (tap a name, then its
            // seat, or drag it there), its logic on the page's module, which the GameMaster hands itself and the tap-tap setting
            var seats = Exercises1.DragAndDrop(parent, parent.parent, new[] { "Anna", "Tom", "Kate" }, new[] { new[] { 0, 1, 2 } }, true, false).dragAndDropComponents[0].slots;
            // Renamed so Find can reach each seat as WhoSlot0, WhoSlot1 and WhoSlot2.
            for (int i = 0; i < seats.Length; i++) seats[i].name = "WhoSlot" + i;
            // GetComponent is used on each seat, so each slot object must carry a DragAndDropSlot;
            // one without it adds null to the list.
            S(m, "dragAndDropSlots", seats.Select(s => s.GetComponent<DragAndDropSlot>()).ToList());
            // Round 0 uses seat 0 and round 1 uses seats 1 and 2. The Slot = { ... } form adds to
            // the list the object already holds rather than making one, so ActiveSlotThisRound
            // must create that list itself.
            S(m, "ActiveSlots", new List<ActiveSlotThisRound> { new ActiveSlotThisRound { Slot = { 0 } }, new ActiveSlotThisRound { Slot = { 1, 2 } } });
            // All three seats are listed here.
            S(m, "mustBeEmptySlot", new List<int> { 0, 1, 2 });
            S(m, "clues", new List<string> { "Anna wears glasses.", "Tom and Kate sit next to Anna." });
            S(m, "clueTMP", UI.Text("WhoClue", m.transform));
            var start = Btn("WhoStart", m.transform);
            // The listener is persistent, so pressing WhoStart calls StartGame on this manager by
            // name.
            start.onClick.AddPersistentListener(m, "StartGame");
            S(m, "startGame", start.gameObject);
            S(m, "whitePanel", Obj("WhoWhitePanel", m.transform));
            S(m, "buttonNext", Obj("WhoNext", m.transform));
            S(m, "FloatingPanel", Obj("WhoFloating", m.transform, false));
            S(m, "iconTitle", Obj("WhoTitle", m.transform));
            // SAButton goes on the sample-answer button's own object.
            m.mySAButton = Btn("WhoSampleAnswer", m.transform).gameObject.AddComponent<SAButton>();
            m.VerticalScrollBar1 = UI.Add<Scrollbar>("WhoScrollbar", m.transform);
            m.ColoringFrame = UI.Image("WhoFrame", m.transform);
            m.TMPClueNumber = UI.Text("WhoClueNumber", m.transform);
        }

        static void WhatToWear(Transform parent, CelebrationManager celebration)
        {
            var m = Game<NORBEDOR_WhatToWear_Manager>("Wardrobe", parent);
            // Each outfit slot is an icon that starts disabled, kept with its category name.
            NORBEDOR_WhatToWear_Manager.OutfitSlot Slot(string category)
            {
                var icon = UI.Image(category + "Slot", m.transform);
                icon.enabled = false;
                return new NORBEDOR_WhatToWear_Manager.OutfitSlot { category = category, icon = icon };
            }
            m.outfitSlots = new List<NORBEDOR_WhatToWear_Manager.OutfitSlot> { Slot("Top"), Slot("Bottom") };
            // The likes are striped shirts and denim, and the one dislike is ties; each like has
            // its own label below, and so does the dislike.
            m.likes = new List<Tag> { Tag.striped_shirts, Tag.denim };
            m.dislikes = new List<Tag> { Tag.ties };
            m.myTexts = new List<TMP_Text> { UI.Text("Like0", m.transform), UI.Text("Like1", m.transform) };
            m.dislikeTexts = new List<TMP_Text> { UI.Text("Dislike0", m.transform) };
            S(m, "celebrationManager", celebration);
            // ShirtAndTie is a Top that carries both a liked tag and the disliked ties tag. Jeans
            // carries denim and blue. None of these items is put into a manager field here.
            foreach (var (name, category, tags) in new[] { ("StripedShirt", "Top", new[] { Tag.striped_shirts }), ("ShirtAndTie", "Top", new[] { Tag.striped_shirts, Tag.ties }), ("Jeans", "Bottom", new[] { Tag.denim, Tag.blue }) })
            {
                // Each clothing image's sprite is named after the item.
                var img = UI.Image(name, m.transform);
                img.sprite = UI.Sprite(name);
                var item = img.gameObject.AddComponent<TTF_ClothingItem>();
                // category matches one of the slot categories, Top or Bottom.
                item.category = category;
                item.itemTag = tags.ToList();
            }
        }

        // ---------------- J47 voice games ----------------

        /// <summary>Name it: the hobbies picture, whose first three hobbies are named aloud, with the microphone panel.</summary>
        public static void Voice(Transform module)
        {
            // SpotTheHobbies builds a full hobbies game here too, with all twelve buttons.
            var hobbies = SpotTheHobbies(module);
            // Transform.Find searches only direct children, and HobbiesContainer is one, because
            // SpotTheHobbies made it under the game root.
            var container = hobbies.transform.Find("HobbiesContainer");
            // The container was built inactive; it is shown here so the hobbies picture is visible
            // for naming.
            container.gameObject.SetActive(true);

            var m = Game<NameItManager>("NameIt", module);
            m.OSVersionText = UI.Text("OSVersion", m.transform);
            m.descriptionText = UI.Text("NameItDescription", m.transform);
            m.MicrophoneConnected = UI.Text("MicrophoneConnected", m.transform);
            m.ObjectTextLabel = UI.Text("ObjectName", m.transform);
            m.ObjectsLeftText = UI.Text("ObjectsLeft", m.transform);
            // Three objects, matching the three VoiceWords and the three targets below.
            m.NumberOfObjects = 3;
            m.NoMicInGameMsg = Obj("NoMicInGame", m.transform, false);
            m.CelebrationCanvas = Obj("NameItCelebration", m.transform, false);
            m.micInfo = Obj("MicInfo", m.transform, false);
            m.objectsContainer = container;

            // the recogniser: every IVoiceActions beside it gives its words
            var voice = UI.Node("VoiceRecognition", m.transform);
            // Assigning a tag throws in Unity when the project does not define it, so the page
            // build depends on the VoiceRecognition tag existing.
            voice.tag = "VoiceRecognition";
            // The AudioSource is given a 0.5f Pop clip.
            voice.AddComponent<AudioSource>().clip = UI.Clip("Pop", 0.5f);
            var actions = voice.AddComponent<NameAndDissapearVoiceActions>();
            actions.VoiceWords = new[] { "guitar", "chess", "piano" };
            // Word i pairs with child i of the container: "guitar" goes with Hobby0, "chess" with
            // Hobby1 and "piano" with Hobby2.
            actions.targets = Enumerable.Range(0, 3).Select(i => container.GetChild(i).gameObject).ToList();
            actions.hobbiesManager = hobbies;
            actions.nameItManager = m;
            // VoiceRecognition is added after the actions component, so the actions already sit
            // beside it when its Awake runs.
            voice.AddComponent<VoiceRecognition>();

            // the microphone buttons: 0 the mic, 1 the panel whose first image is the single-use button
            var mic = Obj("MicButtons", m.transform, false).AddComponent<MicButtonController>();
            // Created first, so the Mic image is child 0 of the controller and MicPanel is child
            // 1.
            UI.Image("Mic", mic.transform);
            var panel = UI.Rect("MicPanel", mic.transform);
            // SingleUse is made before AlwaysOn, so it is the panel's first image.
            UI.Image("SingleUse", panel).gameObject.AddComponent<Button>().onClick.AddPersistentListener(mic, "SingleUseMicButtonPressed");
            mic.AlwaysOnImage = UI.Image("AlwaysOn", panel);
            mic.AlwaysOnImage.gameObject.AddComponent<Button>().onClick.AddPersistentListener(mic, "AlwayOnButtonPressed");
            mic.AlwaysOnGreen = UI.Sprite("AlwaysOnGreen");
            // The chained assignment stores the blue sprite and also shows it on the button, so
            // always-on starts blue.
            mic.AlwaysOnBlue = mic.AlwaysOnImage.sprite = UI.Sprite("AlwaysOnBlue");
            // GreenLoad is an empty fill, drawn only as its amount rises.
            mic.GreenLoad = Filled("GreenLoad", panel);
            mic.starRotator = UI.Rect("StarRotator", panel);
            UI.Rect("Star", mic.starRotator);
            // The rotator and its Star child start hidden.
            mic.starRotator.gameObject.SetActive(false);
            // The manager receives the controller's GameObject, which is itself inactive at this
            // point.
            S(m, "micButtonController", mic.gameObject);

            var start = Btn("NameItStart", m.transform, false);
            start.onClick.AddPersistentListener(m, "GameStarted");
            // Persistent listeners run in the order they were added, so GameStarted runs before
            // EnableActivateMicButtonController.
            start.onClick.AddPersistentListener(m, "EnableActivateMicButtonController");
            // The start button is inactive, so it cannot be pressed until something shows it.
            m.submitButton = start.gameObject;
        }

        // ---------------- J48 TTF games ----------------
        public static void Ttf(Transform module)
        {
            // One celebration is shared by AirportMaze and SafetyFirst.
            var celebration = Celebration(module);
            AirportMaze(module, celebration);
            DecodeTheMess(module);
            RescueZoe(module);
            var spot = Game<TTF_CanYouSpotTheHiddenItems>("HiddenItems", module);
            var hidden = new List<Button>();
            var icons = new List<GameObject>();
            for (int i = 0; i < 2; i++)
            {
                var b = Btn("HiddenItem" + i, spot.transform);
                // Each hidden item has an empty fill child, and each has an icon with an inactive
                // tick, pairing by index.
                Filled("HiddenFill" + i, b.transform);
                hidden.Add(b);
                icons.Add(Obj("ItemIcon" + i, spot.transform));
                Obj("ItemIconTick" + i, icons[i].transform, false);
            }
            S(spot, "buttonsHidden", hidden);
            S(spot, "itemIcons", icons);
            // true gives the close-clues game its AudioSource and SAMaster.
            var clues = Game<TTF_CloseCluse>("CloseClues", module, true);
            // Both suspects start hidden; openButton and the clues panel are what the game gets to
            // show them.
            S(clues, "suspects", new[] { Obj("CloseSuspect0", clues.transform, false), Obj("CloseSuspect1", clues.transform, false) });
            S(clues, "openButton", Btn("OpenSuspects", clues.transform));
            S(clues, "clues", Obj("CloseCluesPanel", clues.transform));
            SafetyFirst(module, celebration);
            Whodunnit(module);
            MrsMagpie(module);
            LetsPlay(module);
            KookyCornerRaces(module);
            FightTheVillain(module);
            var timer = Obj("Countdown", module, false);
            // The timer component goes on an inactive object, so its Awake and Start wait until
            // the object is shown.
            S(timer.AddComponent<TTF_CountdownTimer>(), "timerText", UI.Text("CountdownText", timer.transform));
            // GetComponent here finds the timer just added on the line above.
            S(timer.GetComponent<TTF_CountdownTimer>(), "timeRemaining", 3f);
            // The persistent listener calls SetActive(true) on the timer object, so pressing
            // CountdownStart is what starts the timer's lifecycle.
            Btn("CountdownStart", module).onClick.AddPersistentListener(timer, "SetActive", true);
        }

        /// <summary>Five checkpoints (the manager's answers 3, 4, 0, 2, 1), each with three direction arrows and a footstep trail.</summary>
        static void AirportMaze(Transform parent, CelebrationManager celebration)
        {
            // true gives the game its AudioSource and SAMaster.
            var m = Game<TTF_AirportMazeManager>("Airport", parent, true);
            var card = Obj("AirportCard", m.transform, false);
            var highlights = new List<GameObject>();
            var arrows = new List<GameObject>();
            var steps = new List<GameObject>();
            // Every checkpoint i gets a highlight with an inactive tick, an inactive group of
            // three arrow buttons, and a footstep parent holding two raw images. The three lists
            // therefore line up by index.
            for (int i = 0; i < 5; i++)
            {
                highlights.Add(Obj("Checkpoint" + i, m.transform));
                Obj("CheckpointTick" + i, highlights[i].transform, false);
                arrows.Add(Obj("Arrows" + i, m.transform, false));
                for (int j = 0; j < 3; j++) Btn("Arrow" + i + "_" + j, arrows[i].transform);
                steps.Add(Obj("Steps" + i, m.transform));
                for (int j = 0; j < 2; j++) UI.RawImage("Step" + i + "_" + j, steps[i].transform);
            }
            // The five answer buttons sit on the hidden card panel, not beside the arrows.
            S(m, "buttons", Enumerable.Range(0, 5).Select(i => Btn("Answer" + i, card.transform)).ToArray());
            S(m, "buttonHighlights", highlights.ToArray());
            S(m, "arrowGroups", arrows.ToArray());
            // One index per arrow group, each within 0 to 2 of that group's three arrows. For
            // example, group 0's is Arrow0_1.
            S(m, "correctGroupButtonIndexes", new[] { 1, 2, 0, 1, 2 });
            S(m, "footstepsParents", steps.ToArray());
            // The footstep sound is a 1f clip on its own AudioSource, apart from the SAMaster's.
            S(m, "footstepsClip", UI.Clip("Footsteps", 1f));
            S(m, "audioSource", UI.Node("AirportSteps", m.transform).AddComponent<AudioSource>());
            S(m, "airplaneImage", UI.RawImage("Airplane", m.transform));
            S(m, "questionText", UI.Text("AirportQuestion", m.transform));
            S(m, "timerText", UI.Text("AirportTime", m.transform));
            S(m, "startGameButton", Btn("AirportStart", m.transform));
            S(m, "panelInformation", Obj("AirportInformation", m.transform));
            S(m, "cardPanel", card);
            S(m, "timePanel", Obj("AirportTimePanel", m.transform, false));
            m.celebrationManager = celebration;
            m.myScrollbar = UI.Add<Scrollbar>("AirportScrollbar", m.transform);
        }

        /// <summary>
        /// No SAMaster is added here.
        /// </summary>
        static void DecodeTheMess(Transform parent)
        {
            var m = Game<TTF_CanYouDecoDeTheMess>("Decode", parent);
            var pairs = new List<TTF_ButtonObjectPair>();
            for (int i = 0; i < 3; i++)
            {
                // Each pair sits on its own node, tying ClueButton i to the hidden Clue i.
                var pair = UI.Node("CluePair" + i, m.transform).AddComponent<TTF_ButtonObjectPair>();
                pair.button = Btn("ClueButton" + i, m.transform);
                pair.targetObject = Obj("Clue" + i, m.transform, false);
                pairs.Add(pair);
            }
            var timer = UI.Node("DecodeTimer", m.transform).AddComponent<CountdownTimer>();
            S(timer, "timerText", UI.Text("DecodeTime", m.transform));
            // The timer starts from 60f and has its own label.
            S(timer, "startTime", 60f);
            var start = Btn("DecodeStart", m.transform);
            // The timer is started by a persistent listener on DecodeStart, and the same button is
            // handed to the manager as startGameButton.
            start.onClick.AddPersistentListener(timer, "StartTimer");
            S(m, "buttonObjectPairs", pairs);
            S(m, "secondPart", Obj("SecondPart", m.transform, false));
            // The content rect is page-sized.
            S(m, "contentContainer", UI.Rect("DecodeContent", m.transform, 1920, 1080));
            S(m, "scrollbar", UI.Add<Scrollbar>("DecodeScrollbar", m.transform));
            S(m, "introPanel", Obj("DecodeIntro", m.transform));
            S(m, "cluesPanel", Obj("DecodeClues", m.transform, false));
            S(m, "startGameButton", start);
            m.ThievesCaughtPanel = Obj("ThievesCaught", m.transform, false);
            m.ThievesEscapedPanel = Obj("ThievesEscaped", m.transform, false);
            m.timerScript = timer;

            // the suspects' picture: picking a suspect shows their photo in it
            var picture = UI.RawImage("SuspectPicture", m.transform);
            // The watcher looks at the suspects' picture and holds both the target texture and the
            // manager.
            var watcher = picture.gameObject.AddComponent<TextureWatcher>();
            watcher.image = picture;
            watcher.myTargetTexture = UI.Texture("Thieves");
            watcher.manager = m;
            // SuspectWrong sets a different texture object.
            Btn("SuspectWrong", m.transform).onClick.AddPersistentListener(picture, "texture", UI.Texture("Neighbours"));
            // SuspectRight sets the very Texture object held in myTargetTexture, so a reference
            // comparison against it matches.
            Btn("SuspectRight", m.transform).onClick.AddPersistentListener(picture, "texture", watcher.myTargetTexture);
        }

        /// <summary>Two map stages, each with a wrong (first) and a right choice.</summary>
        static void RescueZoe(Transform parent)
        {
            // No SAMaster is added here.
            var m = Game<TTF_CanYouRescueZoeManager>("Zoe", parent);
            var info = Obj("ZoeInformation", m.transform, false);
            // The feedback and info labels sit under the hidden information panel.
            UI.Text("ZoeFeedback", info.transform);
            UI.Text("ZoeInfoText", info.transform);
            var hintsPanel = Obj("ZoeHintsPanel", m.transform, false);
            UI.Text("ZoeHint", hintsPanel.transform);
            var mobiles = Obj("ZoeMobiles", m.transform, false);
            // Each stage has choice 0, which is wrong and leads to -1, and choice 1, which is
            // right and leads to n + 1. Each choice has a place at (100n + 40i, 50): stage 1 puts
            // its places at (100, 50) and (140, 50).
            TTF_CanYouRescueZoeManager.StagesOfTheMapElements Stage(int n, string hint) => new TTF_CanYouRescueZoeManager.StagesOfTheMapElements
            {
                Hint = hint, AnswerWrong = "That is the wrong way.", AnswerCorrect = "Well done, that is the way!",
                SelectionAndLocationPerson = Enumerable.Range(0, 2).Select(i => Btn("Stage" + n + "Choice" + i, m.transform)).ToList(),
                LocationPerson = Enumerable.Range(0, 2).Select(i => { var r = UI.Rect("Stage" + n + "Place" + i, m.transform, 10, 10); r.localPosition = new Vector3(100 * n + 40 * i, 50, 0); return r; }).ToList(),
                panelInformationPosition = new List<Vector3> { Vector3.zero, new Vector3(0, 100, 0) },
                NextStages = new List<int> { -1, n + 1 }
            };
            // Stage 0's right choice points to stage 1. Stage 1's right choice points to 2, one
            // past the last stage in the list.
            S(m, "stagesOfTheMapElements", new List<TTF_CanYouRescueZoeManager.StagesOfTheMapElements> { Stage(0, "Go past the bank."), Stage(1, "Cross the bridge.") });
            S(m, "panelInformation", info);
            S(m, "person", UI.Image("ZoePerson", m.transform, 30, 30).transform);
            S(m, "NextStepButtons", Btn("ZoeNext", m.transform, false));
            S(m, "mobilesImages", new List<GameObject> { Obj("ZoePhone0", mobiles.transform), Obj("ZoePhone1", mobiles.transform) });
            S(m, "panelHintsButton", hintsPanel);
            S(m, "panels", UI.Rect("ZoeHintsFrame", m.transform, 100, 60).gameObject);
            // The glund field gets an inactive ZoeGlund object.
            S(m, "glund", Obj("ZoeGlund", m.transform, false));
            S(m, "hints", Btn("ZoeHints", m.transform));
            S(m, "startHere", Btn("ZoeStartHere", m.transform, false));
            S(m, "tMP_TextHints", UI.Text("ZoeHintsText", m.transform));
            S(m, "mobiles", mobiles);
            S(m, "button_Begin", Btn("ZoeBegin", m.transform));
            S(m, "titleGame", Obj("ZoeTitle", m.transform));
            S(m, "titleEndGame", Obj("ZoeEnd", m.transform, false));
        }

        static void SafetyFirst(Transform parent, CelebrationManager celebration)
        {
            // true gives the game its AudioSource and SAMaster.
            var m = Game<TTF_SafetyFirst>("Safety", parent, true);
            var kit = UI.Rect("KitItems", m.transform);
            var dangers = UI.Rect("DangerSpots", m.transform);
            for (int i = 0; i < 2; i++)
            {
                // Each kit item has an empty filled child and points back to the manager.
                var item = UI.Image("Kit" + i, kit).gameObject.AddComponent<TTF_KitItem>();
                S(item, "fillImage", Filled("KitFill" + i, item.transform));
                S(item, "manager", m);
                var spot = UI.Image("Danger" + i, dangers).gameObject.AddComponent<TTF_DangerSpot>();
                // A danger spot's mark is a plain image, not a fill.
                S(spot, "fillImage", UI.Image("DangerMark" + i, spot.transform));
                S(spot, "manager", m);
            }
            var start = Btn("SafetyStart", m.transform);
            // The listener is persistent, so pressing SafetyStart calls StartGameButtonPressed;
            // the same button is also given as startGame.
            start.onClick.AddPersistentListener(m, "StartGameButtonPressed");
            S(m, "kitItemsParent", kit);
            S(m, "kitCountText", UI.Text("KitCount", m.transform));
            S(m, "dangerSpotsParent", dangers);
            S(m, "dangerCountText", UI.Text("DangerCount", m.transform));
            S(m, "panelGame", Obj("SafetyPanel", m.transform, false));
            S(m, "intropanel", Obj("SafetyIntro", m.transform));
            S(m, "startGame", start);
            // The counter objects come in the order danger, then kit.
            S(m, "CountTexts", new[] { Obj("DangerCounter", m.transform, false), Obj("KitCounter", m.transform, false) });
            S(m, "findTheDangers", Obj("FindTheDangers", m.transform, false));
            S(m, "nowFindAllTheItems", Obj("NowFindTheItems", m.transform, false));
            S(m, "okFind", Btn("OkFind", m.transform));
            S(m, "oknowFindAllTheItems", Btn("OkNowFind", m.transform));
            S(m, "progressScrollbar", UI.Add<Scrollbar>("SafetyProgress", m.transform));
            // Both clips are 0.3f long and set directly on public fields.
            m.fingerSnap = UI.Clip("FingerSnap", 0.3f);
            m.snatch = UI.Clip("Snatch", 0.3f);
            m.celebrationManager = celebration;
        }

        static void Whodunnit(Transform parent)
        {
            // true gives the game its AudioSource and SAMaster.
            var m = Game<TTF_HhodunnitManageer>("Whodunnit", parent, true);
            // CameraLogButton i pairs by index with CameraLog i.
            S(m, "buttonsPages", Enumerable.Range(0, 3).Select(i => Btn("CameraLogButton" + i, m.transform)).ToArray());
            S(m, "information", Enumerable.Range(0, 3).Select(i => Obj("CameraLog" + i, m.transform, false)).ToArray());
            S(m, "suspectButtons", Enumerable.Range(0, 3).Select(i => Btn("Suspect" + i, m.transform)).ToArray());
            // Index 1 picks Suspect1 of the three suspect buttons.
            S(m, "correctSuspectIndex", 1);
            S(m, "cluePanel", Obj("WhodunnitClues", m.transform, false));
            S(m, "titlePanel", Obj("WhodunnitTitle", m.transform));
            S(m, "startGame", Btn("WhodunnitStart", m.transform));
            m.GameGuideTMP = UI.Text("WhodunnitGuide", m.transform);
        }

        static void MrsMagpie(Transform parent)
        {
            // true gives the game its AudioSource and SAMaster.
            var m = Game<TTF_ManagerWhoKidnappedMrsMagpie>("Magpie", parent, true);
            m.buttonGroup1 = UI.Rect("PinsBlue", m.transform);
            m.buttonGroup2 = UI.Rect("PinsRed", m.transform);
            // The two blue pins sit under PinsBlue and pair with the two BlueClue objects; the one
            // red pin pairs with RedClue0.
            S(m, "pinBlue", Enumerable.Range(0, 2).Select(i => Btn("PinBlue" + i, m.buttonGroup1)).ToArray());
            S(m, "pinRed", new[] { Btn("PinRed0", m.buttonGroup2) });
            // Three close buttons, one for each of the three pins.
            S(m, "CloseButtons", Enumerable.Range(0, 3).Select(i => Btn("CloseClue" + i, m.transform)).ToArray());
            S(m, "blueObjects", Enumerable.Range(0, 2).Select(i => Obj("BlueClue" + i, m.transform, false)).ToArray());
            S(m, "redObjects", new[] { Obj("RedClue0", m.transform, false) });
            m.suspectsContainer = Obj("MagpieSuspects", m.transform, false);
            S(m, "Panel_ParticleSystem", Obj("MagpieParticles", m.transform, false));
            // The guilty buttons sit inside the inactive suspects container, which must be
            // assigned before this line uses its transform.
            S(m, "guilty", Enumerable.Range(0, 3).Select(i => Btn("Guilty" + i, m.suspectsContainer.transform, false)).ToArray());
            S(m, "myScrollbar", UI.Add<Scrollbar>("MagpieScrollbar", m.transform));
            S(m, "intropanel", Obj("MagpieIntro", m.transform));
            S(m, "cartPanel", Obj("MagpieCart", m.transform, false));
            S(m, "startGameButton", Btn("MagpieStart", m.transform));
            m.MapImage = UI.RawImage("MagpieMap", m.transform);
            m.ClueTextTMP = UI.Text("MagpieClueText", m.transform);
            m.WhoDidItText = Obj("WhoDidIt", m.transform, false);
        }

        /// <summary>One map point to reach; Dr Frost (question 2 is on the map) and Mr Mud (no question) to browse.</summary>
        static void FightTheVillain(Transform parent)
        {
            // true gives the game its AudioSource and SAMaster.
            var m = Game<TTF_FightTheVillainManager>("Villain", parent, true);
            var sa = Btn("VillainSampleAnswer", m.transform).gameObject.AddComponent<SAButton>();
            // The sample-answer button has ID 1.
            sa.ID = 1;
            S(m, "sAButton", sa);
            S(m, "titleTextUI", UI.Text("VillainTitle", m.transform));
            S(m, "labelTextUI", UI.Text("VillainLabel", m.transform));
            S(m, "characterImageUI", UI.Image("VillainPicture", m.transform));
            var panel = Obj("VillainItems", m.transform, false);
            S(m, "ItemsPanels", panel);
            // Each item button has an id (-1, 1 or 2) and an inactive Shown object next to it. The
            // item buttons themselves sit inside the hidden VillainItems panel.
            S(m, "ItemsButtons", new[] { ("ItemX", -1), ("ItemRope", 1), ("ItemNet", 2) }.Select(x =>
                new ButtonWithID { button = Btn(x.Item1, panel.transform), id = x.Item2, ItemsButtonWithID = Obj(x.Item1 + "Shown", m.transform, false) }).ToArray());
            // items is three empty slots.
            S(m, "items", new GameObject[3]);
            var check = UI.RawImage("VillainCheck", m.transform);
            // The check is a RawImage with a Button whose target is that same image.
            check.gameObject.AddComponent<Button>().targetGraphic = check;
            S(m, "check", check.GetComponent<Button>());
            S(m, "checkTexture", UI.Texture("Check"));
            S(m, "wrongTexture", UI.Texture("Cross"));
            // Blank is both the default texture and what the check shows at start.
            S(m, "defaultTexture", check.texture = UI.Texture("Blank"));
            S(m, "nextButton", Btn("VillainNext", m.transform));
            S(m, "prevButton", Btn("VillainPrevious", m.transform));
            S(m, "ancorPoint", UI.Rect("VillainAnchor", m.transform, 10, 10));
            var map = UI.Rect("VillainMap", m.transform, 1920, 1080);
            // MapPoint0 is the map's first child, so map.GetChild(0) below finds it. Adding a
            // child to the map before it would change that.
            UI.Rect("MapPoint0", map, 10, 10).anchoredPosition = new Vector2(500, 200);
            S(m, "movingMap", map);
            S(m, "Point", new List<Transform> { map.GetChild(0) });
            var paths = UI.Rect("VillainPaths", map);
            Obj("Path0", paths, false);
            S(m, "paths", paths);
            // Dr Frost has index 2 and Mr Mud index 1; the sprites go in a field named
            // characterTexture.
            S(m, "villainData", new List<VillainDataSlot>
            {
                new VillainDataSlot { titleText = "Dr Frost", labelText = "He freezes the city.", characterTexture = UI.Sprite("Frost"), index = 2 },
                new VillainDataSlot { titleText = "Mr Mud", labelText = "He muddies the river.", characterTexture = UI.Sprite("Mud"), index = 1 }
            });
            var question = Obj("Question2", map).AddComponent<TTF_Question>();
            // Id 2 matches Dr Frost's index, and the question sits on the moving map.
            question.id = 2;
            question.Villain = Obj("FrostCaught", m.transform, false);
            S(m, "Villains", new[] { Obj("VillainOpened0", m.transform, false) });
            S(m, "intropanel", Obj("VillainIntro", m.transform));
            var cart = Obj("VillainCart", m.transform, false);
            var cartRoot = Obj("CartRoot", cart.transform);
            // The cart root inside the hidden cart holds three marks.
            for (int i = 0; i < 3; i++) Obj("CartMark" + i, cartRoot.transform);
            S(m, "cartPanel", cart);
            S(m, "startGameButton", Btn("VillainStart", m.transform));
            m.CelebrationPanel = Obj("VillainCelebration", m.transform, false);
        }

        static void LetsPlay(Transform parent)
        {
            // No SAMaster is added here.
            var m = Game<TTF_LetsPlay_Manager>("LetsPlay", parent);
            // Card i shows string i through stringIndices. Cards 0 and 1 form an exclusive group,
            // and each card has a hidden picked image. The { ... } forms add to lists the classes
            // must already create.
            var cards = new TTF_LetsPlay_Manager.SlotCards
            {
                buttons = Enumerable.Range(0, 3).Select(i => Btn("PlayCard" + i, m.transform)).ToList(),
                rawImages = Enumerable.Range(0, 3).Select(i => { var r = UI.RawImage("Picked" + i, m.transform); r.gameObject.SetActive(false); return r; }).ToList(),
                exclusiveButtonGroups = { new TTF_LetsPlay_Manager.ExclusiveButtonGroup { buttonIndices = { 0, 1 } } },
                stringIndices = { 0, 1, 2 }
            };
            S(m, "slotCardsGroups", new List<TTF_LetsPlay_Manager.SlotCards> { cards });
            // The three strings line up with stringIndices 0, 1 and 2.
            S(m, "strings", new List<string> { "a red ball", "a blue kite", "a green bike" });
            S(m, "SelectingItem", UI.Text("PlaySelection", m.transform));
        }

        static void KookyCornerRaces(Transform parent)
        {
            // No SAMaster is added here.
            var m = Game<TTF_MysteryAttheKookyCornerRaces_Manager>("Kooky", parent);
            var characters = new List<CharacterElements>();
            // Each racer has a statement and an answer; racer 0's answer names the cake and racer
            // 1's the trophy.
            foreach (var (i, said, answer) in new[] { (0, "I was at the cake stall.", "Hannah's ring is in the cake."), (1, "I was at the finish line.", "Hannah's ring is on the trophy.") })
            {
                // Builds a button on a raw image, sets that image as its target, and applies the
                // active flag last.
                Button RawButton(string name, bool active)
                {
                    var raw = UI.RawImage(name, m.transform);
                    var b = raw.gameObject.AddComponent<Button>();
                    b.targetGraphic = raw;
                    raw.gameObject.SetActive(active);
                    return b;
                }
                var picture = UI.RawImage("RacerPicture" + i, m.transform);
                picture.gameObject.SetActive(false);
                // The open and close buttons start active and WhereIsTheRing starts hidden; each
                // racer has its own AudioSource and bubble label.
                characters.Add(new CharacterElements
                {
                    buttons = RawButton("Racer" + i, true), buttonsClose = RawButton("RacerClose" + i, true), WhereIsHannahsringNowButtons = RawButton("WhereIsTheRing" + i, false),
                    ElementString = said, TextAnswers = answer, rawImages = picture, TMP_TextBublles = UI.Text("Bubble" + i, m.transform),
                    AudioCharacter = UI.Node("Voice" + i, m.transform).AddComponent<AudioSource>()
                });
            }
            var schedule = Btn("Schedule0", m.transform);
            // The schedule button has a hidden time object as its child.
            Obj("ScheduleTime0", schedule.transform, false);
            S(m, "characterElements", characters);
            S(m, "scheduleButtons", new List<Button> { schedule });
            S(m, "answers", UI.Text("KookyAnswer", m.transform));
            S(m, "answersGameObject", Obj("KookyAnswers", m.transform, false));
        }

        // ---------------- J49 small games ----------------
        public static void SmallGames(Transform module)
        {
            // switch labels: three labels out of order
            var labels = Game<SwitchLabels_Game>("Labels", module);
            // The start-here object is shared by all three labels.
            var startHere = Obj("LabelsStartHere", labels.transform);
            var row = UI.Rect("LabelRow", labels.transform);
            // The labels are added in the order 2, 1, 3, so the cards list starts out of order;
            // cardID keeps each label's right place. labels.cards must already exist, because Add
            // is called on it directly.
            foreach (var (id, word) in new[] { (2, "second"), (1, "first"), (3, "third") })
            {
                var label = UI.Image("Label" + id, row).gameObject.AddComponent<SwitchableLabel>();
                // The hover image is created with its renderer off.
                UI.RawImage("Hover", label.transform).enabled = false;
                label.cardText = UI.Text("LabelText" + id, label.transform, word);
                label.cardID = id;
                S(label, "manager", labels);
                S(label, "StartHereImage", startHere);
                labels.cards.Add(label);
            }
            labels.swoshSounds = new[] { UI.Clip("Swosh", 0.3f) };
            labels.VictorySound = UI.Clip("LabelsVictory", 1f);
            var endImage = UI.RawImage("LabelsEnd", labels.transform);
            endImage.gameObject.SetActive(false);
            S(labels, "imageEndGame", endImage.gameObject);
            S(labels, "handWithPhone", Obj("HandWithPhone", labels.transform, false));
            S(labels, "ResetButton", Obj("LabelsReset", labels.transform, false));

            // set items in the correct order: boxes whose right places are 1, 2, 0
            var boxes = Game<SetItemsInCorrectOrder>("Boxes", module);
            // The ending goes on the module, beside the Boxes game rather than inside it.
            var ending = UI.Node("BoxesEnding", boxes.transform.parent).AddComponent<SetItemsInCorrectOrderEnding>();
            ending.RevealGameObjects = new[] { Obj("BoxesDone", ending.transform, false) };
            S(boxes, "InterfaceHolder", ending.gameObject);
            // The boxes become children in the order Box1, Box2, Box0, each carrying its correct
            // index.
            foreach (int place in new[] { 1, 2, 0 })
                UI.RawImage("Box" + place, boxes.transform).gameObject.AddComponent<SetItemsInCorrectOrder_Item>().correctOrderIndex = place;

            // press buttons in the correct order: 0, 1, 2 and a distractor
            var order = Game<PressButtonsInTheCorrectOrder>("Order", module);
            order.DefaultTexture = UI.Texture("OrderDefault");
            order.CorrectTexture = UI.Texture("OrderCorrect");
            order.WrongTexture = UI.Texture("OrderWrong");
            order.DisabledTexture = UI.Texture("OrderDisabled");
            // The ids run 1, 0, -1, 2, giving OrderButton1, OrderButton0, OrderButtonX and
            // OrderButton2; -1 is the distractor. Every button starts on the default texture.
            order.OrderButtons = new[] { 1, 0, -1, 2 }.Select(id =>
            {
                var b = UI.RawImage("OrderButton" + (id < 0 ? "X" : id.ToString()), order.transform);
                b.texture = order.DefaultTexture;
                var ob = b.gameObject.AddComponent<PressInTheCorrectOrderButton>();
                ob.ID = id;
                return ob;
            }).ToArray();
            // Three reveal objects, one for each real id from 0 to 2.
            order.RevealGameObjects = Enumerable.Range(0, 3).Select(i => Obj("Revealed" + i, order.transform, false)).ToArray();
            order.CorrectTickBox = UI.RawImage("OrderTickBox", order.transform);
            order.CorrectTick = UI.Texture("Tick");

            // find the items: each found item turns opaque; a countdown runs meanwhile
            var counter = UI.Text("ItemsLeft", module, "3").gameObject.AddComponent<ItemCounterByAlpha>();
            var timer = UI.Node("FindTimer", module).AddComponent<CountdownTimer>();
            S(timer, "timerText", UI.Text("FindTime", module));
            // The find countdown starts from 2f and is started by a persistent listener on
            // FindStart.
            S(timer, "startTime", 2f);
            Btn("FindStart", module).onClick.AddPersistentListener(timer, "StartTimer");
            for (int i = 0; i < 3; i++)
            {
                var item = UI.Image("FindItem" + i, module);
                // Every item starts half transparent at alpha 0.5.
                item.color = new Color(1, 1, 1, 0.5f);
                var b = item.gameObject.AddComponent<Button>();
                // Listeners run in the order added, so the clicked image is already white (alpha
                // 1) when ImageClicked runs. The counter's text starts at "3", the number of
                // items.
                b.onClick.AddPersistentListener(item, "color", Color.white);
                b.onClick.AddPersistentListener(counter, "ImageClicked");
                counter.imagesToCount.Add(item);
            }
            S(counter, "wellDonePanel", Obj("FoundThemAll", module, false));
            S(counter, "timeIsUpPanel", Obj("FindTimeIsUp", module, false));

            // hide for x seconds
            var hide = Game<HideForXSecondsGame>("HideGame", module);
            // The hide game waits 1 second before hiding.
            hide.SecondsToBeforeHiding = 1;
            hide.TimerTMP = UI.Text("HideTimer", hide.transform);
            hide.ShowHideButton = Btn("ShowHide", hide.transform, false).gameObject;
            // ShowHide is inactive but already wired to ShowHideButtonPressed.
            hide.ShowHideButton.GetComponent<Button>().onClick.AddPersistentListener(hide, "ShowHideButtonPressed");
            hide.FadeInImage = UI.RawImage("HideCover", hide.transform);
            hide.TimerFrame = Obj("HideTimerFrame", hide.transform, false);
            Btn("HideBegin", hide.transform).onClick.AddPersistentListener(hide, "BeginTimer");

            // timer memory game: the timer button, the menu images and the show/hide button
            var memory = Btn("MemoryTimer", module).gameObject.AddComponent<TimerMemoryGame>();
            // The memory timer starts from 2f and is the component on the MemoryTimer button.
            S(memory, "timeRemaining", 2f);
            S(memory, "timerText", UI.Text("MemoryTime", module));
            S(memory, "images", Enumerable.Range(0, 2).Select(i => UI.RawImage("MenuImage" + i, module).gameObject).ToArray());
            S(memory, "Menu_Block_Images_Food", Obj("MenuFoodBlock", module, false));
            S(memory, "button_Show_Icons", Obj("ShowIcons", module, false));
            S(memory, "menu_Icons_Block", Obj("MenuIconsBlock", module));
            var toggle = Btn("MemoryHideAndShow", module);
            // The toggle's label starts as "Show", and the toggle calls ToggleImages.
            UI.Text("MemoryHideAndShowLabel", toggle.transform, "Show");
            toggle.onClick.AddPersistentListener(memory, "ToggleImages");
            S(memory, "HideAndShow", toggle.gameObject);

            // polaroid photos: drag the right photo into the frame (child 4 of the game shows on success)
            var polaroid = UI.Rect("PolaroidGame", module, 1200, 600);
            // The creation order fixes child indices: Polaroids 0, PolaroidZone 1, PolaroidFrame
            // 2, PolaroidCaption 3 and PolaroidWellDone 4. Inserting a child earlier would change
            // which index is the well-done object.
            var photos = UI.Rect("Polaroids", polaroid, 1200, 600);
            var zone = UI.Rect("PolaroidZone", polaroid, 300, 300);
            // The drop zone is 300x300 and centred 300 to the right.
            zone.anchoredPosition = new Vector2(300, 0);
            UI.Rect("PolaroidFrame", polaroid);
            UI.Rect("PolaroidCaption", polaroid);
            Obj("PolaroidWellDone", polaroid, false);
            for (int i = 0; i < 2; i++)
            {
                var photo = UI.Image("Polaroid" + i, photos, 100, 120);
                // The photos sit at x -400 and -250. Each has a hidden highlight as child 0, a
                // border as child 1 and its picture as child 2.
                photo.rectTransform.anchoredPosition = new Vector2(-400 + 150 * i, 0);
                Obj("PolaroidHighlight" + i, photo.transform, false);
                UI.Rect("PolaroidBorder" + i, photo.transform);
                UI.RawImage("PolaroidPicture" + i, photo.transform, 90, 90);
                var p = photo.gameObject.AddComponent<PolaroidPhotoComponent>();
                p.TargetZone = zone;
                // Only Polaroid1 is the target photo.
                p.thisIsTheTargetPoloroid = i == 1;
            }

            // pop-up images: two buttons share one pop-up picture
            var popUp = Obj("PopUpController", module, false).AddComponent<CanvasPopUp>();
            UI.RawImage("PopUpPicture", popUp.transform);
            for (int i = 0; i < 2; i++)
            {
                // The pop-up buttons sit at x -300 and -100, at y -300.
                var b = UI.Image("PopUpButton" + i, module, 60, 60).gameObject.AddComponent<PopUpImage>();
                b.transform.localPosition = new Vector3(-300 + 200 * i, -300, 0);
                b.popUpImageController = popUp;
                // The two textures differ in size: 200x100 and 300x100.
                b.myTexture = UI.Texture("PopUpTexture" + i, 200 + 100 * i, 100);
                b.myEaseType = LeanTweenType.easeOutBack;
            }

            // pixelate and blur
            var pixelated = UI.Image("PixelatedImage", module).gameObject;
            // effectFactor 1 is set before PixelateImageButton is added beside the effect.
            pixelated.AddComponent<UIEffect>().effectFactor = 1f;
            pixelated.AddComponent<PixelateImageButton>();
            var blur = UI.Image("BlurButton", module).gameObject.AddComponent<TextBlur>();
            // BlurredText starts with the words "The answer".
            blur.targetTMP = UI.Text("BlurredText", module, "The answer");

            // crossword cells from a text file
            var crossword = Game<CrosswordsCreator>("Crossword", module);
            // The text holds two lines of three letters each, CAT and OWL, followed by a final
            // newline.
            crossword.CrosswordText = new TextAsset("CAT\nOWL\n");
            crossword.CrosswordTransform = UI.Rect("CrosswordGrid", crossword.transform);
            // The cell is built without a parent and carries a Letter label before Host.Prefab
            // makes it the cell prefab.
            var cell = UI.Image("Cell", null, 40, 40).gameObject;
            UI.Text("Letter", cell.transform);
            crossword.cellPrefab = Host.Prefab(cell);
            // The cells are made when MakeCrossword is pressed, through the persistent
            // GenerateCrosswordCells listener.
            Btn("MakeCrossword", crossword.transform).onClick.AddPersistentListener(crossword, "GenerateCrosswordCells");
        }

        /// <summary>
        /// The WELVETIX die of a game board (children: 0 its icon, 1-2 the prompt arrows, 3 the die face), at rest where a
        /// roll leaves it, its white backdrop off until the die is placed; the board manager (an ICreatePlayers) gets each roll.
        /// </summary>
        public static WELVETIX_DiceController Die(Transform parent, GameObject boardManager)
        {
            // The white panel is a page-sized image with its renderer off; the object stays active
            // so the die can switch it on.
            var panel = UI.Image("DieWhitePanel", parent, 1920, 1080);
            panel.enabled = false;
            var die = UI.Image("Die", parent, 120, 120);
            // The die is 120x120, placed at (700, -200).
            die.rectTransform.anchoredPosition = new Vector2(700, -200);
            UI.Image("DieIcon", die.transform).raycastTarget = false;  // presses go to the die, which locks itself after a roll
            // DieIcon is child 0, so the loop's parts become children 1 to 3.
            for (int i = 1; i <= 3; i++) UI.Rect("DiePart" + i, die.transform);
            var dice = die.gameObject.AddComponent<WELVETIX_DiceController>();
            // Six sprites, DieFace1 to DieFace6, held at list indices 0 to 5.
            dice.Frames = Enumerable.Range(1, 6).Select(i => UI.Sprite("DieFace" + i)).ToList();
            dice.boardManager = boardManager;
            dice.blankWhitePanel = panel;
            return dice;
        }
    }
}
