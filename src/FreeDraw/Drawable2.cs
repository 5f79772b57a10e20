/*
 * Lets the user paint with pen, marker and eraser onto two textures, a scrollable board (area 0)
 * and a notepad page (area 2), and drag out rectangular hide, peek, text and link panels over
 * them, with a ten-slot undo history for painting. CalculateDimentions must finish first: it
 * builds both textures, their sizes and the first undo snapshot. A press goes to BrushDown, which
 * picks the target texture from the panel id, resets the per-stroke state and starts the Draw
 * coroutine. Draw maps each mouse sample to texture pixels through CalculateSuperPosition and
 * passes it to whichever method current_brush holds. Pixel brushes copy the texture into
 * cur_colors, stamp squares into that copy and write it back in ApplyMarkedPixelChanges. BrushUp
 * stops the coroutine, stores an undo snapshot for paint tools, and keeps or destroys the panel
 * the stroke created.
 */
using System.Collections;
using System.Collections.Generic;
using Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace FreeDraw
{
    public class Drawable2 : MonoBehaviour
    {
        /// <summary>
        /// Signature shared by every brush; the position it receives is already in texture pixel
        /// coordinates, as produced by CalculateSuperPosition.
        /// </summary>
        public delegate void Brush_Function(Vector2 world_position);

        public bool Reset_Canvas_On_Play = true;
        /// <summary>
        /// Null means no tool is selected: Draw then stops its own coroutine, and BrushDown only
        /// closes panels and deselects without starting a stroke.
        /// </summary>
        public Brush_Function current_brush;
        /// <summary>
        /// Fully transparent colour used to fill new and reset textures.
        /// </summary>
        private Color32 empty = new Color(0, 0, 0, 0);

        public LayerMask Drawing_Layers;
        public List<Color> Colors = new List<Color>();
        /// <summary>
        /// Lookup tables indexed by SetDrawSize; an index outside the list throws before anything
        /// is saved.
        /// </summary>
        public List<int> PenSizes = new List<int>();
        public List<int> MarkerSizes = new List<int>();

        public int PenSize = 3;
        public int MarkerSize = 3;
        public int EraserSize = 3;

        public DrawTools SelectedDrawTool = DrawTools.Pen;

        /// <summary>
        /// Set to the instance in Awake, so it refers to the last Drawable2 that woke.
        /// </summary>
        public static Drawable2 drawable;
        /// <summary>
        /// Texture the pixel brushes write to. BrushDown points it at scrollableTexture for panel 0
        /// or notePadTexture for panel 2; any other id leaves the previous one in place.
        /// </summary>
        public Texture2D drawable_texture;
        public WhiteboardInteraction whiteboardInteraction;

        /// <summary>
        /// Last sampled position of the current stroke, where ColourBetween starts the next
        /// segment; Draw also overwrites it after each brush call.
        /// </summary>
        public Vector2 previous_drag_position;
        Color[] clean_colours_array;
        Color transparent;
        /// <summary>
        /// Working copy of drawable_texture's pixels in row-major order, index y * width + x.
        /// Brushes reload it at every sample, mark pixels into it, then upload it with
        /// ApplyMarkedPixelChanges.
        /// </summary>
        Color32[] cur_colors;
        public bool mouse_was_previously_held_down = false;
        public bool no_drawing_on_current_drag = false;
        public Transform Game_canvas;
        public float pixelWidth;
        public float pixelHeight;
        /// <summary>
        /// True at the start of every stroke (set in BrushDown), so the first sample stamps a
        /// single square or creates the panel; each brush clears it on that first sample.
        /// </summary>
        public bool firstDraw = true;
        public float multiplierZ = 1;
        /// <summary>
        /// Row of the marker's first sample; every later marker sample is forced onto this row, so
        /// a marker stroke stays horizontal.
        /// </summary>
        public float eternalY;

        /// <summary>
        /// Index of the newest snapshot in undoStepsScrollable; the snapshot on screen is at
        /// stepsTaken_main - undoCounter_main.
        /// </summary>
        public int stepsTaken_main = 0;
        /// <summary>
        /// How many steps have been undone and can still be redone; a new stroke resets it to zero.
        /// </summary>
        public int undoCounter_main = 0;

        public UnityEngine.Vector2 mouse_world_position;

        public static Color Pen_Colour = Color.red;
        public Color PenColor = Color.red;
        public Color MarkerColor = Color.yellow;
        public Color TextColor = Color.black;
        public Texture2D markerTexture;
        Color[] AllTheMarkerTextureColors;

        public static int Pen_Width = 3;

        /// <summary>
        /// Panel corners in anchored UI coordinates, with y negated (see HidePanelBrush);
        /// ResizePanel derives the size from the difference between them.
        /// </summary>
        public Vector2 RectangleStartingPoint;
        public Vector2 RectangleEndingPoint;

        public GameObject HidePanelPrefab;
        public GameObject PeekPanelPrefab;
        public GameObject TextPanelPrefab;
        public GameObject WWWLinkPrefab;
        /// <summary>
        /// Panel created by the current stroke; BrushUp reads its size to decide whether to keep
        /// it.
        /// </summary>
        GameObject myPanel;
        public Transform hidePanelContainer;

        public DrawTextController drawTextController;
        public ChangeTheCursorWhenExitingTheWhiteboardPanel changeTheCursorWhenExiting;

        public Scrollbar ScrollBar1;
        public RectTransform ScrollAreaRect;
        /// <summary>
        /// 0 selects the scrollable board and 2 the notepad in every texture branch;
        /// PenEnteredNewArea treats -1 as no area.
        /// </summary>
        public int ActiveDrawingArea = 0;

        /// <summary>
        /// Handle to the running Draw coroutine, kept so that BrushDown, BrushUp and Draw itself
        /// can stop it.
        /// </summary>
        IEnumerator DrawCoroutine;
        /// <summary>
        /// Set at the start of every stroke with a brush; cleared only by ResetCanvas(-1) and
        /// EraseAllMain.
        /// </summary>
        public bool weNeedToSaveTempCanvas = false;
        public bool containerDimentionsCalculated = false;

        public Vector2 staticRect;
        public Vector2 scrollableRect;
        public Vector2 notepadRect;

        public Texture2D scrollableTexture;
        public Texture2D notePadTexture;
        public RawImage scrollableRawImage;
        public RawImage notepadRawImage;

        float screenAspectRatio;
        float multiplierX;
        float multiplierY;
        float canvasAdjustedHeight;
        /// <summary>
        /// Ten snapshot slots. Slot 0 holds the blank canvas stored by CalculateDimentions, and
        /// BrushUp never lets the step index pass 9.
        /// </summary>
        public Color32[][] undoStepsScrollable = new Color32[10][];
        public Color32[][] undoStepsStatic = new Color32[10][];

        /// <summary>
        /// Per-page undo state for the notepad, using the same rules as stepsTaken_main and
        /// undoCounter_main.
        /// </summary>
        public class NotepadBlocks
        {
            public int stepsTaken = 0;
            public int undoCounter = 0;
            public Color32[][] undoStepsNotePadColor = new Color32[10][];
        }

        /// <summary>
        /// Indexed by notePadManager.pageIndex - 1; CalculateDimentions creates only element 0.
        /// </summary>
        public NotepadBlocks[] notepadBlocks = new NotepadBlocks[10];

        public Image undoButton;
        public Image redoButton;
        Color dimmedWhite = new Color(1, 1, 1, .5f);

        public NotePadManager notePadManager;
        public bool CalculatingDimentions = false;

        /// <summary>
        /// Pen brush driven by the static Pen_Width and Pen_Colour. It detects the start of a
        /// stroke by a zero previous position instead of firstDraw, so a real sample at (0,0) would
        /// also restart the line.
        /// </summary>
        public void BrushTemplate(Vector2 world_position)
        {
            Vector2 pixel_pos = world_position;

            if (ActiveDrawingArea == 0)
            {
                cur_colors = drawable_texture.GetPixels32();
            }
            else
            {
                cur_colors = drawable_texture.GetPixels32();
            }

            if (previous_drag_position == Vector2.zero)
            {
                MarkPixelsToColour(pixel_pos, Pen_Width, Pen_Colour);
            }
            else
            {
                ColourBetween(previous_drag_position, pixel_pos, Pen_Width, Pen_Colour);
            }

            ApplyMarkedPixelChanges();

            previous_drag_position = pixel_pos;
        }

        public void NullBrush(Vector2 SuperPosition)
        {
            //do nothing
        }

        /// <summary>
        /// The first sample stamps a square reaching PenSize pixels each way (PenSize 3 gives 7x7);
        /// later samples fill the segment from the previous sample. Pixels are reloaded on every
        /// call, so changes made elsewhere since the last sample are kept.
        /// </summary>
        public void PenBrush(Vector2 SuperPosition)
        {
            cur_colors = drawable_texture.GetPixels32();

            if (firstDraw)
            {
                firstDraw = false;
                MarkPixelsToColour(SuperPosition, PenSize, PenColor);

            }
            else
                ColourBetween(previous_drag_position, SuperPosition, PenSize, PenColor);

            ApplyMarkedPixelChanges();

            previous_drag_position = SuperPosition;
        }

        /// <summary>
        /// Same path as the pen but writes Color.clear, setting alpha to zero in the stamped
        /// squares.
        /// </summary>
        public void ErasorBrush(Vector2 SuperPosition)
        {
            cur_colors = drawable_texture.GetPixels32();

            if (firstDraw)
            {
                firstDraw = false;
                MarkPixelsToColour(SuperPosition, EraserSize, Color.clear);
            }
            else
                ColourBetween(previous_drag_position, SuperPosition, EraserSize, Color.clear);

            ApplyMarkedPixelChanges();

            previous_drag_position = SuperPosition;
        }

        /// <summary>
        /// Example: a first sample at (400,250) sets eternalY to 250; a later sample at (450,270)
        /// is moved to (450,250), and FillInLine fills the columns from the previous x to 450.
        /// Because MarkPixelToChange assigns the colour, the half-transparent marker replaces
        /// pixels instead of blending over them.
        /// </summary>
        public void MarkerBrush(Vector2 SuperPosition)
        {
            cur_colors = drawable_texture.GetPixels32();

            if (firstDraw)
            {
                firstDraw = false;
                MarkPixelsToColour(SuperPosition, MarkerSize, MarkerColor);
                // Recorded only on the first sample, so the whole stroke keeps this row.
                eternalY = SuperPosition.y;
            }
            else
            {
                SuperPosition.y = eternalY;
                FillInLine(previous_drag_position, SuperPosition, MarkerSize, MarkerColor);
            }

            ApplyMarkedPixelChanges();

            previous_drag_position = SuperPosition;
        }

        /// <summary>
        /// The first sample creates the panel under the active area's raw image; every later sample
        /// moves the end corner and resizes the panel. Area 1 is handled only on later samples.
        /// </summary>
        public void HidePanelBrush(Vector2 SuperPosition)
        {
            if (firstDraw)
            {
                firstDraw = false;

                if(ActiveDrawingArea == 0)
                {
                    myPanel = Instantiate(HidePanelPrefab, scrollableRawImage.transform);
                    // Texture y counts up from the bottom, while the panel is placed from the top
                    // downward. Example: with scrollableRect.y 2000 and y 1500, the anchored y is
                    // -(2000 - 1500) = -500.
                    RectangleStartingPoint = new Vector2(SuperPosition.x, -(scrollableRect.y - SuperPosition.y));
                }
                else if(ActiveDrawingArea == 2)
                {
                    myPanel = Instantiate(HidePanelPrefab, notepadRawImage.transform);
                    RectangleStartingPoint = new Vector2(SuperPosition.x , -(notepadRect.y - SuperPosition.y));
                }

                myPanel.name = "HidePanel";
                // Recorded as the selection so whiteboardInteraction can act on the new panel.
                whiteboardInteraction.SelectedHidePanel = myPanel;

                myPanel.GetComponent<RectTransform>().anchoredPosition = RectangleStartingPoint;
                RectangleEndingPoint = RectangleStartingPoint;
            }
            else
            {
                if (ActiveDrawingArea == 0)
                {
                    RectangleEndingPoint = new Vector2(SuperPosition.x, -(scrollableRect.y - SuperPosition.y));
                }
                else if(ActiveDrawingArea == 1)
                {
                    RectangleEndingPoint = new Vector2(SuperPosition.x, -(staticRect.y - SuperPosition.y));
                }
                else if (ActiveDrawingArea == 2)
                {
                    RectangleEndingPoint = new Vector2(SuperPosition.x, -(notepadRect.y - SuperPosition.y));
                }

                // Child 3 of the panel is the dragger that gets moved to the growing corner.
                ResizePanel(myPanel, 3);
            }
        }

        /// <summary>
        /// Same shape as HidePanelBrush but handles only areas 0 and 2; in any other area nothing
        /// is created or resized.
        /// </summary>
        public void PeekPanelBrush(Vector2 SuperPosition)
        {
            if (firstDraw)
            {
                firstDraw = false;

                if (ActiveDrawingArea == 0)
                {
                    myPanel = Instantiate(PeekPanelPrefab, scrollableRawImage.transform);
                    RectangleStartingPoint = new Vector2(SuperPosition.x, -(scrollableRect.y - SuperPosition.y));

                    myPanel.name = "PeekPanel";
                    whiteboardInteraction.SelectedPeekPanel = myPanel;

                    myPanel.GetComponent<RectTransform>().anchoredPosition = RectangleStartingPoint;
                    RectangleEndingPoint = RectangleStartingPoint;
                }
                else if(ActiveDrawingArea == 2)
                {
                    myPanel = Instantiate(PeekPanelPrefab, notepadRawImage.transform);
                    RectangleStartingPoint = new Vector2(SuperPosition.x , -(notepadRect.y - SuperPosition.y));

                    myPanel.name = "PeekPanel";
                    whiteboardInteraction.SelectedPeekPanel = myPanel;

                    myPanel.GetComponent<RectTransform>().anchoredPosition = RectangleStartingPoint;
                    RectangleEndingPoint = RectangleStartingPoint;
                }
            }
            else if (ActiveDrawingArea == 0)
            {
                RectangleEndingPoint = new Vector2(SuperPosition.x, -(scrollableRect.y - SuperPosition.y));
                ResizePanel(myPanel, 3);
            }
            else if (ActiveDrawingArea == 2)
            {
                RectangleEndingPoint = new Vector2(SuperPosition.x, -(notepadRect.y - SuperPosition.y));
                ResizePanel(myPanel, 3);
            }
        }

        /// <summary>
        /// Like HidePanelBrush, but it also hands the panel's label (child 0) and input field
        /// (child 1) to drawTextController, and applies any font size saved under "fontSize".
        /// </summary>
        public void TextPanelBrush(Vector2 SuperPosition)
        {
            if (firstDraw)
            {
                firstDraw = false;

                if (ActiveDrawingArea == 0)
                {

                    myPanel = Instantiate(TextPanelPrefab, scrollableRawImage.transform);
                    RectangleStartingPoint = new Vector2(SuperPosition.x, -(scrollableRect.y - SuperPosition.y));
                }
                else if (ActiveDrawingArea == 2)
                {
                    myPanel = Instantiate(TextPanelPrefab, notepadRawImage.transform);
                    RectangleStartingPoint = new Vector2(SuperPosition.x , -(notepadRect.y - SuperPosition.y));
                }

                myPanel.name = "TextPanel";
                whiteboardInteraction.SelectedTextPanel = myPanel;

                myPanel.GetComponent<RectTransform>().anchoredPosition = RectangleStartingPoint;
                RectangleEndingPoint = RectangleStartingPoint;

                drawTextController.myText = myPanel.transform.GetChild(0).GetComponent<TMP_Text>();
                drawTextController.myInput = myPanel.transform.GetChild(1).GetComponent<TMP_InputField>();

                if (PlayerPrefs.HasKey("fontSize"))
                {
                    myPanel.transform.GetChild(1).GetComponent<TMP_InputField>().pointSize = PlayerPrefs.GetInt("fontSize");
                    myPanel.transform.GetChild(0).GetComponent<TMP_Text>().fontSize = PlayerPrefs.GetInt("fontSize");
                }
            }
            else
            {
                if (ActiveDrawingArea == 0)
                {
                    RectangleEndingPoint = new Vector2(SuperPosition.x , -(scrollableRect.y - SuperPosition.y));
                }
                else if (ActiveDrawingArea == 1)
                {
                    RectangleEndingPoint = new Vector2(SuperPosition.x , -(staticRect.y - SuperPosition.y));
                }
                else if (ActiveDrawingArea == 2)
                {
                    RectangleEndingPoint = new Vector2(SuperPosition.x , -(notepadRect.y - SuperPosition.y));
                }

                ResizePanel(myPanel, 3);
            }
        }

        /// <summary>
        /// Acts only on the first sample: it places a link button 50 units left of the cursor,
        /// selects it with the highlighted sprite and shows its address. Later samples in the same
        /// stroke do nothing.
        /// </summary>
        public void WWWBrush(Vector2 SuperPosition)
        {
            if (firstDraw)
            {
                firstDraw = false;
                if (ActiveDrawingArea == 0)
                {
                    myPanel = Instantiate(WWWLinkPrefab, scrollableRawImage.transform);
                    myPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(SuperPosition.x - 50, -(scrollableRect.y - SuperPosition.y));
                }
                else if (ActiveDrawingArea == 2)
                {
                    myPanel = Instantiate(WWWLinkPrefab, notepadRawImage.transform);
                    myPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(SuperPosition.x -50, -(notepadRect.y - SuperPosition.y));
                }

                myPanel.name = "WWWLink";
                whiteboardInteraction.NewSelectedWebButton(myPanel.GetComponent<WWWDrawButton>());
                whiteboardInteraction.SelectedWebButton.GetComponent<Image>().sprite = whiteboardInteraction.SelectedWebButton.highlighted;
                whiteboardInteraction.UpdateTheWebAddressInWindow(myPanel.GetComponent<WWWDrawButton>().WebAddressString);
            }
        }

        /// <summary>
        /// Width is end.x - start.x and height is start.y - end.y, so dragging right and down gives
        /// a positive size. Example: start (100,-500) and end (300,-650) give a size of (200,150),
        /// and the dragger moves to (200,-150). Dragging left or up gives a negative size, which
        /// fails BrushUp's minimum-size checks.
        /// </summary>
        void ResizePanel(GameObject myPanel, int draggerIndex)
        {
            myPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(RectangleEndingPoint.x - RectangleStartingPoint.x, RectangleStartingPoint.y - RectangleEndingPoint.y);
            myPanel.transform.GetChild(draggerIndex).GetComponent<RectTransform>().anchoredPosition = myPanel.GetComponent<RectTransform>().sizeDelta * new Vector2(1, -1);
        }

        /// <summary>
        /// Fills a band from eternalY - size up to eternalY + size - 1 across the columns between
        /// the two x values, in either order; the y of both positions is ignored. Example: eternalY
        /// 250, size 3 and x from 400 to 450 mark rows 247 to 252 and columns 400 to 449.
        /// </summary>
        void FillInLine(Vector2 previous_drag_position, Vector2 superPosition, int selectedBrushSize, Color selectedColor)
        {
            int yMax = (int)eternalY + selectedBrushSize;
            int yMin = (int)eternalY - selectedBrushSize;

            if (previous_drag_position.x < superPosition.x)
            {
                for (int y = yMin; y < yMax; y++)
                {
                    for (int x = (int)previous_drag_position.x; x < superPosition.x; x++)
                    {
                        MarkPixelToChange(x, y, selectedColor);
                    }
                }
            }
            else
            {
                for (int y = yMin; y < yMax; y++)
                {
                    for (int x = (int)superPosition.x; x < (int)previous_drag_position.x; x++)
                    {
                        MarkPixelToChange(x, y, selectedColor);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the chosen entry from the size lists into the tool's size and saves it in
        /// PlayerPrefs; the eraser reads its size from MarkerSizes. Any other tool changes nothing,
        /// but the last open panel is still closed.
        /// </summary>
        public void SetDrawSize(DrawTools drawTool, int sizeIndex)
        {
            switch (drawTool)
            {
                case DrawTools.Pen:
                    PenSize = PenSizes[sizeIndex];
                    PlayerPrefs.SetInt("PenSize", PenSize);

                    break;

                case DrawTools.Marker:
                    MarkerSize = MarkerSizes[sizeIndex];
                    PlayerPrefs.SetInt("MarkerSize", MarkerSize);

                    break;

                case DrawTools.Eraser:
                    EraserSize = MarkerSizes[sizeIndex];
                    PlayerPrefs.SetInt("EraserSize", EraserSize);

                    break;
            }

            whiteboardInteraction.CloseLastOpenPanel();
        }

        /// <summary>
        /// Saves only the red, green and blue channels and the palette index. The marker's alpha is
        /// forced to 0.5 and is not saved, and the text colour is not saved at all.
        /// </summary>
        public void SetDrawColor(DrawTools drawTool, Color selectedColor, int index)
        {
            switch (drawTool)
            {
                case DrawTools.Pen:
                    PenColor = selectedColor;

                    PlayerPrefs.SetFloat("PenRed", PenColor.r);
                    PlayerPrefs.SetFloat("PenGreen", PenColor.g);
                    PlayerPrefs.SetFloat("PenBlue", PenColor.b);
                    PlayerPrefs.SetInt("PenColorIndex", index);

                    break;

                case DrawTools.Marker:
                    MarkerColor = selectedColor;
                    MarkerColor.a = .5f;

                    PlayerPrefs.SetFloat("MarkerRed", MarkerColor.r);
                    PlayerPrefs.SetFloat("MarkerGreen", MarkerColor.g);
                    PlayerPrefs.SetFloat("MarkerBlue", MarkerColor.b);
                    PlayerPrefs.SetInt("MarkerColorIndex", index);

                    break;

                case DrawTools.Text:
                    TextColor = selectedColor;

                    break;
            }

            whiteboardInteraction.CloseLastOpenPanel();
        }

        public void SetPenBrush()
        {
            current_brush = PenBrush;
            SelectedDrawTool = DrawTools.Pen;
        }

        /// <summary>
        /// Coroutine that sizes the scroll content, builds both textures and seeds their undo
        /// history over several frames; CalculatingDimentions stays true until the last step.
        /// </summary>
        public IEnumerator CalculateDimentions()
        {
            CalculatingDimentions = true;

            // Runs only when the raw image is shorter than the scroll area. The bottom offset is
            // then set from that shortfall, plus 62 more when the whiteboard panel is hidden.
            if (scrollableRawImage.GetComponent<RectTransform>().rect.height - ScrollAreaRect.rect.height < 0)
            {
                if (SceneDetails.isWhiteboardPanelVisible)
                {
                    scrollableRawImage.GetComponent<RectTransform>().offsetMin = new Vector2(scrollableRawImage.GetComponent<RectTransform>().offsetMin.x, scrollableRawImage.GetComponent<RectTransform>().rect.height - ScrollAreaRect.rect.height + 0);
                }
                else
                {
                    scrollableRawImage.GetComponent<RectTransform>().offsetMin = new Vector2(scrollableRawImage.GetComponent<RectTransform>().offsetMin.x, scrollableRawImage.GetComponent<RectTransform>().rect.height - ScrollAreaRect.rect.height + 62);
                }
            }


            // The width is fixed at the 1920-unit reference width; the height follows the raw
            // image after the adjustment above.
            scrollableRect = new Vector2(1920, scrollableRawImage.GetComponent<RectTransform>().rect.height);
            yield return null;

            CalculateScreenVariablesForThisBrushStroke();

            // Example: on a 1920x1080 screen canvasAdjustedHeight is 1080, so the notepad becomes
            // 1720x840.
            notepadRect =  new Vector2(1720, (canvasAdjustedHeight - 240)) ;
            scrollableTexture = new Texture2D(1920, (int)scrollableRect.y, TextureFormat.RGBA32, false);
            scrollableTexture.name = "ScrollableTex";

            Color32[] resetColorsScrollable = new Color32[scrollableTexture.width * scrollableTexture.height];
            resetColorsScrollable.Fill(new Color32[] { empty });
            scrollableTexture.SetPixels32(resetColorsScrollable);
            scrollableTexture.Apply();


            yield return null;

            notePadTexture = new Texture2D(1720, (int)notepadRect.y, TextureFormat.RGBA32, false);
            notePadTexture.name = "NotepadTex";

            Color32[] resetColorsNotePad = new Color32[notePadTexture.width * notePadTexture.height];
            resetColorsNotePad.Fill(new Color32[] { empty });
            notePadTexture.SetPixels32(resetColorsNotePad);
            notePadTexture.Apply();

            // Slot 0 of each history holds the blank image, so undoing back to step 0 shows an
            // empty canvas.
            undoStepsScrollable[0] = scrollableTexture.GetPixels32();
            // Only page 1's block is created here; the undo and redo paths index the block for the
            // current page.
            notepadBlocks[0] = new NotepadBlocks();
            notepadBlocks[0].undoStepsNotePadColor[0] = notePadTexture.GetPixels32();

            yield return null;
            CalculatingDimentions = false;
        }

        /// <summary>
        /// Kept apart from CalculateDimentions so the caller can assign the textures once that
        /// coroutine has finished.
        /// </summary>
        public void PassTheTexturesToRawImages()
        {
            scrollableRawImage.texture = scrollableTexture;
            notepadRawImage.texture = notePadTexture;
        }

        /// <summary>
        /// Replaces notePadTexture with a new texture sized from the current screen, fills it with
        /// the empty colour and returns it. The field and the caller then share the same texture
        /// object.
        /// </summary>
        public Texture2D CalculateAndReturnNotePadTexture()
        {
            CalculateScreenVariablesForThisBrushStroke();

            notepadRect = new Vector2(1720, (canvasAdjustedHeight - 240));
            notePadTexture = new Texture2D(1720, (int)notepadRect.y, TextureFormat.RGBA32, false);

            Color32[] resetColorsNotePad = new Color32[notePadTexture.width * notePadTexture.height];
            resetColorsNotePad.Fill(new Color32[] { empty });
            notePadTexture.SetPixels32(resetColorsNotePad);

            return notePadTexture;
        }

        public void SetMarker()
        {
            current_brush = MarkerBrush;
            SelectedDrawTool = DrawTools.Marker;
        }

        public void SetErasor()
        {
            current_brush = ErasorBrush;
            SelectedDrawTool = DrawTools.Eraser;
        }

        public void SetHidePanel()
        {
            current_brush = HidePanelBrush;
            SelectedDrawTool = DrawTools.HidePanel;
        }

        public void SetPeekPanel()
        {
            current_brush = PeekPanelBrush;
            SelectedDrawTool = DrawTools.PeakPanel;
        }

        public void SetTextPanel()
        {
            current_brush = TextPanelBrush;
            SelectedDrawTool = DrawTools.Text;
        }

        public void SetWWWLink()
        {
            current_brush = WWWBrush;
            SelectedDrawTool = DrawTools.WWWLink;
        }

        /// <summary>
        /// Chooses the sample interval once per stroke from the frame rate at its start. Example: a
        /// deltaTime of 0.016 is 62.5 fps, above 40, so it waits 0.001 s, in practice about one
        /// frame; slower frame rates sample every 0.1 s. It loops until BrushUp, the next BrushDown
        /// or a null brush stops it.
        /// </summary>
        public IEnumerator Draw(int PanelID)
        {
            WaitForSeconds sampleInterval;

            if ((1 / Time.deltaTime) > 40)
            {
                sampleInterval = new WaitForSeconds(.001f);
            }
            else
            {
                sampleInterval = new WaitForSeconds(.1f);
            }

            while (true)
            {
                var SuperPosition = CalculateSuperPosition(Input.mousePosition, PanelID);

                if (current_brush == null)
                {
                    // StopCoroutine on its own handle; the yield below is still reached on this
                    // pass.
                    StopCoroutine(DrawCoroutine);
                }
                else
                {
                    current_brush(SuperPosition);

                    previous_drag_position = SuperPosition;
                    mouse_was_previously_held_down = true;
                }

                yield return sampleInterval;
            }
        }

        /// <summary>
        /// Scales screen pixels to the 1920-wide reference space with the factors from
        /// CalculateScreenVariablesForThisBrushStroke, then subtracts a fixed offset for each
        /// panel. Example: on a 1920x1080 screen with the scrollbar at 0, the mouse at (960,600)
        /// maps to (960,475.5). Ids other than 0 and 2 give (-1,-1).
        /// </summary>
        Vector2 CalculateSuperPosition(Vector3 mousePosition, int PanelID)
        {
            if (PanelID == 0)
            {
                float xComponent = mousePosition.x * multiplierX;
                float yComponent = (mousePosition.y * multiplierY) - 124.5f;

                // Adds the scrolled distance: the scrollbar value times the amount by which the
                // content is taller than the viewport. Example: value 1 with 2000 and 900 high
                // adds 1100.
                yComponent += ScrollBar1.value * (scrollableRawImage.GetComponent<RectTransform>().rect.height - ScrollAreaRect.rect.height);

                // The z of 1 is dropped by the conversion to the Vector2 return type.
                return new Vector3(xComponent, yComponent, 1);
            }
            else if (PanelID == 2)
            {
                float xComponent = (mousePosition.x * multiplierX) - 100f;
                float yComponent = (mousePosition.y * multiplierY) - 140f;

                return new Vector3(xComponent, yComponent, 1);
            }
            else
            { 
                return new Vector3(-1,-1,-1);
            }
        }

        /// <summary>
        /// A right or middle press returns before anything changes. count is only logged and has no
        /// effect on drawing.
        /// </summary>
        public void BrushDown(int PanelID)
        {
            int count = 0;

            if (Input.GetMouseButtonDown(0))
            {
                count++;
            }
            if (Input.GetMouseButtonDown(1))
            {
                count++;
            }
            if (Input.GetMouseButtonDown(2))
            {
                count++;
            }

            if(Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2))
            {
                return;
            }

            ActiveDrawingArea = PanelID;

            if (PanelID == 0)
            { 
                drawable_texture = scrollableTexture;
            }
            else if (PanelID == 2)
            {
                drawable_texture = notePadTexture;
            }

            // Both branches close the last open panel and deselect. Only with a brush does it go
            // on to reset the stroke and start drawing.
            if (current_brush == null)
            { 
                whiteboardInteraction.CloseLastOpenPanel(false);
                whiteboardInteraction.DeselectAll();
            }
            else
            {
                whiteboardInteraction.CloseLastOpenPanel(false);
                whiteboardInteraction.DeselectAll();

                if (whiteboardInteraction.SelectedTextPanel)
                {
                    whiteboardInteraction.SelectedTextPanel.GetComponent<DeactivateTextPanelContols>().DeSelect();
                    whiteboardInteraction.CloseLastOpenPanel(false);
                    whiteboardInteraction.SelectedTextPanel = null;
                }

                weNeedToSaveTempCanvas = true;
                cur_colors = drawable_texture.GetPixels32();
                // Clears the stroke state so the brushes treat the next sample as a new start and
                // don't join it to the last stroke.
                previous_drag_position = Vector2.zero;
                firstDraw = true;

                // Tests whether the button is held, not just pressed, so a call from
                // PenEnteredNewArea in the middle of a drag still starts drawing.
                if (!Input.GetMouseButton(0)) return;

                if (DrawCoroutine != null)
                {
                    StopCoroutine(DrawCoroutine);
                }

                DrawCoroutine = Draw(PanelID);

                // Recomputed for every stroke, so a change of window size is picked up before the
                // first sample is mapped.
                CalculateScreenVariablesForThisBrushStroke();
                StartCoroutine(DrawCoroutine);
            }

            Debug.Log(count);
        }

        /// <summary>
        /// Maps the screen onto a canvas 1920 units wide whose height keeps the screen's aspect
        /// ratio. Example: at 1280x720, multiplierX is 1.5, canvasAdjustedHeight is 1080 and
        /// multiplierY is 1.5; at 1920x1200, the height is 1200 and both factors are 1.
        /// </summary>
        void CalculateScreenVariablesForThisBrushStroke()
        {
            screenAspectRatio = (float)Screen.width / (float)Screen.height;
            multiplierX = 1920f / Screen.width;
            canvasAdjustedHeight = 1920 / screenAspectRatio;
            multiplierY = canvasAdjustedHeight / Screen.height;
        }

        /// <summary>
        /// Builds a texture as wide as the screen and as tall as this object's RectTransform,
        /// encodes it as PNG, frees the texture and writes SavedScreen.png under
        /// Application.dataPath.
        /// </summary>
        public void CreateImage()
        {
            Texture2D tex = new Texture2D(Screen.width, (int)GetComponent<RectTransform>().sizeDelta.y, TextureFormat.RGBA32, false);

            Color32[] tempShow = (tex.GetPixels32());

            for (int i = 0; i < tempShow.Length; i++)
            {
                tempShow[i] = Color.red;
            }

            tex.Apply();

            byte[] bytes;
            bytes = tex.EncodeToPNG();
            Destroy(tex);

            System.IO.File.WriteAllBytes(Application.dataPath + "/SavedScreen.png", bytes);
        }

        /// <summary>
        /// Stops the sampling coroutine and clears the drag flags. Pen, marker and eraser strokes
        /// then store an undo snapshot of the visible area, and panel tools keep or discard the
        /// panel they created.
        /// </summary>
        public void BrushUp()
        {
            if (DrawCoroutine != null)
            {
                StopCoroutine(DrawCoroutine);
            }

            no_drawing_on_current_drag = false;
            mouse_was_previously_held_down = false;

            //save Undo steps here
            if(current_brush == PenBrush || current_brush == MarkerBrush || current_brush == ErasorBrush)
            {
                // The notepad's history is chosen when its canvas is enabled; otherwise the
                // scrollable board's history is used.
                if (whiteboardInteraction.NotePadCanvas.enabled == true)
                {
                    int i = notePadManager.pageIndex - 1;

                    // Room remains or undone slots are free, so store the snapshot in the next slot.
                    if (notepadBlocks[i].stepsTaken < 9 || notepadBlocks[i].undoCounter > 0)
                    {
                        // Example: stepsTaken 3 with undoCounter 1 becomes 4, then 3, and the new
                        // snapshot overwrites slot 3, discarding the undone step. With nothing
                        // undone, 2 becomes 3 and the snapshot goes into slot 3.
                        notepadBlocks[i].stepsTaken++;

                        if (notepadBlocks[i].stepsTaken == 1)
                        {
                            undoButton.raycastTarget = true;
                            undoButton.color = Color.white;
                        }

                        // Any new stroke discards the redo history, so redo is dimmed and stops
                        // receiving clicks.
                        redoButton.raycastTarget = false;
                        redoButton.color = dimmedWhite;

                        notepadBlocks[i].stepsTaken -= notepadBlocks[i].undoCounter;

                        if (notepadBlocks[i].stepsTaken == 1)
                        {
                            undoButton.raycastTarget = true;
                            undoButton.color = Color.white;
                        }

                        notepadBlocks[i].undoCounter = 0;
                        notepadBlocks[i].undoStepsNotePadColor[notepadBlocks[i].stepsTaken] = notePadTexture.GetPixels32();
                    }
                    else
                    {
                        // The history is full (step 9, nothing undone): every slot moves down by
                        // one, dropping the oldest, and the newest snapshot goes into slot 9.
                        for (int j = 0; j < notepadBlocks[i].undoStepsNotePadColor.Length - 1; j++)
                        {
                            notepadBlocks[i].undoStepsNotePadColor[j] = notepadBlocks[i].undoStepsNotePadColor[j + 1];
                        }

                        notepadBlocks[i].undoStepsNotePadColor[notepadBlocks[i].stepsTaken] = notePadTexture.GetPixels32();
                    }
                }
                else
                {
                    // Same slot rules as the notepad branch above, applied to the main board's
                    // counters.
                    if (stepsTaken_main < 9 || undoCounter_main > 0)
                    {
                        stepsTaken_main++;

                        if (stepsTaken_main == 1)
                        {
                            undoButton.raycastTarget = true;
                            undoButton.color = Color.white;
                        }

                        redoButton.raycastTarget = false;
                        redoButton.color = dimmedWhite;

                        stepsTaken_main -= undoCounter_main;

                        if (stepsTaken_main == 1)
                        {
                            undoButton.raycastTarget = true;
                            undoButton.color = Color.white;
                        }

                        undoCounter_main = 0;

                        undoStepsScrollable[stepsTaken_main] = scrollableTexture.GetPixels32();
                    }
                    else
                    {
                        // Shifts the scrollable and static histories together, dropping slot 0 of
                        // each.
                        for (int i = 0; i < undoStepsScrollable.Length - 1; i++)
                        {
                            undoStepsScrollable[i] = undoStepsScrollable[i + 1];
                            undoStepsStatic[i] = undoStepsStatic[i + 1];
                        }

                        undoStepsScrollable[stepsTaken_main] = scrollableTexture.GetPixels32();
                    }
                }
            }

            // A text panel is kept only if it is larger than 100x70. It then gets input focus,
            // shows child 2 and opens panel 2. Unless Left Shift or Left Ctrl is held, the text
            // tool (toolbar child 3) is deselected and the cursor reset. A panel that is too small
            // is destroyed and the text cursor stays.
            if (SelectedDrawTool == DrawTools.Text)
            {
                if (myPanel.GetComponent<RectTransform>().sizeDelta.x > 100 && myPanel.GetComponent<RectTransform>().sizeDelta.y > 70)
                {
                    TMP_InputField myInput = myPanel.transform.GetChild(1).GetComponent<TMP_InputField>();
                    myInput.Select();
                    myInput.ActivateInputField();
                    myPanel.transform.GetChild(2).gameObject.SetActive(true);

                    whiteboardInteraction.OpenPanel(2, true);

                    if (!Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.LeftControl))
                    {
                        transform.GetChild(3).GetComponent<WhiteBoardButton>().ButtonDeselected();
                        whiteboardInteraction.whiteboardCursor = WhiteboardCursors.mouse;
                        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
                        SetBrushToNothing();
                    }
                }
                else
                {
                    Destroy(myPanel);
                    whiteboardInteraction.whiteboardCursor = WhiteboardCursors.text;
                    whiteboardInteraction.ChangeTheCursor();
                }
            }
            else if (SelectedDrawTool == DrawTools.HidePanel)
            {
                // Hide panels must exceed 100x100. Holding Left Shift or Left Ctrl keeps the tool
                // active for another panel; otherwise toolbar child 8 is deselected.
                if (myPanel.GetComponent<RectTransform>().sizeDelta.x > 100 && myPanel.GetComponent<RectTransform>().sizeDelta.y > 100)
                {
                    myPanel.transform.GetChild(2).gameObject.SetActive(true);

                    if (!Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.LeftControl))
                    {
                        transform.GetChild(8).GetComponent<WhiteBoardButton>().ButtonDeselected();

                        whiteboardInteraction.whiteboardCursor = WhiteboardCursors.mouse;
                        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);

                        SelectedDrawTool = DrawTools.None;
                        current_brush = null;
                    }
                }
                else
                {
                    Destroy(myPanel);
                    whiteboardInteraction.whiteboardCursor = WhiteboardCursors.hide;
                    whiteboardInteraction.ChangeTheCursor();
                }
            }
            else if (SelectedDrawTool == DrawTools.PeakPanel)
            {
                // A kept peek panel covers the area outside itself and makes its own image clear.
                // Toolbar child 9 is deselected unless Shift or Ctrl is held.
                if (myPanel.GetComponent<RectTransform>().sizeDelta.x > 100 && myPanel.GetComponent<RectTransform>().sizeDelta.y > 100)
                {
                    myPanel.transform.GetChild(2).gameObject.SetActive(true);

                    if (!Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.LeftControl))
                    {
                        myPanel.GetComponent<PeekCoverScreen>().CoverNonPeekArea();
                        myPanel.GetComponent<Image>().color = Color.clear;
                        transform.GetChild(9).GetComponent<WhiteBoardButton>().ButtonDeselected();
                        whiteboardInteraction.whiteboardCursor = WhiteboardCursors.mouse;
                        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);

                        SetBrushToNothing();
                    }
                }
                else
                {
                    Destroy(myPanel);
                    whiteboardInteraction.whiteboardCursor = WhiteboardCursors.peek;
                    whiteboardInteraction.ChangeTheCursor();
                }
            }
            else if (SelectedDrawTool == DrawTools.WWWLink)
            {
                // Opens panel 6 for the link without any size check, since the link brush places a
                // fixed button.
                whiteboardInteraction.OpenPanel(6, true);

                if (!Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.LeftControl))
                {
                    transform.GetChild(16).GetComponent<WhiteBoardButton>().ButtonDeselected();
                    whiteboardInteraction.whiteboardCursor = WhiteboardCursors.mouse;
                    Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);

                    SetBrushToNothing();
                }
            }
        }

        /// <summary>
        /// Steps by 1/distance, so the squares are about one pixel apart along the segment.
        /// Example: from (0,0) to (10,0) the step is 0.1, giving about 11 stamps. With zero
        /// distance the step is infinite: one stamp at lerp 0, then the loop ends.
        /// </summary>
        public void ColourBetween(Vector2 start_point, Vector2 end_point, int width, Color color)
        {
            float distance = Vector2.Distance(start_point, end_point);
            Vector2 direction = (start_point - end_point).normalized;

            Vector2 cur_position = start_point;

            float lerp_steps = 1 / distance;

            for (float lerp = 0; lerp <= 1; lerp += lerp_steps)
            {
                cur_position = Vector2.Lerp(start_point, end_point, lerp);
                MarkPixelsToColour(cur_position, width, color);
            }
        }

        /// <summary>
        /// Marks a square reaching pen_thickness pixels each way. Example: thickness 3 at (10,10)
        /// covers x and y from 7 to 13, 49 pixels. Columns outside the texture are skipped here so
        /// they don't wrap into the next row; rows out of range are dropped by MarkPixelToChange.
        /// </summary>
        public void MarkPixelsToColour(Vector2 center_pixel, int pen_thickness, Color color_of_pen)
        {
            //Figure out how many pixels we need to colour in each direction (x and y)
            int center_x = (int)center_pixel.x;
            int center_y = (int)center_pixel.y;

            for (int x = center_x - pen_thickness; x <= center_x + pen_thickness; x++)
            {
                if (x >= drawable_texture.width || x < 0)
                    continue;

                for (int y = center_y - pen_thickness; y <= center_y + pen_thickness; y++)
                {
                    MarkPixelToChange(x, y, color_of_pen);
                }
            }
        }

        /// <summary>
        /// Checks only the flat index against the whole array, so callers must keep x between 0 and
        /// width - 1 themselves; a y below 0 or at height or above is discarded.
        /// </summary>
        public void MarkPixelToChange(int x, int y, Color color)
        {
            int array_pos = y * drawable_texture.width + x;

            if (array_pos >= cur_colors.Length || array_pos < 0)
                return;

            cur_colors[array_pos] = color;
        }

        /// <summary>
        /// Uploads the working copy and calls Apply so the GPU copy updates, then reassigns the
        /// texture to the active area's raw image.
        /// </summary>
        public void ApplyMarkedPixelChanges()
        {
            drawable_texture.SetPixels32(cur_colors);
            drawable_texture.Apply();

            if (ActiveDrawingArea == 0)
            {
                scrollableRawImage.texture = drawable_texture;
            }
            else if (ActiveDrawingArea == 2)
            {
                notepadRawImage.texture = drawable_texture;
            }
        }

        /// <summary>
        /// Writes straight to the texture with SetPixel and applies it, without going through
        /// cur_colors.
        /// </summary>
        public void ColourPixels(Vector2 center_pixel, int pen_thickness, Color color_of_pen)
        {
            int center_x = (int)center_pixel.x;
            int center_y = (int)center_pixel.y;

            for (int x = center_x - pen_thickness; x <= center_x + pen_thickness; x++)
            {
                for (int y = center_y - pen_thickness; y <= center_y + pen_thickness; y++)
                {
                    drawable_texture.SetPixel(x, y, color_of_pen);
                }
            }

            drawable_texture.Apply();
        }

        //Quickly sets all pixel colours to 'clear'
        public void ResetCanvas(int whichOne = -1)
        {
            if(whichOne == 0 || whichOne ==-1)
            {
                Color32[] resetColors = new Color32[scrollableTexture.width * scrollableTexture.height];
                resetColors.Fill(new Color32[] { empty });
                scrollableTexture.SetPixels32(resetColors);
                scrollableTexture.Apply();
            }

            if (whichOne == 2 || whichOne == -1)
            {
                Color32[] resetColors = new Color32[notePadTexture.width * notePadTexture.height];
                resetColors.Fill(new Color32[] { empty });
                notePadTexture.SetPixels32(resetColors);
                notePadTexture.Apply();
            }

            if (whichOne == -1)
                weNeedToSaveTempCanvas = false;
        }

        /// <summary>
        /// Registers the static instance and starts with no tool selected.
        /// </summary>
        void Awake()
        {
            drawable = this;
            current_brush = null;
        }

        /// <summary>
        /// Runs while any mouse button is held and the pointer crosses into a different area. A
        /// link being placed is moved under the new area's raw image; any other tool ends the
        /// stroke on the old area and starts a new one on the new area.
        /// </summary>
        public void PenEnteredNewArea(int NewPanelID)
        {
            print("new Area");
            if (Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2))
            {
                if (ActiveDrawingArea != -1 && NewPanelID != ActiveDrawingArea)
                {
                    ActiveDrawingArea = NewPanelID;

                    if (SelectedDrawTool == DrawTools.WWWLink)
                    {
                        if (ActiveDrawingArea == 0)
                        {
                            myPanel.transform.SetParent(scrollableRawImage.transform);
                            return;
                        }
                        else if (ActiveDrawingArea == 2)
                        {
                            myPanel.transform.SetParent(notepadRawImage.transform);
                            return;
                        }
                    }
                    else
                    {
                        BrushUp();
                        BrushDown(NewPanelID);
                    }

                }
            }
        }

        /// <summary>
        /// Steps back one snapshot and shows slot stepsTaken - undoCounter. Example: with
        /// stepsTaken 3, successive undos show slots 2, 1 and 0; at 0 the undo button is dimmed.
        /// The first undo enables redo.
        /// </summary>
        public void UndoPainting()
        {
            if (whiteboardInteraction.NotePadCanvas.enabled == true)
            {
                int i = notePadManager.pageIndex - 1;

                notepadBlocks[i].undoCounter++;

                notePadTexture.SetPixels32(notepadBlocks[i].undoStepsNotePadColor[notepadBlocks[i].stepsTaken - notepadBlocks[i].undoCounter]);
                notePadTexture.Apply();

                if (notepadBlocks[i].stepsTaken - notepadBlocks[i].undoCounter == 0)
                {
                    undoButton.raycastTarget = false;
                    undoButton.color = dimmedWhite;
                }

                if (notepadBlocks[i].undoCounter == 1)
                {
                    redoButton.raycastTarget = true;
                    redoButton.color = undoButton.color = Color.white;
                }
            }
            else
            {
                undoCounter_main++;

                if (stepsTaken_main - undoCounter_main == 0)
                {
                    undoButton.raycastTarget = false;
                    undoButton.color = dimmedWhite;
                }

                scrollableTexture.SetPixels32(undoStepsScrollable[stepsTaken_main - undoCounter_main]);
                scrollableTexture.Apply();

                if (undoCounter_main == 1)
                {
                    redoButton.raycastTarget = true;
                    redoButton.color = undoButton.color = Color.white;
                }
            }
        }

        /// <summary>
        /// Moves forward one snapshot. When undoCounter returns to 0, redo is dimmed. Undo always
        /// ends enabled, because the last lines set it back to white and clickable.
        /// </summary>
        public void RedoPainting()
        {
            if (whiteboardInteraction.NotePadCanvas.enabled == true)
            {
                int i = notePadManager.pageIndex - 1;

                notepadBlocks[i].undoCounter--;

                notePadTexture.SetPixels32(notepadBlocks[i].undoStepsNotePadColor[notepadBlocks[i].stepsTaken - notepadBlocks[i].undoCounter]);
                notePadTexture.Apply();

                if (notepadBlocks[i].undoCounter == 0)
                {
                    redoButton.raycastTarget = false;
                    redoButton.color = undoButton.color = dimmedWhite;
                }
            }
            else
            {
                undoCounter_main--;

                scrollableTexture.SetPixels32(undoStepsScrollable[stepsTaken_main - undoCounter_main]);
                scrollableTexture.Apply();

                if (undoCounter_main == 0)
                {
                    redoButton.raycastTarget = false;
                    redoButton.color = undoButton.color = dimmedWhite;
                }
            }

            undoButton.raycastTarget = true;
            undoButton.color = undoButton.color = Color.white;
        }

        /// <summary>
        /// Clears the board pixels, makes the blank image the only snapshot, zeroes the counters,
        /// dims both buttons, destroys every panel under the scrollable raw image and deselects the
        /// tool.
        /// </summary>
        public void EraseAllMain()
        {
            ResetCanvas(0);
            ResetCanvas(1);

            undoStepsScrollable[0] = scrollableTexture.GetPixels32();

            stepsTaken_main = 0;
            undoCounter_main = 0;

            undoButton.raycastTarget = false;
            undoButton.color = dimmedWhite;

            redoButton.raycastTarget = false;
            redoButton.color = dimmedWhite;

            weNeedToSaveTempCanvas = false;

            for (int i = scrollableRawImage.transform.childCount - 1; i >= 0 ; i--)
            {
                GameObject.Destroy(scrollableRawImage.transform.GetChild(i).gameObject);
            }


            SelectedDrawTool = DrawTools.None;
            current_brush = null;
        }

        /// <summary>
        /// Clears the notepad pixels, resets the notepad manager, closes the open panel, deselects
        /// the tool and dims both undo buttons.
        /// </summary>
        public void EraseAllNotePad()
        {
            ResetCanvas(2);
            notePadManager.ResetNotePad();

            whiteboardInteraction.CloseLastOpenPanel(true);

            SetBrushToNothing();

            undoButton.raycastTarget = false;
            undoButton.color = dimmedWhite;

            redoButton.raycastTarget = false;
            redoButton.color = dimmedWhite;
        }

        public void SetBrushToNothing()
        {
            SelectedDrawTool = DrawTools.None;
            current_brush = null;
        }

        /// <summary>
        /// Returns true at the first pixel whose alpha is not zero. A blank texture is scanned in
        /// full, one GetPixel per pixel, for example 3,840,000 calls for 1920x2000.
        /// </summary>
        public bool DoesImageHaveTexture(Texture2D tex)
        {
            for (int x = 0; x < tex.width; x++)
            {
                for (int y = 0; y < tex.height; y++)
                {
                    if (tex.GetPixel(x, y).a != 0)
                    {
                        //tex has something somewhere.
                        return true;
                    }
                }
            }
            return false;
        }
    }
} //End of namespace
