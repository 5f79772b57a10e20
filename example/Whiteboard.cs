// The whiteboard of the UI scene (tool bar, tool panels, board item prefabs, notepad pages, file name
// panel, the window model and cursor it needs) and a lesson page laid out for the board, built in code
// with the fields the editor would set.
using System.Collections.Generic;
using System.Linq;
using EngineHost;
using FreeDraw;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Example
{
    /// <summary>
    /// Builds the whiteboard's tool bar, tool panels, board-item prefabs, notepad controls and file
    /// panel onto objects that already exist in the UI scene, and can build a lesson page laid out
    /// for the board.
    /// </summary>
    public static class Whiteboard
    {
        /// <summary>The board objects tests reach for; buttons by name ("Pen", "Undo", "AddPage"...).</summary>
        public sealed class Board
        {
            /// <summary>
            /// These fields are filled by AddTools from the WhiteboardInteraction it is given and
            /// from the objects it creates.
            /// </summary>
            public WhiteboardInteraction interaction;
            public Drawable2 drawable;
            public NotePadManager notePad;
            public SaveLoadDrawingManager saveLoad;
            public TMP_InputField fileName, webAddress, fontSize;
            public GameObject toggleTools;
            /// <summary>
            /// Every control AddTools creates or reuses is stored here under its object name. A
            /// later entry with the same key replaces the earlier one.
            /// </summary>
            public readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
            /// <summary>
            /// A name that is not in the dictionary throws KeyNotFoundException.
            /// </summary>
            public GameObject this[string name] => buttons[name];
        }
        /// <summary>
        /// Each AddTools call replaces this with a new Board, so it describes the most recently
        /// built whiteboard.
        /// </summary>
        public static Board Objects;

        /// <summary>The page scene path used by the board tests (registered by RegisterBoardPages).</summary>
        public const string BoardPagePath = Scenes.LessonFolder + "Board ";

        /// <summary>Registers two board pages (after Scenes.RegisterBuildList) and returns their build indices.</summary>
        public static int[] RegisterBoardPages() =>
            new[] { 1, 2 }.Select(n => Host.RegisterScene(BoardPagePath + n + ".unity", () => BuildBoardPage("Board " + n))).ToArray();

        /// <summary>
        /// An existing EventTrigger is reused, so several calls on one object add entries to a
        /// single trigger. The optional argument is forwarded to Scenes.Wire with the pointer-down
        /// event.
        /// </summary>
        static void Wire(GameObject go, string method, Object target, object argument = null)
        {
            var trigger = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
            Scenes.Wire(trigger, EventTriggerType.PointerDown, target, method, argument);
        }

        /// <summary>
        /// Sets a square size (70 by default) and a position relative to the anchors the component
        /// already has.
        /// </summary>
        static void Place(Component c, float x, float y, float size = 70)
        {
            var rt = (RectTransform)c.transform;
            rt.sizeDelta = new Vector2(size, size);
            rt.anchoredPosition = new Vector2(x, y);
        }

        // ---------------- UI scene ----------------
        /// <summary>Completes BuildUI's whiteboard: the tool bar along the bottom of the screen (a row of tool
        /// buttons on the Drawable2 object, whose child order its code relies on), the tool panels, the
        /// board item prefabs, the notepad's page buttons, the save/load panel.</summary>
        public static void AddTools(WhiteboardInteraction wb)
        {
            // Objects is assigned first, so the rest of this method can record buttons on it as it
            // builds them.
            var board = Objects = new Board { interaction = wb, drawable = wb.myDrawable, notePad = wb.notePadManager };
            var gm = wb.gameMaster;
            var gmGo = gm.gameObject;
            // The tool bar panel is taken to be the parent of the whiteboard controls, and the
            // root to be the parent of the panel blocker.
            var panel = (RectTransform)wb.whiteBoardControls.transform.parent;
            var root = wb.UIPanelBlocker.transform.parent;
            var toolbar = gmGo.GetComponent<WhiteBoardToolBarController>();
            var setUp = gmGo.GetComponent<ButtonsSetUpController>();
            var drawable = wb.myDrawable;

            // The bar is anchored to the bottom edge: shown at y 0, hidden 100 below.
            panel.anchorMin = Vector2.zero; panel.anchorMax = Vector2.right; panel.pivot = new Vector2(0.5f, 0);
            // A width of 0 between anchors at the bottom-left and bottom-right corners makes the
            // bar exactly as wide as its parent; it is 120 high.
            panel.sizeDelta = new Vector2(0, 120);
            // The pivot is at the bar's bottom, so the bar spans y -100 to 20 against the bottom
            // edge; only its top 20 units are on screen.
            panel.anchoredPosition = Vector2.down * 100f;
            var group = panel.GetComponent<CanvasGroup>();
            // The bar also starts transparent, ignoring raycasts and not interactable, matching
            // its lowered position.
            group.alpha = 0; group.blocksRaycasts = false; group.interactable = false;
            // The blocker covers the control bar while painting.
            var blocker = (RectTransform)wb.UIPanelBlocker.transform;
            // The nav rect is the parent of the buttons set-up's interaction group. Its anchors,
            // pivot and position are copied below.
            var nav = (RectTransform)setUp.uiInteractionGroupRect.parent;
            (blocker.anchorMin, blocker.anchorMax, blocker.pivot) = (nav.anchorMin, nav.anchorMax, nav.pivot);
            // Copying the anchors, pivot and position puts the 1920×100 blocker exactly over the
            // nav area.
            blocker.sizeDelta = new Vector2(1920, 100);
            blocker.anchoredPosition = nav.anchoredPosition;

            // show/hide button of the bar, bottom right
            var socket = (RectTransform)toolbar.toggleWhiteboardSocket.transform;
            // Measured from the centre of a 1920×1080 layout, (880, -420) is the bottom-right
            // corner.
            socket.anchoredPosition = new Vector2(880, -420);
            // The component is added unconditionally. Settings.AddSettingsPanel checks for it
            // first, so when this runs first that method adds no second one.
            var toggle = toolbar.ToggleWhiteBoardbutton.gameObject.AddComponent<MyUIToggleWhiteBoardButton>();
            toggle.whiteBoardToolBarController = toolbar;
            toggle.myButton = UI.Image("Arrow", toggle.transform, 40, 40).gameObject;
            toggle.InfoBubble = UI.Rect("InfoBubble", toggle.transform, 120, 30).gameObject;
            toggle.InfoBubble.SetActive(false);
            board.toggleTools = toggle.gameObject;

            // fonts, text controller
            var textController = panel.GetComponentInChildren<DrawTextController>(true);
            ((RectTransform)textController.transform).anchoredPosition = new Vector2(810, 0);   // the font size box at the bar's right end
            textController.Fonts = new[] { "Regular", "Handwriting", "Print" }.Select(n => new TMP_FontAsset { name = n }).ToArray();
            textController.myPanelInput.textComponent = UI.Text("Size", textController.myPanelInput.transform, "", 80, 40);
            // The size box starts at "30".
            textController.myPanelInput.text = "30";
            board.fontSize = textController.myPanelInput;
            drawable.drawTextController = textController;
            // These are the colour choices and the pen and marker sizes.
            drawable.Colors = new List<Color> { Color.black, Color.red, Color.blue, Color.green };
            drawable.PenSizes = new List<int> { 2, 3, 5, 8 };
            drawable.MarkerSizes = new List<int> { 6, 10, 15, 20 };

            // the tool row: Drawable2's children, in the order its code reads them (3 text, 8 hide, 9 peek, 16 web link)
            var row = (RectTransform)drawable.transform;
            // Stretched anchors with a zero size delta make the row fill the bar.
            row.anchorMin = Vector2.zero; row.anchorMax = Vector2.one; row.sizeDelta = Vector2.zero;
            row.gameObject.AddComponent<WhiteBoardPanelManager>();
            // Exactly ten entries below take a slot, indexed by (int)cursor: Mouse_button, Pen,
            // Marker, Text, Eraser, EraseAll, Hide, Peek, Magnifier and WWWLink. A cursor value of
            // 10 or more would throw IndexOutOfRangeException.
            wb.whiteBoardButtons = new WhiteBoardButton[10];
            // There are 17 entries, and their order is the child order of the row. An entry with a
            // method name is wired to that method. An entry with a null method calls
            // DrawButtonPressed with its cursor as an int. The literal 0 fills the cursor slot of
            // entries that never use it.
            var tools = new (string name, WhiteboardCursors cursor, string method)[]
            {
                ("Mouse_button", WhiteboardCursors.mouse, "MouseIconPressed"), ("Pen", WhiteboardCursors.pen, null), ("Marker", WhiteboardCursors.marker, null),
                ("Text", WhiteboardCursors.text, null), ("Eraser", WhiteboardCursors.eraser, null), ("EraseAll", WhiteboardCursors.eraseAll, null),
                ("Undo", 0, "UndoPainting"), ("Redo", 0, "RedoPainting"), ("Hide", WhiteboardCursors.hide, null), ("Peek", WhiteboardCursors.peek, null),
                ("Magnifier", WhiteboardCursors.magnifier, "MagnifierIconPressed"), ("NotePad", 0, "NotePadButtonPressed"), ("Save", 0, "SaveButtonPressed"),
                ("Load", 0, "LoadButtonPressed"), ("Print", 0, "PrinterButtonPressed"), ("Zoom", 0, "ToggleZoomPanel"), ("WWWLink", WhiteboardCursors.wwwLink, null),
            };
            for (int i = 0; i < tools.Length; i++)
            {
                var (name, cursor, method) = tools[i];
                // Undo, Redo and Magnifier reuse the images that the drawable and the interaction
                // already reference, moved into the row; every other tool gets a new image.
                Image image = name == "Undo" ? drawable.undoButton : name == "Redo" ? drawable.redoButton : name == "Magnifier" ? wb.MagnifierImage : null;
                if (image != null) image.transform.SetParent(row, false);
                else image = UI.Image(name, row);
                // With a spacing of 90 and a size of 70 there is a 20-unit gap between buttons.
                // Index 0 sits at x -880 and index 16 at x 560.
                Place(image, -880 + i * 90, 0);
                var go = image.gameObject;
                board.buttons[name] = go;
                // The NotePad button shows its state by swapping between the on and off sprites
                // through ButtonSelected, instead of using a WhiteBoardButton.
                if (name == "NotePad")
                {
                    var selected = wb.NotePadButton = go.AddComponent<ButtonSelected>();
                    selected.myImage = image; selected.spriteOn = UI.Sprite("NotesOn"); selected.spriteOff = UI.Sprite("NotesOff");
                }
                else if (name != "Undo" && name != "Redo" && name != "Zoom")
                {
                    var button = go.AddComponent<WhiteBoardButton>();
                    button.iconNormal = UI.Sprite(name + "Icon"); button.iconHighlighted = UI.Sprite(name + "IconOn");
                    // Save, Load and Print get icons but no cursor slot.
                    if (name != "Save" && name != "Load" && name != "Print") wb.whiteBoardButtons[(int)cursor] = button;
                }
                // Undo and Redo call the drawable, Zoom calls the whiteboard controls, and every
                // other tool calls the interaction.
                Object target = name == "Undo" || name == "Redo" ? drawable : name == "Zoom" ? wb.whiteBoardControls : wb;
                if (method != null) Wire(go, method, target);
                else Wire(go, "DrawButtonPressed", wb, (int)cursor);
            }

            // zoom panel above the bar: + and - buttons
            var controls = wb.whiteBoardControls;
            ((RectTransform)controls.ZoomPanel.transform).anchoredPosition = new Vector2(640, 30);   // open, right of the raised control bar's Stop
            // The Zoom tool button from the row is handed to the controls, so that tool must
            // already be in the table.
            controls.ZoomButton = board["Zoom"].transform;
            // Zoom in sits at x -50 and zoom out at x 50, each 50 square. They use Button.onClick,
            // not the pointer-down trigger the row uses.
            foreach (var (image, name, method) in new[] { (wb.zoomInButton, "ZoomIn", "ZoomINButtonPressed"), (wb.zoomOutButton, "ZoomOut", "ZoomOutButtonPressed") })
            {
                image.transform.SetParent(controls.ZoomPanel.transform, false);
                Place(image, name == "ZoomIn" ? -50 : 50, 0, 50);
                image.gameObject.AddComponent<Button>().onClick.AddPersistentListener(wb, method);
                board.buttons[name] = image.gameObject;
            }
            controls.zoomIn_button = wb.zoomInButton.transform;
            controls.zoomOut_button = wb.zoomOutButton.transform;
            // The zoom area image is made without a parent and passed to Host.Prefab as the zoom
            // box prefab.
            wb.zoomBoxPrefab = Host.Prefab(UI.Image("ZoomArea", null, 10, 10).gameObject);

            // tool panels: 0 pen, 1 marker, 2 text, 3 eraser, 4 magnifier, 5 hide, 6 web link; they slide up to y 78
            string[] panelNames = { "PenPanel", "MarkerPanel", "TextPanel", "EraserPanel", "MagnifierPanel", "HidePanel", "WebLinkPanel" };
            // The order of the names sets each panel's index in SecondaryPanels, and later code
            // relies on those indices: 2 is the text panel and 6 the web-link panel.
            wb.SecondaryPanels = panelNames.Select(n => UI.Rect(n, panel, 800, 70).gameObject.AddComponent<TogglePanel>()).ToList();
            // they slide out from behind the tool row, where a closed one keeps its IgnoreMe controls
            foreach (var p in wb.SecondaryPanels) p.transform.SetSiblingIndex(row.GetSiblingIndex());
            // the row's backing hides them: it takes the presses between the buttons and under one that takes none
            UI.Image("ToolRowBacking", panel, 1920, 70).transform.SetSiblingIndex(row.GetSiblingIndex());
            // The text panel is index 2 in the list.
            var textPanel = wb.SecondaryPanels[2].transform;
            var colors = textPanel.gameObject.AddComponent<TextColorSelected>();
            colors.drawTextController = textController;
            // The swatches sit at x -300, -240 and -180. Each one passes its own transform to
            // PassTheColorToTheTextControlller on pointer down.
            var swatches = new[] { Color.black, Color.red, Color.blue }.Select((c, i) =>
            {
                var s = UI.Image("TextColor" + i, textPanel, 50, 50);
                s.rectTransform.anchoredPosition = new Vector2(-300 + i * 60, 0);
                // Assigning a tag throws if "IgnoreMe" is not defined in the project's tags.
                s.gameObject.tag = "IgnoreMe";
                s.gameObject.AddComponent<ColorValue>().myColor = c;
                Wire(s.gameObject, "PassTheColorToTheTextControlller", colors, s.transform);
                board.buttons[s.name] = s.gameObject;
                return s.gameObject;
            }).ToArray();
            // The first swatch (black) starts as the selected colour.
            colors.LastSelectedTextColor = swatches[0];
            // FontBigger passes +2 and FontSmaller -2 to ChangeFontSize, at x 100 and 160.
            foreach (var (name, step, x) in new[] { ("FontBigger", 2, 100f), ("FontSmaller", -2, 160f) })
            {
                var b = UI.Image(name, textPanel, 50, 50);
                b.rectTransform.anchoredPosition = new Vector2(x, 0);
                b.gameObject.tag = "IgnoreMe";
                Wire(b.gameObject, "ChangeFontSize", textController, step);
                board.buttons[name] = b.gameObject;
            }
            // The web-link panel is index 6 in the list.
            var webPanel = wb.SecondaryPanels[6].transform;
            var address = board.webAddress = UI.Add<TMP_InputField>("WebAddress", webPanel, 400, 50);
            address.textComponent = UI.Text("Text", address.transform, "", 400, 50);
            // Moving the address field to first sibling makes it the panel's first child, drawn
            // beneath the buttons added after it.
            address.transform.SetAsFirstSibling();
            address.gameObject.tag = "IgnoreMe";
            // Assign, Go and Delete sit at x 250, 310 and 370. Assign and Go receive the address's
            // text component; Delete receives no argument.
            foreach (var (name, method, x) in new[] { ("AssignLink", "AssignWebAddressToSelectedWebLink", 250f), ("GoLink", "GoButtonPressedForWebLink", 310f), ("DeleteLink", "DeleteSelectedWebLink", 370f) })
            {
                var b = UI.Image(name, webPanel, 50, 50);
                b.rectTransform.anchoredPosition = new Vector2(x, 0);
                b.gameObject.tag = "IgnoreMe";
                if (name == "DeleteLink") Wire(b.gameObject, method, wb);
                else Wire(b.gameObject, method, wb, address.textComponent);
                board.buttons[name] = b.gameObject;
            }

            // board item prefabs
            drawable.TextPanelPrefab = TextBoxPrefab();
            drawable.HidePanelPrefab = CoverPrefab("HidePanel", true);
            drawable.PeekPanelPrefab = CoverPrefab("PeekPanel", false);
            // The web link uses the top-left anchoring shared with the other board items. Its
            // image starts with the normal globe sprite.
            var link = UI.Image("WWWLink", null, 100, 100);
            TopLeft(link.rectTransform);
            var www = link.gameObject.AddComponent<WWWDrawButton>();
            www.normal = UI.Sprite("Earth"); www.highlighted = UI.Sprite("EarthOn");
            link.sprite = www.normal;
            drawable.WWWLinkPrefab = Host.Prefab(link.gameObject);

            // notepad: draw surface 2, page buttons along its top, delete confirmation
            var notePad = wb.notePadManager;
            var pad = notePad.notePadRawImage;
            // Panel ID 2 identifies the notepad's draw surface, which is linked back to the
            // board's drawable.
            var surface = pad.gameObject.AddComponent<DrawSurface2>();
            surface.PanelID = 2; surface.drawable2 = drawable;
            notePad.EnabledArrowNext = UI.Sprite("NextOn"); notePad.DisabledArrowNext = UI.Sprite("NextOff");
            notePad.EnabledArrowPrevious = UI.Sprite("PreviousOn"); notePad.DisabledArrowPrevious = UI.Sprite("PreviousOff");
            // Three buttons already exist on the notepad manager; AddPage is created here.
            var pageButtons = new (Graphic g, string name, string method)[]
            {
                (notePad.PreviousPageButton, "PreviousPage", "GoToPreviousPage"), (notePad.NextPageButton, "NextPage", "GoToNextPage"),
                (UI.Image("AddPage", notePad.transform), "AddPage", "AddNewPage"), (notePad.RemoveButton, "RemovePage", "AskForDeletionConfirmation"),
            };
            for (int i = 0; i < pageButtons.Length; i++)
            {
                // The four buttons sit at x -300, -200, -100 and 0 along y 480, each 50 square.
                // The page counter follows at x 200.
                Place(pageButtons[i].g, -300 + i * 100, 480, 50);
                Wire(pageButtons[i].g.gameObject, pageButtons[i].method, notePad);
                board.buttons[pageButtons[i].name] = pageButtons[i].g.gameObject;
            }
            ((RectTransform)notePad.pageCounter.transform).anchoredPosition = new Vector2(200, 480);
            // The remove button starts ignoring pointer input.
            notePad.RemoveButton.raycastTarget = false;
            // The dialog's size comes from a ConfirmationPanel rect placed under the manager's
            // confirmation canvas.
            var dialog = UI.Image("Dialog", UI.Rect("ConfirmationPanel", notePad.ConfirmationCanvas.transform, 600, 300), 600, 300);
            // Confirm sits at x -100 and Cancel at x 100, both at y -80 inside the dialog.
            foreach (var (name, method, x) in new[] { ("ConfirmDelete", "DeletePage", -100f), ("CancelDelete", "DeletingPageCanceled", 100f) })
            {
                var b = UI.Image(name, dialog.transform, 120, 60);
                b.rectTransform.anchoredPosition = new Vector2(x, -80);
                Wire(b.gameObject, method, notePad);
                board.buttons[name] = b.gameObject;
            }
            // Only the dialog is deactivated; the ConfirmationPanel that holds it stays active.
            dialog.gameObject.SetActive(false);

            // save / load file name panel
            var saveLoad = board.saveLoad = wb.saveLoadDrawingManager = UI.Node("SaveLoadDrawingManager", root).AddComponent<SaveLoadDrawingManager>();
            saveLoad.whiteboardInteraction = wb;
            // Inside the 700×500 panel, from top to bottom: the title at y 200, the name field at
            // y 130, the centred 600×200 file list, and OK and Cancel at y -200.
            var filePanel = UI.Image("FileNamePanel", root, 700, 500);
            saveLoad.fileNamePanel = filePanel.gameObject;
            saveLoad.titleTMP = UI.Text("Title", filePanel.transform, "", 600, 50);
            ((RectTransform)saveLoad.titleTMP.transform).anchoredPosition = new Vector2(0, 200);
            var field = board.fileName = saveLoad.fileNameInput = UI.Add<TMP_InputField>("FileName", filePanel.transform, 500, 50);
            field.textComponent = UI.Text("Text", field.transform, "", 500, 50);
            ((RectTransform)field.transform).anchoredPosition = new Vector2(0, 130);
            saveLoad.fileListContainer = UI.Rect("FileList", filePanel.transform, 600, 200);
            var entry = UI.Image("FileEntry", null, 600, 40);
            entry.gameObject.AddComponent<FileNameClicked>();
            // The entry's name text ignores raycasts, so clicks reach the entry image that carries
            // FileNameClicked.
            UI.Text("Name", entry.transform, "", 600, 40).raycastTarget = false;
            saveLoad.fileNameEntryPrefab = Host.Prefab(entry.gameObject);
            foreach (var (name, method, x) in new[] { ("OK", "OKButtonPressed", -100f), ("Cancel", "CancelButtonPressed", 100f) })
            {
                var b = UI.Image(name, filePanel.transform, 150, 60);
                b.rectTransform.anchoredPosition = new Vector2(x, -200);
                b.gameObject.AddComponent<Button>().onClick.AddPersistentListener(saveLoad, method);
                board.buttons[name] = b.gameObject;
            }
            // The file panel stays hidden until it is opened.
            filePanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// With anchors and pivot both at the parent's top-left corner, anchoredPosition is
        /// measured from that corner; y values below it are negative.
        /// </summary>
        static void TopLeft(RectTransform rt)
        {
            rt.anchorMin = rt.anchorMax = new Vector2(0, 1);
            rt.pivot = new Vector2(0, 1);
        }

        /// <summary>Text box: 0 label, 1 input field (text area: 0 caret, 1 placeholder, 2 text), 2 tools, 3 resize handle, 4 move handle.</summary>
        static GameObject TextBoxPrefab()
        {
            // The fully transparent box is 10×10. Its children are created in the order the
            // summary gives, because that order sets their indices.
            var box = UI.Image("TextPanel", null, 10, 10);
            TopLeft(box.rectTransform);
            box.color = Color.clear;
            var label = UI.Text("Label", box.transform, "", 10, 10);
            label.raycastTarget = false;
            var input = UI.Add<TMP_InputField>("InputField", box.transform, 10, 10);
            // Creation order gives the text area its caret, placeholder and text at indices 0, 1
            // and 2.
            var area = UI.Rect("Text Area", input.transform, 10, 10);
            UI.Rect("Caret", area, 1, 10);
            input.placeholder = UI.Text("Placeholder", area, "Type here...");
            input.textComponent = UI.Text("Text", area, "");
            var controls = input.gameObject.AddComponent<TextInputControls>();
            controls.myText = label; controls.myInput = input;
            // Edits call UpdateText and submitting calls EnterWasPressed on the same
            // TextInputControls.
            input.onValueChanged.AddPersistentListener(controls, "UpdateText");
            input.onSubmit.AddPersistentListener(controls, "EnterWasPressed");
            UI.Rect("Tools", box.transform, 40, 40);
            var handle = UI.Image("ResizeHandle", box.transform, 30, 30);
            // The resize handle resizes the box and is also given the input field.
            Resizer(handle, box.rectTransform).InputField = input;
            UI.Image("MoveHandle", box.transform, 30, 30);
            box.gameObject.AddComponent<DraggableDrawingText>();
            box.gameObject.AddComponent<DeactivateTextPanelContols>();
            // Index 2 is Tools and index 4 is MoveHandle. Both start hidden; the label, input
            // field and resize handle stay active.
            box.transform.GetChild(2).gameObject.SetActive(false);
            box.transform.GetChild(4).gameObject.SetActive(false);
            return Host.Prefab(box.gameObject);
        }

        /// <summary>The bottom-right handle that resizes a panel while held.</summary>
        static ResizePanel Resizer(Image handle, RectTransform panel)
        {
            // The handle is top-left anchored like the panel it resizes.
            TopLeft(handle.rectTransform);
            var resize = handle.gameObject.AddComponent<ResizePanel>();
            (resize.PanelRect, resize.myRect) = (panel, handle.rectTransform);
            Wire(handle.gameObject, "mouseDown", resize);
            // Wire has just added the EventTrigger, so GetComponent finds it. Pointer up calls
            // MouseUp on the same trigger that calls mouseDown on pointer down.
            Scenes.Wire(handle.GetComponent<EventTrigger>(), EventTriggerType.PointerUp, resize, "MouseUp");
            return resize;
        }

        /// <summary>Hide or peek panel: 0 covers (a peek panel's four covers round its hole), 1 frame, 2 tools, 3 resize handle.</summary>
        static GameObject CoverPrefab(string name, bool hide)
        {
            // A hide cover is opaque grey and a peek cover is half-transparent black. Its children
            // are created in the order Covers 0, Frame 1, Tools 2 and ResizeHandle 3.
            var cover = UI.Image(name, null, 10, 10);
            TopLeft(cover.rectTransform);
            cover.color = hide ? Color.gray : new Color(0, 0, 0, 0.5f);
            var covers = UI.Rect("Covers", cover.transform, 0, 0);
            var frame = UI.Rect("Frame", cover.transform, 10, 10);
            var tools = UI.Rect("Tools", cover.transform, 40, 40);
            TopLeft(tools);
            // Under top-left anchoring, a y of 40 sets the 40-high tools box just above the
            // cover's top edge.
            tools.anchoredPosition = new Vector2(0, 40);
            tools.gameObject.SetActive(false);
            var handle = UI.Image("ResizeHandle", cover.transform, 30, 30);
            // The tools and the resize handle both start hidden.
            handle.gameObject.SetActive(false);
            cover.gameObject.AddComponent<DeactivatePeekANDHidePanels>().isHideComponent = hide;
            if (hide)
            {
                cover.gameObject.AddComponent<DraggableHidePanel>();
                // The Delete button is created inside the hidden Tools box. It calls
                // SelfDestruction on a HidePanelContols added to the cover in the same statement.
                Wire(UI.Image("Delete", tools, 40, 40).gameObject, "SelfDestruction", cover.gameObject.AddComponent<HidePanelContols>());
                Resizer(handle, cover.rectTransform);
            }
            else
            {
                var peek = cover.gameObject.AddComponent<PeekCoverScreen>();
                TopLeft(handle.rectTransform);
                // The peek handle is wired the way Resizer wires its handle, but with
                // ResizePeekPanel, which also holds the PeekCoverScreen.
                var resize = handle.gameObject.AddComponent<ResizePeekPanel>();
                (resize.PanelRect, resize.myRect, resize.peekCoverScreen) = (cover.rectTransform, handle.rectTransform, peek);
                Wire(handle.gameObject, "mouseDown", resize);
                Scenes.Wire(handle.GetComponent<EventTrigger>(), EventTriggerType.PointerUp, resize, "MouseUp");
                peek.PeekPanel = cover.rectTransform;
                // The four side images are children of Covers, in the order TOP, RIGHT, BOTTOM,
                // LEFT, and are assigned to the peek screen in that order.
                var sides = new[] { "TOP", "RIGHT", "BOTTOM", "LEFT" }.Select(n => UI.Image(n, covers, 10, 10)).ToArray();
                // The sides ignore raycasts, so they take no pointer presses.
                foreach (var s in sides) s.raycastTarget = false;
                (peek.TOP, peek.RIGHT, peek.BOTTOM, peek.LEFT) = (sides[0].rectTransform, sides[1].rectTransform, sides[2].rectTransform, sides[3].rectTransform);
                // The Activate button sits inside the Frame.
                UI.Image("Activate", frame, 40, 40).gameObject.AddComponent<ActivateThePeekComponentOnClick>();
            }
            return Host.Prefab(cover.gameObject);
        }

        // ---------------- a lesson page laid out for the board ----------------
        /// <summary>Game_canvas > ZoomHolder > ZoomBox (the pannable, scalable box: DraggableZoom, wheel zoom) >
        /// ScrollArea > ScrollView > Content > module text and, on top, the page's drawing surface.</summary>
        public static void BuildBoardPage(string title)
        {
            // The page manager sits on a plain object at the scene root and is marked as a task.
            var pm = UI.Node("PageManager").AddComponent<PageManager>();
            pm.IsTask = true;
            var canvas = UI.Canvas("Game_canvas");
            var zoomHolder = UI.Fill("ZoomHolder", canvas.transform);
            var zoomBox = UI.Fill("ZoomBox", zoomHolder);
            // A graphic is added to the zoom box, but its raycasts are off, so it takes no pointer
            // presses.
            zoomBox.gameObject.AddComponent<NonDrawingGraphic>().raycastTarget = false;
            zoomBox.gameObject.AddComponent<DraggableZoom>();
            zoomBox.gameObject.AddComponent<AddZoomScrollTrigger>();
            var area = pm.ScrollAreaRect = UI.Fill("ScrollArea", zoomBox);
            var view = UI.Fill("ScrollView", area);
            var scroll = view.gameObject.AddComponent<ScrollRect>();
            // The content is a fixed 1920×1000. The module fills it, and the draw area is created
            // after the module so it is drawn on top.
            var content = UI.Rect("Content", view, 1920, 1000);
            scroll.content = content;
            scroll.viewport = view;
            var module = UI.Fill("Module", content);
            module.gameObject.AddComponent<BlankLogic>();
            UI.Text("Title", module, title).raycastTarget = false;
            pm.ModuleOfTask = module.gameObject;
            var drawArea = UI.RawImage("DrawAreaScrolable", content, 1920, 1000);
            // The draw surface ignores raycasts, so presses reach the module text beneath it.
            drawArea.raycastTarget = false;
            drawArea.gameObject.AddComponent<DrawSurface2>();
            pm.DrawAreaScrolable = drawArea.gameObject;
            pm.GoUpCaption = "Module 1";
            // The bar's children are Track, Arrows and Scrollbar at indices 0, 1 and 2. The
            // Scrollbar is the one linked to the scroll view.
            var bar = UI.Rect("GameCanvasScrollBar", canvas.transform, 30, 1080);
            UI.Rect("Track", bar, 30, 1080);
            UI.Rect("Arrows", bar, 30, 1080);
            scroll.verticalScrollbar = UI.Add<Scrollbar>("Scrollbar", bar, 30, 1080);
            pm.GameCanvasScrollBar = bar.gameObject;
        }
    }
}
