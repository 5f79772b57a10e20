/*
 * Runs a matching exercise in which answers are placed into slots: the player taps an answer
 * button and then a slot, taps a filled slot and then another slot to move its answer, or drags.
 * DragButtonClicked, DragSlotClicked, OutsidePointClicked and DraggedSlotReleased share two
 * pending selections, lastClickedDragButton and lastClickedSlot. They keep buttonUsageCounter,
 * NumberOfSlotsActive and NumberOfSlotsChecked in step, and these counts set the global Check
 * button through ButtonActions. Check, ShowAll and ReInstatePlayerSelections act on every slot of
 * every component and pass the same event to secondary logics registered through RegisterAnAction.
 * When CheckByGroups is set, placing an answer whose groups include the slot's group can swap
 * correct IDs between slots, and the same answer elsewhere in that group is cleared. After each
 * tap, other DragAndDropLogic components on the same GameObject drop their pending selection.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DragAndDropLogic : MonoBehaviour, IInteractiveModuleLogic, IModuleMeldTasks
{
    /// <summary>
    /// Grouped mode. When set, Awake builds AllTheSlotsRanked, placements copy the button's group
    /// IDs into the slot, and duplicate answers inside one group are cleared. The usage cap also
    /// becomes numberOfGroups instead of numberOfSlots.
    /// </summary>
    [HideInInspector]
    public bool CheckByGroups;
    /// <summary>
    /// In grouped mode this is how many times one answer button may be placed before it greys. It
    /// is also the number of per-group lists built when answers are revealed by group, so every
    /// slot's GroupID must lie below it.
    /// </summary>
    public int numberOfGroups;
    /// <summary>
    /// Drop target for DraggedSlotReleased. A null value there means the drag ended outside every
    /// slot.
    /// </summary>
    public DragAndDropSlot slotUnderDraggingMouse;
    #region Skin
    /// <summary>
    /// Overwritten from SettingsManager in PassGameMaster, so the inspector value only lasts until
    /// that call.
    /// </summary>
    public bool isTapTap = true;
    /// <summary>
    /// When true, each answer fills at most one slot: its button greys and is disabled once placed,
    /// and is re-enabled when that slot empties. When false, buttonUsageCounter caps how often each
    /// answer may be used.
    /// </summary>
    public bool ThereCanBeOnlyOne = true;
    /// <summary>
    /// Display text for each answer ID. A slot shows ListWithAllButtons[selectedID], so this list,
    /// Buttons and buttonUsageCounter must share one index order.
    /// </summary>
    public List<string> ListWithAllButtons = new List<string>();
    public List<GameObject> Buttons = new List<GameObject>();
    /// <summary>
    /// Number of slots currently holding each answer, indexed by answer ID. It is compared with
    /// numberOfSlots, or with numberOfGroups in grouped mode, to grey or restore the button.
    /// </summary>
    public List<int> buttonUsageCounter = new List<int>();
    public Color lightRed = new Color(1f, 0.44f, 0.44f, 1f);
    public Color lightBlue = new Color(0.78f, 0.9f, 1f, 1f);
    /// <summary>
    /// Text colour for slots whose revealed answers are shown, set on every slot in grouped mode at
    /// Awake.
    /// </summary>
    public Color ValrirexGreen = new Color(0.129f, 0.592f, 0.247f, 1f);
    /// <summary>
    /// Text colour of a button while it is the pending selection, paired with the SelectedButton
    /// sprite.
    /// </summary>
    public Color SelectedBrown = new Color(0.725f, 0.27f, 0, 1.0f);
    /// <summary>
    /// Translucent tint applied to slot images by HighlightTheSlots; Color.clear removes it.
    /// </summary>
    Color slotHighlightedColor = new Color(0.15f, 0.15f, 1, 0.35f);
    #endregion

    #region Global Variables

    /// <summary>
    /// Assigned through PassGameMaster and also used to reach SettingsManager for the scroll speed.
    /// </summary>
    public GameMaster gameMaster;
    /// <summary>
    /// Its RectTransform becomes the content of whichever scroll rect PlaceScrollRect or
    /// PlaceImmovableScrollRect builds.
    /// </summary>
    public GameObject content_Container;
    /// <summary>
    /// Count of filled slots whose solo-check button is shown. ShowSoloCheckButton changes it by
    /// exactly one per call, and 0 turns the global Check button off.
    /// </summary>
    public int NumberOfSlotsActive;
    /// <summary>
    /// Count of filled slots currently checked. When it equals NumberOfSlotsActive the Check button
    /// is shown toggled, and when it equals numberOfSlots a full answer check runs.
    /// </summary>
    public int NumberOfSlotsChecked;
    /// <summary>
    /// Total number of slots. Left at -1 it matches no count that stays at zero or above, so
    /// completion and usage caps need it set.
    /// </summary>
    public int numberOfSlots = -1;
    /// <summary>
    /// Answer button currently shown red and waiting for a slot tap; null when none is pending.
    /// </summary>
    public DragAndDropButton lastClickedDragButton;
    /// <summary>
    /// Filled slot marked with red text as the source of a move; null when none is marked.
    /// </summary>
    public DragAndDropSlot lastClickedSlot;
    /// <summary>
    /// Each component holds a slots array and a parallel soloCheckButtons array, so slots[j] pairs
    /// with soloCheckButtons[j]. A second slot entry may be null for single-slot components.
    /// </summary>
    public List<DragAndDropComponent> dragAndDropComponents = new List<DragAndDropComponent>();
    /// <summary>
    /// Flat list of every slot in component order, rebuilt in grouped mode by
    /// CreateAListWithAllTheSlotsRanked.
    /// </summary>
    public List<DragAndDropSlot> AllTheSlots0 = new List<DragAndDropSlot>();
    /// <summary>
    /// Slots indexed by the correctID each held when Awake ran, used to find a slot's finalForm
    /// from an answer ID.
    /// </summary>
    public List<DragAndDropSlot> AllTheSlotsRanked = new List<DragAndDropSlot>();
    /// <summary>
    /// Sprites swapped in by ChangeToBlue, ChangeToRed and ChangeToGray respectively.
    /// </summary>
    public Sprite BlueButton;
    public Sprite SelectedButton;
    public Sprite DisabledButton;
    /// <summary>
    /// Normal text colour for buttons and filled slots, also used to unmark a red source slot.
    /// </summary>
    public Color ValrirexBlue;

    #endregion

    /// <summary>
    /// When true, ShowAll greys only the buttons that are some slot's correct answer, as it does
    /// when there are more buttons than slots.
    /// </summary>
    public bool IHaveAButtonINeverUse = false;
    /// <summary>
    /// GameObject whose scroll component is swapped between a plain ScrollRect and
    /// PreventDraggingScrollRect.
    /// </summary>
    public GameObject ScrollRectG;

    #region Secondary Logic Interface

    /// <summary>
    /// Hooks for secondary logics, filled by RegisterAnAction indices 2, 3, 0 and 1 and invoked by
    /// ShowAll, ReInstatePlayerSelections and both branches of Check.
    /// </summary>
    public System.Action ShowAllSubscription;
    public System.Action HideAllSubscription;
    public System.Action MassChecklSubscription;
    public System.Action MassUncheckSubscription;
    /// <summary>
    /// Reset to false before MassChecklSubscription runs. Subscribers report back through
    /// GetResultFromSecondaryCheck, and a value still false adds one mistake in Check.
    /// </summary>
    bool secondaryLogicCheckResult;

    #endregion
    /// <summary>
    /// For components with two slots, refuses to put into one slot the answer its partner slot
    /// already holds. The partner's text jumps instead of the placement happening.
    /// </summary>
    public bool DontAllowSameValuesInBothSlots;
    /// <summary>
    /// Other DragAndDropLogic components on this same GameObject, excluding this one, told to drop
    /// their selection after each tap.
    /// </summary>
    internal DragAndDropLogic[] otherLogics;

    /// <summary>
    /// The ranked list is built before anything else, so grouped lookups by answer ID work from the
    /// first frame. The sibling search then fills otherLogics, which every tap handler reads.
    /// </summary>
    public void Awake()
    {
        if (CheckByGroups)
        {
            CreateAListWithAllTheSlotsRanked();
        }

        CheckforOtherLogics();
    }

    /// <summary>
    /// Searches the whole scene, inactive objects included, and keeps only components on this
    /// GameObject other than this one. For example, three logics on one object each end up with two
    /// entries. Called again before highlighting and for inactive siblings, so the array reflects
    /// the current scene.
    /// </summary>
    void CheckforOtherLogics()
    {
        otherLogics = GameObject.FindObjectsByType<DragAndDropLogic>(FindObjectsInactive.Include, FindObjectsSortMode.None);
        List<DragAndDropLogic> dndLogics = new List<DragAndDropLogic>();
        for (int i = 0; i < otherLogics.Length; i++)
        {
            if (otherLogics[i].gameObject == this.gameObject && otherLogics[i] != this)
            {
                dndLogics.Add(otherLogics[i]);
            }
        }
        otherLogics = dndLogics.ToArray();
    }

    /// <summary>
    /// Flattens every component's slots into AllTheSlots0, colours their text green, then stores
    /// each slot at index correctID. This needs the correctIDs to be 0 to count-1 with none
    /// repeated. For example, slots A, B and C with correctIDs 2, 0 and 1 rank as [B, C, A]. A
    /// repeated ID overwrites one entry and leaves another null, and an ID at or past the count
    /// throws.
    /// </summary>
    void CreateAListWithAllTheSlotsRanked()
    {
        AllTheSlots0 = new List<DragAndDropSlot>();
        for (int i = 0; i < dragAndDropComponents.Count; i++)
        {
            for (int j = 0; j < dragAndDropComponents[i].slots.Length; j++)
            {
                AllTheSlots0.Add(dragAndDropComponents[i].slots[j].GetComponent<DragAndDropSlot>());
                dragAndDropComponents[i].slots[j].transform.transform.GetChild(0).GetComponent<TMP_Text>().color = ValrirexGreen;                
            }
        }

        // The list is pre-filled with count nulls because a List indexer can only overwrite
        // existing entries, not append.
        AllTheSlotsRanked = new List<DragAndDropSlot>(new DragAndDropSlot[AllTheSlots0.Count]);

        for (int i = 0; i < AllTheSlots0.Count; i++)
        {
            AllTheSlotsRanked[AllTheSlots0[i].correctID] = AllTheSlots0[i];
        }
    }

    

    /// <summary>
    /// Coroutine that turns the page scroll area into a PreventDraggingScrollRect with the same
    /// settings as PlaceScrollRect. Destroy only takes effect at the end of the frame, so the yield
    /// lets the old ScrollRect go before the replacement is added and configured.
    /// </summary>
    public IEnumerator PlaceImmovableScrollRect()
    {
        if (ScrollRectG == null)
        {
            // Without an inspector value, the first child of the page manager's scroll area is
            // used and kept for later swaps.
            ScrollRectG = SceneDetails.pageManager.ScrollAreaRect.transform.GetChild(0).gameObject;
        }
        Destroy(ScrollRectG.GetComponent<ScrollRect>());
        
        yield return null;
        
            ScrollRectG.AddComponent<PreventDraggingScrollRect>();
            PreventDraggingScrollRect preventDraggingScrollRect = ScrollRectG.GetComponent<PreventDraggingScrollRect>();
            // Vertical only, clamped, with the user's scroll speed and the third child of the game
            // canvas scroll bar as its scrollbar, so swapping back and forth keeps the same feel.
            preventDraggingScrollRect.content = content_Container.GetComponent<RectTransform>();
            preventDraggingScrollRect.horizontal = false;
            preventDraggingScrollRect.movementType = ScrollRect.MovementType.Clamped;
            preventDraggingScrollRect.scrollSensitivity = gameMaster.GetComponent<SettingsManager>().scrollSpeed;
            preventDraggingScrollRect.verticalScrollbar = SceneDetails.pageManager.GameCanvasScrollBar.transform.GetChild(2).GetComponent<Scrollbar>();
            preventDraggingScrollRect.verticalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHideAndExpandViewport;
       
    }

    /// <summary>
    /// Reverse of PlaceImmovableScrollRect, with the same one-frame wait after Destroy. It has no
    /// lookup of its own, so ScrollRectG must already be assigned, either in the inspector or by
    /// PlaceImmovableScrollRect.
    /// </summary>
    public IEnumerator PlaceScrollRect()
    {
        Destroy(ScrollRectG.GetComponent<PreventDraggingScrollRect>());
        yield return null;
        ScrollRect scrollRect = ScrollRectG.AddComponent<ScrollRect>();
        scrollRect.content = content_Container.GetComponent<RectTransform>();
            scrollRect.horizontal = false;
            scrollRect.movementType = ScrollRect.MovementType.Clamped;
            scrollRect.scrollSensitivity = gameMaster.GetComponent<SettingsManager>().scrollSpeed;
            scrollRect.verticalScrollbar = SceneDetails.pageManager.GameCanvasScrollBar.transform.GetChild(2).GetComponent<Scrollbar>();
            scrollRect.verticalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHideAndExpandViewport;
        
    }

 
    /// <summary>
    /// Stores the game master and copies the tap setting from its SettingsManager.
    /// </summary>
    public void PassGameMaster(GameMaster theGameMaster)
    {
        gameMaster = theGameMaster;
        isTapTap = gameMaster.GetComponent<SettingsManager>().isTapTap;
    }

    /// <summary>
    /// Toggles the pending answer button. With none pending, an enabled button becomes pending and
    /// red. With another pending, an enabled button replaces it and the old one returns to blue.
    /// Tapping the pending one again cancels it. A disabled button changes nothing unless it is the
    /// pending one. A marked source slot is then emptied as a side effect, and siblings drop their
    /// selections.
    /// </summary>
    public void DragButtonClicked(DragAndDropButton buttonScript)
    {
        if (lastClickedDragButton != null)
        {
            if (lastClickedDragButton != buttonScript)
            {
                if (buttonScript.isEnabled)
                {
                    ChangeToBlue(lastClickedDragButton.gameObject);
                    lastClickedDragButton.isToggled = false;
                    lastClickedDragButton = buttonScript;
                    ChangeToRed(buttonScript.gameObject);
                    lastClickedDragButton.isToggled = true;
                }
            }
            else
            {
                ChangeToBlue(buttonScript.gameObject);
                lastClickedDragButton.isToggled = false;
                lastClickedDragButton = null;
            }
        }
        else
        {
            if (buttonScript.isEnabled)
            {
                lastClickedDragButton = buttonScript;
                ChangeToRed(buttonScript.gameObject);
                lastClickedDragButton.isToggled = true;
            }
        }

        // A slot marked for a move is abandoned when a button is tapped: its answer returns to the
        // pool, its text is cleared and its solo-check is hidden, which lowers NumberOfSlotsActive
        // by one.
        if (lastClickedSlot != null)
        {
            // The usage count drops in both modes, because every placement path counts a use.
            buttonUsageCounter[lastClickedSlot.selectedID]--;

            if (ThereCanBeOnlyOne)
            {
                Buttons[lastClickedSlot.selectedID].GetComponent<DragAndDropButton>().isEnabled = true;
                ChangeToBlue(Buttons[lastClickedSlot.selectedID]);
            }
            else // there can be many
            {
                // In many-use mode the button becomes usable again only if it is below the cap
                // after the decrement. For example, with numberOfSlots 4 a count of 4 falls to 3,
                // 3 < 4, and the button turns blue and enabled.
                if (buttonUsageCounter[lastClickedSlot.selectedID] < numberOfSlots)
                {
                    ChangeToBlue(Buttons[lastClickedSlot.selectedID]);
                }
            }

            lastClickedSlot.transform.GetChild(0).GetComponent<TMP_Text>().text = "";
            lastClickedSlot.selectedID = -1;
            ShowSoloCheckButton(false, lastClickedSlot.gameObject);
            lastClickedSlot = null;
        }

        if (otherLogics.Length > 0)
        {
            TellOtherLogicsToDisableSelectedButtonsAndSlots();
        }
    }

    /// <summary>
    /// A sibling whose GameObject is inactive rebuilds its own sibling list first, since Awake does
    /// not run on inactive objects.
    /// </summary>
    void TellOtherLogicsToDisableSelectedButtonsAndSlots()
    {
        for (int i = 0; i < otherLogics.Length; i++)
        {         
            if (!otherLogics[i].gameObject.activeInHierarchy)
            {
                otherLogics[i].CheckforOtherLogics();
            }

            otherLogics[i].DeactivateSelectedSlotAndButton();
        } 
    }

    /// <summary>
    /// Clears one pending selection per call: the marked slot goes back to blue text if there is
    /// one, and only otherwise is the pending button untoggled and turned blue.
    /// </summary>
    void DeactivateSelectedSlotAndButton()
    {
        if (lastClickedSlot != null)
        {
            lastClickedSlot.transform.GetChild(0).GetComponent<TMP_Text>().color = ValrirexBlue;
            lastClickedSlot = null;
        }
        else
        if (lastClickedDragButton != null)
        {
           
            ChangeToBlue(lastClickedDragButton.gameObject);
            lastClickedDragButton.isToggled = false;
            lastClickedDragButton = null;
        }
    }

    /// <summary>
    /// Handles a slot tap in one of three ways. With a button pending, the button's answer is
    /// placed into this slot. With a slot already marked, its answer is moved here, or the mark is
    /// removed if the same slot was tapped. With nothing pending, a filled slot becomes the marked
    /// source. Every path ends with no pending button and with siblings told to drop their
    /// selections.
    /// </summary>
    public void DragSlotClicked(DragAndDropSlot slotScript)
    {
            //Clicked on a Button and Clicked on A Slot
            if (lastClickedDragButton != null)
            {
            // Single-use mode: the slot takes the answer and the button greys. If the slot was
            // already filled, its previous button is freed.
            if (ThereCanBeOnlyOne)
            {
                // Replacing an existing answer leaves the slot filled, so NumberOfSlotsActive and
                // the solo-check button are left as they are.
                if (slotScript.selectedID != -1)
                {
                    Buttons[slotScript.selectedID].GetComponent<DragAndDropButton>().isEnabled = true;
                    ChangeToBlue(Buttons[slotScript.selectedID].gameObject);

                    slotScript.selectedID = lastClickedDragButton.ID;
                    if (CheckByGroups)
                    {
                        slotScript.selected_GroupID.Clear();
                        for (int i = 0; i < lastClickedDragButton.GroupID.Count; i++)
                        {
                            slotScript.selected_GroupID.Add(lastClickedDragButton.GroupID[i]);
                        }
                    }

                    slotScript.transform.GetChild(0).GetComponent<TMP_Text>().text = ListWithAllButtons[slotScript.selectedID];
                    ChangeToGray(lastClickedDragButton.gameObject);
                }
                else
                {
                    //if CheckALL is toggled on the Tap tap feature should be disabled
                    if (ButtonActions.isToggleOn(UIButton.Check))
                    {
                        // Slots that were already filled are marked as individually checked before
                        // the global toggle is dropped, so turning the toggle off does not
                        // un-check them while the new slot stays unchecked.
                        SetAllActiveCheckButtonsToPressed();
                        ButtonActions.SilentlyUntoggle(UIButton.Check);
                    }
                    slotScript.selectedID = lastClickedDragButton.ID;

                    if (CheckByGroups)
                    {
                        slotScript.selected_GroupID.Clear();
                        for (int i = 0; i < lastClickedDragButton.GroupID.Count; i++)
                        {
                            slotScript.selected_GroupID.Add(lastClickedDragButton.GroupID[i]);
                        }
                        //set correct == selected

                        if (slotScript.selected_GroupID.IndexOf(slotScript.GroupID) != -1)
                        {
                            if (slotScript.selectedID != slotScript.correctID)
                            {
                                SwitchCorrectIds(slotScript);
                            }
                        }
                    }

                    slotScript.transform.GetChild(0).GetComponent<TMP_Text>().text = ListWithAllButtons[slotScript.selectedID];
                    slotScript.transform.GetChild(0).GetComponent<TMP_Text>().color = ValrirexBlue;

                    //button logic
                    ChangeToGray(lastClickedDragButton.gameObject);
                    lastClickedDragButton.isEnabled = false;
                    lastClickedDragButton = null;

                    //check logic
                    ShowSoloCheckButton(true, slotScript.gameObject);
                }
            }
            else
            {
                // Many-use mode, where one answer may fill several slots up to the usage cap.
                bool partnerSlotHasSameAnswer = false;
                bool isItTheFirstSlot = true;
                if (DontAllowSameValuesInBothSlots)
                {
                    // A null second entry marks a single-slot component, which has no partner to
                    // compare against.
                    if (slotScript.dragAndDropComponent.slots[1] != null)
                    {
                        // Works out which of the pair was tapped, so the other slot's selectedID
                        // is compared with the pending answer. For example, tapping slots[0] while
                        // slots[1] holds answer 4 refuses a pending answer 4.
                        isItTheFirstSlot = slotScript.dragAndDropComponent.slots[0].GetComponent<DragAndDropSlot>() == slotScript;
                        if (isItTheFirstSlot)
                        {
                            if (slotScript.dragAndDropComponent.slots[1].GetComponent<DragAndDropSlot>().selectedID == lastClickedDragButton.ID)
                            {
                                partnerSlotHasSameAnswer = true;
                            }
                        }
                        else
                        {
                            if (slotScript.dragAndDropComponent.slots[0].GetComponent<DragAndDropSlot>().selectedID == lastClickedDragButton.ID)
                            {
                                partnerSlotHasSameAnswer = true;
                            }
                        }
                    }
                }

                // The partner slot already holds this answer: refuse the placement.
                if (partnerSlotHasSameAnswer)
                {
                    //button logic
                    ChangeToBlue(Buttons[lastClickedDragButton.ID]);
                    GameObject backgroundOfHighlightOfSecondSlot;
                    if (isItTheFirstSlot)
                    {
                        backgroundOfHighlightOfSecondSlot = slotScript.dragAndDropComponent.slots[1].transform.GetChild(0).gameObject;
                    }
                    else
                    {
                        backgroundOfHighlightOfSecondSlot = slotScript.dragAndDropComponent.slots[0].transform.GetChild(0).gameObject;
                    }
                    // The partner slot's text child moves up 1.8 local units over 0.15 seconds and
                    // back, repeating three times, to show why the placement was refused.
                    LeanTween.moveLocalY(backgroundOfHighlightOfSecondSlot, 1.8f, 0.15f).setLoopPingPong(3);
                    lastClickedDragButton = null;
                    lastClickedSlot = null;
                }
                else
                {

                    //if CheckALL is toggled on the Tap tap feature should be disabled
                    if (ButtonActions.UIButtons[(int)UIButton.Check].GetComponent<MyUIToggle>().isToggled)
                    {
                        SetAllActiveCheckButtonsToPressed();
                        ButtonActions.SilentlyUntoggle(UIButton.Check);
                    }

                    // NumberOfSlotsActive drops here because ShowSoloCheckButton(true) below adds
                    // one again, so the total stays the same for a slot that was already filled.
                    // The slot's old answer also gives back one use.
                    if (slotScript.selectedID != -1)
                    {
                        NumberOfSlotsActive--; // Because they'll be replaced by the next line
                        ReduceButtonCounterByOne(slotScript.selectedID);
                    }

                    // The new answer is assigned before the duplicate search, because that search
                    // matches other slots against this slot's selectedID.
                    slotScript.selectedID = lastClickedDragButton.ID;
                    if (CheckByGroups) // We need to deal with the algo for checking duplicate selections
                    {
                        Debug.Log(" we need to check for duplicates");
                        // Clears any other slot in this slot's group that holds the same answer,
                        // so one answer appears at most once per group.
                        CheckIfTheEntryAlreadyExistsInTheSameGroup_ButtonToSlot(slotScript, slotScript.GroupID);

                        slotScript.selected_GroupID.Clear();
                        for (int i = 0; i < lastClickedDragButton.GroupID.Count; i++)
                        {
                            slotScript.selected_GroupID.Add(lastClickedDragButton.GroupID[i]);
                        }
                        //set correct == selected

                        if (slotScript.selected_GroupID.IndexOf(slotScript.GroupID) != -1)
                        {
                            if (slotScript.selectedID != slotScript.correctID)
                            {
                                SwitchCorrectIds(slotScript);
                            }
                        }


                    }

                    slotScript.transform.GetChild(0).GetComponent<TMP_Text>().text = ListWithAllButtons[slotScript.selectedID];
                    slotScript.transform.GetChild(0).GetComponent<TMP_Text>().color = ValrirexBlue;

                    // button logic
                    // The index comes from the button's position in Buttons, which must match the
                    // button's ID order so that the counter and ListWithAllButtons stay in step.
                    IncreaseButtonCountByOne(Buttons.IndexOf(lastClickedDragButton.gameObject));

                    //check logic
                    ShowSoloCheckButton(true, slotScript.gameObject);
                }

            }
            // The pending button is cleared on every placement path, whether the placement
            // succeeded or was refused.
            lastClickedDragButton = null;

        }
        else
        {
            Debug.Log(" and we had not clicked on a button before");
            // No button is pending, so this tap either completes or cancels a move that started
            // from a marked slot.
            if (lastClickedSlot != null) //Clicked 2 slots -> avoid marking the same slot twice
            {
                print("swap");
                // Tapping the marked slot again only removes the red mark; its answer stays.
                if (lastClickedSlot == slotScript)
                {
                    slotScript.transform.GetChild(0).GetComponent<TMP_Text>().color = ValrirexBlue;
                    lastClickedSlot = null;
                }
                else //swap code
                {
                    // Same partner rule as for button placement, compared against the moving
                    // answer. When the source slot is the partner itself the IDs match, so a move
                    // between the two slots of one pair is refused as well.
                    bool partnerSlotHasSameAnswer = false;
                    bool isItTheFirstSlot = true;
                    if (DontAllowSameValuesInBothSlots)
                    { 
                    if (slotScript.dragAndDropComponent.slots[1] != null)
                    {
                        // Compares the GameObject in the slots array with the tapped slot's
                        // GameObject, to the same effect as the component comparison used for
                        // button placement.
                        isItTheFirstSlot = slotScript.dragAndDropComponent.slots[0] == slotScript.gameObject;
                        if (isItTheFirstSlot)
                        {
                            if (slotScript.dragAndDropComponent.slots[1].GetComponent<DragAndDropSlot>().selectedID == lastClickedSlot.selectedID)
                            {
                                partnerSlotHasSameAnswer = true;
                            }
                        }
                        else
                        {
                            if (slotScript.dragAndDropComponent.slots[0].GetComponent<DragAndDropSlot>().selectedID == lastClickedSlot.selectedID)
                            {
                                partnerSlotHasSameAnswer = true;
                            }
                        }                        
                    }
                    }

                    // The partner slot already holds this answer: refuse the move.
                    if (partnerSlotHasSameAnswer)
                    {
                        // Refusal removes the source slot's red mark and leaves both answers where
                        // they were.
                        lastClickedSlot.transform.GetChild(0).GetComponent<TMP_Text>().color = ValrirexBlue;                        
                        GameObject backgroundOfHighlightOfSecondSlot;

                        if (isItTheFirstSlot)
                        {
                            backgroundOfHighlightOfSecondSlot = slotScript.dragAndDropComponent.slots[1].transform.GetChild(0).gameObject;
                        } else
                        {
                            backgroundOfHighlightOfSecondSlot = slotScript.dragAndDropComponent.slots[0].transform.GetChild(0).gameObject;
                        }
                        LeanTween.moveLocalY(backgroundOfHighlightOfSecondSlot, 1.8f, 0.15f).setLoopPingPong(3);
                        lastClickedDragButton = null;
                        lastClickedSlot = null;
                    } else // The partner slot does not hold this answer
                    {
                        // The target slot is already filled, so its old answer goes back to the
                        // pool before the moved one lands. The button turns blue again when its
                        // count drops back from the cap (the group count in grouped mode).
                        if (slotScript.selectedID != -1) //picked a value and then we click on a slot if thats the case then we have again a new value selected and the previous value can be played one more time
                        {
                            Debug.Log("we are not highlander and the slot already had a value");
                            ReduceButtonCounterByOne(slotScript.selectedID);
                         
                            // NumberOfSlotsActive drops here because ShowSoloCheckButton(true)
                            // below adds one again. The Check button is set for the lowered count
                            // in between.
                            NumberOfSlotsActive--; // Becaus they'll be replaced in the next line
                            if (NumberOfSlotsActive == 0)
                            {
                                print("turning off");
                                ButtonActions.TurnOff(UIButton.Check);
                            }
                            else if (NumberOfSlotsActive == NumberOfSlotsChecked)
                            {
                                print("NumberOfSlotsActive == NumberOfSlotsChecked");
                                ButtonActions.SilentlyToggle(UIButton.Check);
                            }

                            // In single-use mode the displaced answer's button is freed
                            // completely, including re-enabling it.
                            if (ThereCanBeOnlyOne)
                            {
                                Buttons[slotScript.selectedID].GetComponent<DragAndDropButton>().isEnabled = true;
                                ChangeToBlue(Buttons[slotScript.selectedID]);
                            }
                            
                        }
                        // The target takes the source's answer. For example, with 3 active slots
                        // and an empty target, the count goes 3 to 4 to 3. With a filled target it
                        // goes 3 to 2 to 3 to 2, since one answer was displaced.
                        slotScript.selectedID = lastClickedSlot.selectedID;
                        if (CheckByGroups)
                        {
                            // Clears other slots in the target's group holding the moving answer,
                            // skipping the target and the source itself.
                            CheckIfTheEntryAlreadyExistsInTheSameGroup_SlotToSlot(slotScript, lastClickedSlot);
                            slotScript.selected_GroupID.Clear();
                            for (int i = 0; i < lastClickedSlot.selected_GroupID.Count; i++)
                            {
                                slotScript.selected_GroupID.Add(lastClickedSlot.selected_GroupID[i]);
                            }
                            // The same correct-ID swap as for button placement, so a moved answer
                            // from the right group counts as correct here.
                            if (slotScript.selected_GroupID.IndexOf(slotScript.GroupID) != -1)
                            {
                                if (slotScript.selectedID != slotScript.correctID)
                                {
                                    SwitchCorrectIds(slotScript);
                                }
                            }

                        }
                        slotScript.transform.GetChild(0).GetComponent<TMP_Text>().text = ListWithAllButtons[slotScript.selectedID];
                        slotScript.transform.GetChild(0).GetComponent<TMP_Text>().color = ValrirexBlue;

                        // The source is emptied after its answer has been copied, so it can no
                        // longer be the marked slot or count as active.
                        lastClickedSlot.selectedID = -1;
                        if (CheckByGroups)
                        {
                            lastClickedSlot.selected_GroupID.Clear();
                        }
                        lastClickedSlot.transform.GetChild(0).GetComponent<TMP_Text>().text = "";                        
                        ShowSoloCheckButton(true, slotScript.gameObject);
                        ShowSoloCheckButton(false, lastClickedSlot.gameObject);
                        lastClickedSlot = null;

                    }

                }
            } // Mark this slot, we havent clicked another one
            else
            {
                print("first slot click");

                // Only a filled slot can be marked as a move source; tapping an empty slot with
                // nothing pending does nothing.
                if (slotScript.selectedID != -1)
                {
                    lastClickedSlot = slotScript;
                    slotScript.transform.GetChild(0).GetComponent<TMP_Text>().color = Color.red;
                }

            }
        }
        // No pending button survives a slot tap.
        lastClickedDragButton = null;

        if (otherLogics.Length > 0)
        {
            TellOtherLogicsToDisableSelectedButtonsAndSlots();
        }
    }

    /// <summary>
    /// Marks as checked the solo-check button of every filled slot. Null slot entries are skipped.
    /// </summary>
    public void SetAllActiveCheckButtonsToPressed()
    {
        for (int i = 0; i < dragAndDropComponents.Count; i++)
        {
            for (int j = 0; j < dragAndDropComponents[i].slots.Length; j++)
            {
                if (dragAndDropComponents[i].slots[j] != null)
                {
                    if (dragAndDropComponents[i].slots[j].GetComponent<DragAndDropSlot>().selectedID != -1)
                    {
                        dragAndDropComponents[i].soloCheckButtons[j].GetComponent<SoloCheckButton>().isSelected = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds the solo-check button paired with this slot by searching every component for the
    /// slot's index, then shows it and adds one to NumberOfSlotsActive, or greys it and subtracts
    /// one. The slot must belong to some component, because the lookup has no fallback. Callers
    /// must call this only when a slot actually becomes filled or empty, or the count drifts.
    /// </summary>
    public void ShowSoloCheckButton(bool show, GameObject slot)
    {
        SoloCheckButton soloCheckButton = null;
        for (int i = 0; i < dragAndDropComponents.Count; i++)
        {
            for (int j = 0; j < dragAndDropComponents[i].slots.Length; j++)
            {
                if (slot == dragAndDropComponents[i].slots[j])
                {
                    soloCheckButton = dragAndDropComponents[i].soloCheckButtons[j];
                    break;
                }
            }
            if (soloCheckButton != null)
            {
                break;
            }
        }

        if (show)
        {
            NumberOfSlotsActive++;
            soloCheckButton.ChangeToCheckBlue();
        }
        else
        {
            NumberOfSlotsActive--;
            soloCheckButton.ChangeToCheckGray();
        }

        SetTheUICheckButtonState();
    }

    /// <summary>
    /// Three states for the global Check button. With 0 active it is off. With active equal to
    /// checked, for example 3 and 3, it shows toggled without firing. Otherwise, for example 3
    /// active and 1 checked, it shows untoggled but usable.
    /// </summary>
    void SetTheUICheckButtonState()
    {
        if (NumberOfSlotsActive == 0)
        {
            ButtonActions.TurnOff(UIButton.Check);
        }
        else if (NumberOfSlotsActive == NumberOfSlotsChecked)
        {
            ButtonActions.SilentlyToggle(UIButton.Check);
        }
        else
        {
            ButtonActions.SilentlyUntoggle(UIButton.Check);
            ButtonActions.TurnOn(UIButton.Check);
        }
    }
    /// <summary>
    /// Moves NumberOfSlotsChecked by one, then refreshes the Check button. When every slot is
    /// checked, the whole exercise is graded.
    /// </summary>
    public void SoloCheckButtonPressed(bool isCheckOn)
    {
        if (isCheckOn)
        {
            NumberOfSlotsChecked++;
        }
        else
        {
            NumberOfSlotsChecked--;
        }
        SetTheUICheckButtonState();

        if (NumberOfSlotsChecked == numberOfSlots)
        {
            CheckIfAllAnswersAreCorrect();
        }
    }

    /// <summary>
    /// Counts filled slots whose answer is wrong, skipping empty and null slots. Zero mistakes
    /// starts the second part of the exercise.
    /// </summary>
    void CheckIfAllAnswersAreCorrect()
    {
        int mistakes = 0;
        for (int i = 0; i < dragAndDropComponents.Count; i++)
        {
            for (int j = 0; j < dragAndDropComponents[i].slots.Length; j++)
            {

                if (dragAndDropComponents[i].slots[j] != null)
                {
                    if (dragAndDropComponents[i].slots[j].GetComponent<DragAndDropSlot>().selectedID != -1)
                    {
                        if (!dragAndDropComponents[i].slots[j].GetComponent<DragAndDropSlot>().IsSlotCorrect())
                        {
                            mistakes++;
                        }
                    }
                }
            }

        }
        if (mistakes == 0)
        {
            TriggerSecondPart();
        }
    }

    /// <summary>
    /// A tap outside the exercise cancels whatever is pending. A marked slot does not just lose its
    /// mark: its answer is removed and its button freed. A pending button is untoggled and returns
    /// to blue.
    /// </summary>
    public void OutsidePointClicked()
    {
        if (lastClickedSlot != null || lastClickedDragButton != null)
        {
            if (lastClickedSlot != null)
            {
                if (lastClickedSlot.selectedID != -1)
                {
                    // Single-use mode re-enables the button outright. Many-use mode gives one use
                    // back, which restores the button only if it had hit the cap.
                    if (ThereCanBeOnlyOne)
                    {
                        Buttons[lastClickedSlot.selectedID].GetComponent<DragAndDropButton>().isEnabled = true;
                        ChangeToBlue(Buttons[lastClickedSlot.selectedID].gameObject);
                    }
                    else // it can be many
                    {
                        ReduceButtonCounterByOne(lastClickedSlot.selectedID);
                    }
                    
                }
                lastClickedSlot.selectedID = -1;

                if (CheckByGroups) { lastClickedSlot.selected_GroupID.Clear(); }

                    lastClickedSlot.transform.GetChild(0).GetComponent<TMP_Text>().text = "";

                ShowSoloCheckButton(false, lastClickedSlot.gameObject);
                lastClickedSlot = null;

                if (NumberOfSlotsActive == 0)
                {
                    ButtonActions.TurnOff(UIButton.Check);
                }
                else if (NumberOfSlotsActive == NumberOfSlotsChecked)
                {
                    ButtonActions.SilentlyToggle(UIButton.Check);
                }

            }
            else if (lastClickedDragButton != null)
            {                
                ChangeToBlue(lastClickedDragButton.gameObject);
                lastClickedDragButton.isToggled = false;
                lastClickedDragButton = null;
            }
        }
    }

    //avoiding having to pass an UIButton through the script
    public bool Check(bool checkToggled)
    {
        // A marked source slot is unmarked first, so its red text does not persist through the
        // check.
        if (lastClickedSlot != null)
        {
            if (lastClickedSlot.selectedID != -1)
                {
                lastClickedSlot.transform.GetChild(0).GetComponent<TMP_Text>().color = ValrirexBlue;
                lastClickedSlot = null;
            }
        }
        int mistakes = 0;
        if (checkToggled)
        {
            // Every filled slot counts as checked once the global check runs.
            NumberOfSlotsChecked = NumberOfSlotsActive;
            for (int i = 0; i < dragAndDropComponents.Count; i++)
            {
                for (int j = 0; j < dragAndDropComponents[i].slots.Length; j++)
                {
                    if (dragAndDropComponents[i].slots[j] != null)
                    {

                        if (dragAndDropComponents[i].slots[j].GetComponent<DragAndDropSlot>().selectedID != -1)
                        {
                            if (!dragAndDropComponents[i].slots[j].GetComponent<DragAndDropSlot>().IsSlotCorrect())
                            {
                                mistakes++;
                            }
                        }
                        if (dragAndDropComponents[i].slots[j].GetComponent<DragAndDropSlot>().selectedID != -1)
                            dragAndDropComponents[i].MassCheck(j);
                    }
                }
            }

            //revealing answers for secondary logics
            if (MassChecklSubscription != null)
            {
                secondaryLogicCheckResult = false;
                MassChecklSubscription.Invoke();

                // If secondary logics did not report success, a check that would otherwise pass
                // counts one mistake.
                if (mistakes == 0 && secondaryLogicCheckResult == false)
                {
                    mistakes = 1;
                }
            }

            if (mistakes == 0 && NumberOfSlotsChecked == numberOfSlots) //If the exercise is complete check to see if player got ALL the answers right
            {
                TriggerSecondPart();
            }

            if (mistakes == 0)  // Returning false sets the Check button on and off quickly 
            {
                return true; // Returning true disables the check button
            }
            else
            {
                return false;
            }
        }
        else //If the Check button is not active, undo the check
        {
            // Un-checking resets the checked count to zero and un-checks each filled slot through
            // its component.
            NumberOfSlotsChecked = 0;
            for (int i = 0; i < dragAndDropComponents.Count; i++)
            {
                for (int j = 0; j < dragAndDropComponents[i].slots.Length; j++)
                {
                    if (dragAndDropComponents[i].slots[j] != null)
                    {
                        if (dragAndDropComponents[i].slots[j].GetComponent<DragAndDropSlot>().selectedID != -1)
                        {
                            dragAndDropComponents[i].UnCheck(dragAndDropComponents[i].soloCheckButtons[j]);
                        }
                    }
                }
            }

            //Secondary logics, undoing the check
            if (MassUncheckSubscription != null)
            {
                MassUncheckSubscription.Invoke();
            }

            return false;
        }
    }

    /// <summary>
    /// The second part runs only if a TriggerSecondPartOfExersice component sits on this
    /// GameObject; otherwise nothing happens.
    /// </summary>
    void TriggerSecondPart()
    {
        TriggerSecondPartOfExersice triggerSecondPartOfExersice = GetComponent<TriggerSecondPartOfExersice>();
        if (triggerSecondPartOfExersice)
        {
            triggerSecondPartOfExersice.Begin(gameMaster);
        }
    }

    /// <summary>
    /// Reveals all answers. It drops pending selections, has each component show its answers,
    /// disables its slots and greys its solo-check buttons, hides any per-slot correct marker,
    /// greys the answer buttons and then notifies secondary logics.
    /// </summary>
    public void ShowAll(bool showAllPressed)
    {
        if (lastClickedSlot != null)
        {
            if (lastClickedSlot.selectedID != -1)
            {
                lastClickedSlot.transform.GetChild(0).GetComponent<TMP_Text>().color = ValrirexBlue;
                lastClickedSlot = null;
            }
        }
        if (lastClickedDragButton != null)
        {
            lastClickedDragButton = null;

        }

        if (showAllPressed)
        {
            for (int i = 0; i < dragAndDropComponents.Count; i++)
            {
                for (int j = 0; j < dragAndDropComponents[i].slots.Length; j++)
                {
                    if (dragAndDropComponents[i].slots[j] != null)
                    {
                        dragAndDropComponents[i].AllShowButtonPressed(j);
                        dragAndDropComponents[i].DissableAllSlots();
                        dragAndDropComponents[i].soloCheckButtons[j].GetComponent<SoloCheckButton>().ChangeToCheckGray();
                        // The correct-marker array may be shorter than the slots array or hold
                        // empty entries, so both are checked before use.
                        if (dragAndDropComponents[i].soloCheckCorrectButtons.Length >= j + 1 && dragAndDropComponents[i].soloCheckCorrectButtons[j]) {
                          dragAndDropComponents[i].soloCheckCorrectButtons[j].SetActive(false); 
                        }
                    }
                }
            }
        }

        // With distractor buttons, only buttons that are some slot's correct answer are greyed,
        // and every button stops receiving taps. For example, 5 buttons and 4 slots with
        // correctIDs 0 to 3 grey buttons 0 to 3, while button 4 keeps its look but can no longer
        // be tapped.
        if (Buttons.Count > numberOfSlots || IHaveAButtonINeverUse == true)
        {
            for (int i = 0; i < Buttons.Count; i++)
            {
                for (int j = 0; j < dragAndDropComponents.Count; j++)
                {
                    for (int k = 0; k < dragAndDropComponents[j].slots.Length; k++)
                    {
                        if (dragAndDropComponents[j].slots[k].GetComponent<DragAndDropSlot>().correctID == i)
                        {
                            ChangeToGray(Buttons[i]);
                            break;
                        }
                    }
                    Buttons[i].transform.GetComponent<Image>().raycastTarget = false; // Raycast targets turn off when the answer is revealed 
                }
            }   
        }
        else //without extra buttons we just need to disable them as we already did
        {
            for (int i = 0; i < Buttons.Count; i++)
            {
                ChangeToGray(Buttons[i]);
            }
        }

        //Revealing answers for secondary logics
        if (ShowAllSubscription != null)
        {
            ShowAllSubscription.Invoke();
        }
    }

    #region Show All With Groups
    /// <summary>
    /// Reveals grouped answers in three passes. It records per group which answers are already
    /// shown, keeps slots that hold an answer from their own group, and fills the remaining slots
    /// with their own correct answer if that answer is unused in the group. Otherwise it uses the
    /// first unused correct answer of the group in ranked order. For example, with group 0's
    /// answers 1 and 2 and answer 1 already recorded, a blank slot whose correct answer is 1 gets
    /// 2.
    /// </summary>
    void TheComplexJobOfReveilingShowAllWhenGroups()    // There are many slots in groups, the answers are also in a Group. Someone may have selected in one group an answer which must be selected in the other group
    {
        // 1. Create an array with the groups to contain ids. 
        List<List<int>> absoluteIdsUsed = new List<List<int>>();
        // One list per group, indexed by GroupID, so numberOfGroups must exceed every slot's
        // GroupID.
        for (int i = 0; i < numberOfGroups; i++)
        {
            absoluteIdsUsed.Add(new List<int>());
        }

        //2. Go through all the slots and correct them if they were answered correctly. Early record their answers. 
        for (int i = 0; i < dragAndDropComponents.Count; i++)
        {
            for (int j = 0; j < dragAndDropComponents[i].slots.Length; j++)
            {
               DragAndDropSlot dragAndDropSlot = dragAndDropComponents[i].slots[j].GetComponent<DragAndDropSlot>();
                if (dragAndDropSlot.selectedID != -1)
                {
                    if (dragAndDropSlot.selected_GroupID.IndexOf(dragAndDropSlot.GroupID) != -1) // == is correct group, if not then it can be wrong or empty
                    {
                        print("correct group");
                        if (dragAndDropSlot.correctID != dragAndDropSlot.selected_ID)    // the slot is correct but it was answered wrong
                        {
                            print("Wrong ID. the slot selected = " + dragAndDropSlot.selectedID);
                            print(AllTheSlotsRanked[dragAndDropSlot.selectedID].transform.parent.parent.name);
                            // A slot's finalForm, when not empty, replaces the plain button text
                            // as the displayed answer.
                            if (AllTheSlotsRanked[dragAndDropSlot.selectedID].finalForm != string.Empty)
                            {
                                dragAndDropSlot.GetComponentInChildren<TMP_Text>().text = AllTheSlotsRanked[dragAndDropSlot.selectedID].finalForm;
                            } else
                            dragAndDropSlot.GetComponentInChildren<TMP_Text>().text = ListWithAllButtons[dragAndDropSlot.correctID];
                            absoluteIdsUsed[dragAndDropSlot.GroupID].Add(dragAndDropSlot.selected_ID);
                        }
                        else
                        {
                            print("Correct ID");
                            if (AllTheSlotsRanked[dragAndDropSlot.selected_ID].finalForm != string.Empty)
                            {
                                dragAndDropSlot.GetComponentInChildren<TMP_Text>().text = AllTheSlotsRanked[dragAndDropSlot.selected_ID].finalForm;
                            }
                            else
                            dragAndDropSlot.GetComponentInChildren<TMP_Text>().text = ListWithAllButtons[dragAndDropSlot.selected_ID];
                            absoluteIdsUsed[dragAndDropSlot.GroupID].Add(dragAndDropSlot.correctID);
                        }
                    }
                }
            }
        }

        for (int i = 0; i < absoluteIdsUsed[0].Count; i++)
        {
            print("usedList[0] has ...." + absoluteIdsUsed[0][i]);
        }

        //3. Do another loop. Check if answer is wrong or nothing. Correct the wrong ones by comparing the ids usage in absoluteIdsUsed
        for (int i = 0; i < dragAndDropComponents.Count; i++)
        {
            for (int j = 0; j < dragAndDropComponents[i].slots.Length; j++)
            {
                DragAndDropSlot dragAndDropSlot = dragAndDropComponents[i].slots[j].GetComponent<DragAndDropSlot>();
                // Slots with no matching group, meaning a wrong answer or blank, are filled only
                // after the first pass has recorded the correct ones.
                if (dragAndDropSlot.selected_GroupID.IndexOf(dragAndDropSlot.GroupID) == -1) // wrong group or nothing (blank)
                {
                    print("wrong group or no group(blank)");
                    int groupID = dragAndDropSlot.GroupID;
                    int answerID = dragAndDropSlot.correctID;
                    if (absoluteIdsUsed[groupID].IndexOf(answerID) == -1)  //If the Id was not used
                    {
                        print("for this group the slot's correct slot has not been used ");
                        if (dragAndDropSlot.finalForm != string.Empty)
                        {
                            dragAndDropSlot.GetComponentInChildren<TMP_Text>().text = dragAndDropSlot.finalForm;
                        }
                        else
                            dragAndDropSlot.GetComponentInChildren<TMP_Text>().text = ListWithAllButtons[dragAndDropSlot.correctID];
                        absoluteIdsUsed[dragAndDropSlot.GroupID].Add(dragAndDropSlot.correctID);
                    }
                    else // If the ID was used
                    {
                        print("the slot is wrong or empty but its correct value is used so we need to add an available from the list we need to find the next available id from a group");
                        // Walking AllTheSlotsRanked visits answers in correctID order as ranked at
                        // Awake. The first unused one in this group wins, and each pick is
                        // recorded so it is not handed out twice.
                        for (int current = 0; current < AllTheSlotsRanked.Count; current++)
                        {
                            if (groupID == AllTheSlotsRanked[current].GroupID)
                            {
                                if (absoluteIdsUsed[groupID].IndexOf(AllTheSlotsRanked[current].correctID) == -1)
                                {
                                    print("we found a replacement = " + AllTheSlotsRanked[current].correctID);
                                    if (AllTheSlotsRanked[current].finalForm != string.Empty)
                                    {
                                        dragAndDropSlot.GetComponentInChildren<TMP_Text>().text = AllTheSlotsRanked[current].finalForm;
                                    }
                                    else
                                        dragAndDropSlot.GetComponentInChildren<TMP_Text>().text = ListWithAllButtons[AllTheSlotsRanked[current].correctID];
                                    absoluteIdsUsed[groupID].Add(AllTheSlotsRanked[current].correctID);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        // All slot text turns green to mark the shown answers as revealed.
        for (int i = 0; i < dragAndDropComponents.Count; i++)
        {
            for (int j = 0; j < dragAndDropComponents[i].slots.Length; j++)
            {
                dragAndDropComponents[i].slots[j].transform.transform.GetChild(0).GetComponent<TMP_Text>().color = ValrirexGreen;
            }
        }
    }
    #endregion
    /// <summary>
    /// Undoes ShowAll. Every button returns to blue, enabled and tappable, each slot is reverted by
    /// its component, the Check button state is switched if any slot is filled, and secondary
    /// logics are told to hide their revealed answers.
    /// </summary>
    public void ReInstatePlayerSelections()
    {       
        for (int i = 0; i < Buttons.Count; i++)
        {
           ChangeToBlue(Buttons[i]);
        }

        for (int i = 0; i < dragAndDropComponents.Count; i++)
        {
            for (int j = 0; j < dragAndDropComponents[i].slots.Length; j++)
            {
                if (dragAndDropComponents[i].slots[j] != null)
                {
                    dragAndDropComponents[i].RevertingASlot(j);
                }
            }
        }
       
        if (NumberOfSlotsActive > 0)
        {
            gameMaster.SwitchButtonState(UIButton.Check);
        }

        // revert show all feature
        if (HideAllSubscription != null)
        {
            HideAllSubscription.Invoke();
        }
        
    }

    /// <summary>
    /// Fixed answers to the module interface: Check never re-activates on its own, and this module
    /// always offers show-all.
    /// </summary>
    public bool ShouldCheckReActivate()
    {
        return false;
    }

    public bool hasShowAll()
    {
        return true;
    }
    /// <summary>
    /// Nothing here runs across scene unloads, so there is nothing to stop.
    /// </summary>
    public void TasksToStopWhenSceneUnloads()
    {
    }
    /// <summary>
    /// Marks the pending button red. It only changes the look; isEnabled and the raycast target
    /// stay as they were.
    /// </summary>
    public void ChangeToRed(GameObject button)
    {
        print("red");
        button.transform.GetComponent<Image>().sprite = SelectedButton;

        button.transform.GetChild(0).GetComponent<TMP_Text>().color = SelectedBrown;
    }

    /// <summary>
    /// Besides the blue look, this is also how a button is re-enabled: isEnabled and the raycast
    /// target are restored together.
    /// </summary>
    public void ChangeToBlue(GameObject button)
    {
        print("blue");
        button.transform.GetComponent<Image>().sprite = BlueButton;
        button.transform.GetChild(0).GetComponent<TMP_Text>().color = ValrirexBlue;

        button.GetComponent<DragAndDropButton>().isEnabled = true;
        button.transform.GetComponent<Image>().raycastTarget = true; // Else it will interfere with the reveal ans button
    }
    /// <summary>
    /// Greys the button and makes it untappable by clearing both isEnabled and the raycast target.
    /// </summary>
    public void ChangeToGray(GameObject button)
    {
        print("grey");
        button.transform.GetComponent<Image>().sprite = DisabledButton;

        button.transform.transform.GetChild(0).GetComponent<TMP_Text>().color = Color.gray;

        button.GetComponent<DragAndDropButton>().isEnabled = false;
        button.transform.GetComponent<Image>().raycastTarget = false;
    }



    public Modules ReturnModuleType()
    {
        return Modules.DragAndDrop;
    }

    #region Secondary Logic
    /// <summary>
    /// Lets a secondary logic pause the main audio track through the game master.
    /// </summary>
    public void SecondarySoundWantsMainTrackToPause()
    {
        gameMaster.PauseButtonPressed();
    }

    /// <summary>
    /// Ends a drag that started from a filled slot. Over a slot, the source text is restored and
    /// the drop is passed to that slot's component as a tap on the target. Outside every slot, the
    /// source is emptied, its answer freed, and the Check button updated.
    /// </summary>
    public void DraggedSlotReleased(DragAndDropSlot draggedSlot)
    {
        if (slotUnderDraggingMouse)
        {
            if (lastClickedSlot == draggedSlot)
            {
                // The source slot's text is restored before the drop is processed, because the
                // drag blanked what the slot shows.
                if (lastClickedSlot.finalForm != string.Empty)
                {
                    lastClickedSlot.transform.GetChild(0).GetComponent<TMP_Text>().text = lastClickedSlot.GetComponent<DragAndDropSlot>().finalForm;
                } else 
                lastClickedSlot.transform.GetChild(0).GetComponent<TMP_Text>().text = ListWithAllButtons[lastClickedSlot.selected_ID];
            }

            // The target's component handles the drop as an ordinary slot tap, so the move follows
            // the same rules as tapping two slots.
            slotUnderDraggingMouse.dragAndDropComponent.SlotClicked(slotUnderDraggingMouse);
        }
        else // happens when outside the drop zone 
        {
            if (!ThereCanBeOnlyOne)
            {
                // Dropping outside gives one use of the answer back.
                buttonUsageCounter[draggedSlot.selected_ID]--;
            }

            // The dropped answer's button becomes blue and enabled in both modes.
            ChangeToBlue(Buttons[draggedSlot.selected_ID]);
            draggedSlot.selectedID = -1;
            NumberOfSlotsActive--; // Because it was incremented both at select and at release

            // The solo-check button is chosen by the slot's name: a name containing "1" greys
            // soloCheckButtons[0], any other name greys soloCheckButtons[1].
            if (draggedSlot.name.Contains("1"))
                draggedSlot.dragAndDropComponent.soloCheckButtons[0].GetComponent<SoloCheckButton>().ChangeToCheckGray();
            else
                draggedSlot.dragAndDropComponent.soloCheckButtons[1].GetComponent<SoloCheckButton>().ChangeToCheckGray();

            if (NumberOfSlotsActive == 0)
            {
                ButtonActions.TurnOff(UIButton.Check);
            }
            else if (NumberOfSlotsActive == NumberOfSlotsChecked)
            {
                ButtonActions.SilentlyToggle(UIButton.Check);
            }

            lastClickedSlot = null;
        }
    }

    /// <summary>
    /// Index 0 adds a mass-check hook, 1 mass-uncheck, 2 show-all and 3 hide-all. Any other index
    /// is ignored. Actions are added with +=, so registering twice invokes twice.
    /// </summary>
    public void RegisterAnAction(int index, System.Action action)
    {
        switch (index)
        {
            case 0:
                MassChecklSubscription += action;
                break;
            case 1:
                MassUncheckSubscription += action;
                break;
            case 2:
                ShowAllSubscription += action;
                break;
            case 3:
                HideAllSubscription += action;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Starts the second part when a secondary logic reports completion, if this GameObject has the
    /// trigger component.
    /// </summary>
    public void TaskCompleted()
    {
        if ((GetComponent<TriggerSecondPartOfExersice>() != null))
        {
            GetComponent<TriggerSecondPartOfExersice>().Begin(gameMaster);
        }
    }

    /// <summary>
    /// Stores a secondary logic's verdict during MassChecklSubscription, read by Check right after
    /// the invoke.
    /// </summary>
    public void GetResultFromSecondaryCheck(bool _secondaryCheck)
    {
        secondaryLogicCheckResult = _secondaryCheck;

    }
    #endregion
    /// <summary>
    /// Empties other slots in the target group that hold the same answer. Each one cleared is
    /// unchecked first if it was checked, its solo-check button is greyed and the active count and
    /// the answer button's usage count drop by one, without changing that button's colour.
    /// </summary>
    void CheckIfTheEntryAlreadyExistsInTheSameGroup_ButtonToSlot(DragAndDropSlot slotSelected, int targetGroup)
    {
        for (int i = 0; i < dragAndDropComponents.Count; i++)
        {
            for (int j = 0; j < dragAndDropComponents[i].slots.Length; j++)
            {
                DragAndDropSlot dragAndDropSlot = dragAndDropComponents[i].slots[j].GetComponent<DragAndDropSlot>();

                if (dragAndDropSlot != slotSelected)
                {
                    // Compares against slotSelected.selectedID, so the caller must assign the new
                    // answer before calling.
                    if (dragAndDropSlot.selectedID == slotSelected.selectedID)
                    {
                        if (dragAndDropSlot.GroupID == targetGroup)
                        {
                            Debug.Log("*********************** found one at "+dragAndDropSlot.transform.parent.parent.name);
                            // A checked duplicate is unchecked through its component first, so
                            // NumberOfSlotsChecked falls with NumberOfSlotsActive.
                            if (dragAndDropComponents[i].soloCheckButtons[j].isSelected)
                            {
                                dragAndDropComponents[i].MonoCheckPressed(dragAndDropComponents[i].soloCheckButtons[j]);
                            }
                            dragAndDropSlot.selectedID = -1;
                            dragAndDropSlot.selected_GroupID.Clear();
                            dragAndDropSlot.transform.transform.GetChild(0).GetComponent<TMP_Text>().text = string.Empty;
                            ShowSoloCheckButton(false, dragAndDropSlot.gameObject);
                            // The count drops without a recolour, and the caller's
                            // IncreaseButtonCountByOne adds the new use afterwards. For example,
                            // an answer used in 2 slots, one of them a duplicate in this group,
                            // goes 2 to 1 here and back to 2.
                            buttonUsageCounter[slotSelected.selectedID]--;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same clearing as the button version, but it also skips the source slot. The parameter shares
    /// the field's name, and the caller passes the field itself.
    /// </summary>
    void CheckIfTheEntryAlreadyExistsInTheSameGroup_SlotToSlot(DragAndDropSlot slotScript, DragAndDropSlot lastClickedSlot)
    {
        for (int i = 0; i < dragAndDropComponents.Count; i++)
        {
            for (int j = 0; j < dragAndDropComponents[i].slots.Length; j++)
            {
                DragAndDropSlot dragAndDropSlot = dragAndDropComponents[i].slots[j].GetComponent<DragAndDropSlot>();

                if (dragAndDropSlot != slotScript)
                {
                    if (dragAndDropSlot != lastClickedSlot)
                    {
                        if (dragAndDropSlot.selectedID == slotScript.selectedID)
                        {
                            if (dragAndDropSlot.GroupID == slotScript.GroupID)
                            {
                                Debug.Log("*********************** found one at " + dragAndDropSlot.transform.parent.parent.name);
                                if (dragAndDropComponents[i].soloCheckButtons[j].isSelected)
                                {
                                    dragAndDropComponents[i].MonoCheckPressed(dragAndDropComponents[i].soloCheckButtons[j]);
                                }
                                dragAndDropSlot.selectedID = -1;
                                dragAndDropSlot.selected_GroupID.Clear();
                                dragAndDropSlot.transform.transform.GetChild(0).GetComponent<TMP_Text>().text = string.Empty;
                                ShowSoloCheckButton(false, dragAndDropSlot.gameObject);
                                // Uses the source's answer, which equals the target's new
                                // selectedID at this point, and recolours the button if it leaves
                                // the cap.
                                ReduceButtonCounterByOne(lastClickedSlot.selectedID);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Gives back one use of an answer and restores its button if that use brought it down from the
    /// cap.
    /// </summary>
    void ReduceButtonCounterByOne(int index)
    {      
        buttonUsageCounter[index]--;
        
        CheckIfTheButtonShouldBecomeBlue(index);        
    }
    /// <summary>
    /// Acts only on the step down from the cap, because below it the button is already blue. For
    /// example, with numberOfSlots 3, a count falling from 3 to 2 gives 2 + 1 == 3 and turns the
    /// button blue, while a fall from 2 to 1 changes nothing.
    /// </summary>
    void CheckIfTheButtonShouldBecomeBlue(int ButtonIndex)
    {
          if (CheckByGroups)
          {
            if (buttonUsageCounter[ButtonIndex] + 1 == numberOfGroups) 
            {
                ChangeToBlue(Buttons[ButtonIndex].gameObject);
            } 
        } else
            if (buttonUsageCounter[ButtonIndex]+1 == numberOfSlots)
        {
            ChangeToBlue(Buttons[ButtonIndex].gameObject);
        }       
    }

    /// <summary>
    /// Adds one use to the answer at buttonIndex but recolours lastClickedDragButton, so the index
    /// must be that button's. At the cap the button greys and disables. Otherwise it goes back from
    /// red to blue and stays usable. For example, with numberOfGroups 2, a count going from 1 to 2
    /// greys it.
    /// </summary>
    void IncreaseButtonCountByOne(int buttonIndex)
    {
        buttonUsageCounter[buttonIndex] += 1;
        if (CheckByGroups)
        {
            if (buttonUsageCounter[buttonIndex] == numberOfGroups)
            {
                ChangeToGray(lastClickedDragButton.gameObject);
            }
            else
                ChangeToBlue(lastClickedDragButton.gameObject);
        }
        else
        {
            if (buttonUsageCounter[buttonIndex] == numberOfSlots)
            {
                ChangeToGray(lastClickedDragButton.gameObject);
            }
            else
                ChangeToBlue(lastClickedDragButton.gameObject);

        }
    }

    /// <summary>
    /// Keeps each correctID held by exactly one slot while making slot A's selected answer its
    /// correct one. The first slot whose correctID equals A's selectedID takes A's old correctID,
    /// and the two slots swap their finalForm too. Some slot must hold that correctID, because the
    /// result of the search is used without a null check.
    /// </summary>
    void SwitchCorrectIds(DragAndDropSlot _slotScriptA)
    {
        DragAndDropSlot theOtherSlotWithThatCorrectIdScript = null;
        for (int i = 0; i < dragAndDropComponents.Count; i++)
        {
            for (int j = 0; j < dragAndDropComponents[i].slots.Length; j++)
            {
                if(dragAndDropComponents[i].slots[j].GetComponent<DragAndDropSlot>().correctID == _slotScriptA.selectedID) // selected should be the same
                {
                    theOtherSlotWithThatCorrectIdScript = dragAndDropComponents[i].slots[j].GetComponent<DragAndDropSlot>();
                    break;
                }
            }
            if (theOtherSlotWithThatCorrectIdScript != null)
            {
                break;
            }
        }
        theOtherSlotWithThatCorrectIdScript.correctID = _slotScriptA.correctID;

        _slotScriptA.correctID = _slotScriptA.selectedID; // switching

        string stringToSwitch = _slotScriptA.finalForm;
        _slotScriptA.finalForm = theOtherSlotWithThatCorrectIdScript.finalForm;

        theOtherSlotWithThatCorrectIdScript.finalForm = stringToSwitch;
    }

    /// <summary>
    /// Tints every slot image, or clears the tint, but only when another DragAndDropLogic on this
    /// GameObject is active. This marks which set of slots can receive the current answer.
    /// </summary>
    internal void HighlightTheSlots(bool shouldHighlight)
    {
        if (!ThereIsAtLeastAnotherActiveDragAndDrop())
        {
            return;
        }

        Color color;
        if (shouldHighlight)
        {
            color = slotHighlightedColor;
        } else
        {
            color = Color.clear;
        }

        for (int i = 0; i < dragAndDropComponents.Count; i++)
        {
            for (int j = 0; j < dragAndDropComponents[i].slots.Length; j++)
            {                
                dragAndDropComponents[i].slots[j].GetComponent<Image>().color = color;                
            }
        }
    }
    /// <summary>
    /// Rebuilds the sibling list before looking, so components enabled or added since Awake are
    /// seen.
    /// </summary>
    bool ThereIsAtLeastAnotherActiveDragAndDrop()
    {
        CheckforOtherLogics();
        for (int i = 0; i < otherLogics.Length; i++)
        {
            if (otherLogics[i].gameObject.activeInHierarchy)
            {
                return true;
            }
        }
        return false;
    }
    #region MeldTasks

    /// <summary>
    /// Makes this task inert: slot images stop receiving taps and every solo-check button is
    /// deactivated.
    /// </summary>
    public void HideThisTask()
    {
        // raytargets to off
        for (int i = 0; i < dragAndDropComponents.Count; i++)
        {
            for (int j = 0; j < dragAndDropComponents[i].slots.Length; j++)
            {     
                dragAndDropComponents[i].slots[j].gameObject.GetComponent<Image>().raycastTarget = false;
            }
        }

        // solocheckcorrect inactive
        for (int i = 0; i < dragAndDropComponents.Count; i++)
        {
            for (int j = 0; j < dragAndDropComponents[i].soloCheckButtons.Length; j++)
            {
                dragAndDropComponents[i].soloCheckButtons[j].gameObject.SetActive(false);
            }
        }    
    }   
    #endregion
}
