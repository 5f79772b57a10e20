/*
 * Runs a matching exercise in which the player links sender dots to receiver dots by clicking one
 * of each, in either order. DotClicked sends each click to SenderPressed or ReceiverPressed. These
 * keep the pending choice in lastClickedSender and lastClickedReceiver, break any old link on the
 * clicked dot, and start DrawLine once both ends are chosen. Each linked sender gets its own
 * solo-check button, and the counters NumberOfSlotsActive and NumberOfSlotsChecked drive the
 * shared Check button through ButtonActions. ShowAll hides the player's lines and draws green
 * answer lines in a separate container, which ReInstatePlayerSelections destroys before it
 * restores the player's state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Scripting;
using UIEffectNames;

public class MatchLogic : MonoBehaviour, IInteractiveModuleLogic, IModuleMeldTasks
{
    public GameMaster gameMaster;
    /// <summary>
    /// Fill colour for the answer lines drawn by ShowAll; the player's own lines keep the prefab's
    /// colour.
    /// </summary>
    public Color ValrirexGreen = new Color(0f, 0.8f, 0f, 1f);
    /// <summary>
    /// Sender dots; ReceiverPressed reads this list by a dot's linkedID, so each sender's ID must
    /// equal its index here.
    /// </summary>
    public List<MatchDot> Senders = new List<MatchDot>();
    /// <summary>
    /// Receiver dots; ShowAll reads Receivers[i] for every sender index and
    /// ReInstatePlayerSelections indexes by linkedID, so this list needs at least as many entries
    /// as Senders, with IDs matching positions.
    /// </summary>
    public List<MatchDot> Receivers = new List<MatchDot>();
    /// <summary>
    /// First segment of every line drawn; a player line's second segment is parented to the first,
    /// so destroying an entry removes both.
    /// </summary>
    public List<GameObject> Lines = new List<GameObject>();

    /// <summary>
    /// Parent of the helper bend-point objects that DrawLine creates; its anchored position is
    /// subtracted so each bend lands on the intended canvas point.
    /// </summary>
    public GameObject entries_Container;
    /// <summary>
    /// Number of senders that currently have a line, and so an enabled solo-check button; raised in
    /// EnableSoloCheckButton and lowered in DissableSoloCheckButton.
    /// </summary>
    public int NumberOfSlotsActive;
    /// <summary>
    /// Number of selected solo-check buttons, kept by SoloCheckIsSelected; the Check button shows
    /// as toggled when this equals NumberOfSlotsActive.
    /// </summary>
    public int NumberOfSlotsChecked;
    public GameObject DrawLinePrefab;
    public IEnumerator LineCreatorCoroutine;
    /// <summary>
    /// LineContainer holds the player's lines and is hidden during show-all; ShowAllLinesContainer
    /// receives the temporary answer lines so they can be destroyed as a group.
    /// </summary>
    public Transform LineContainer, ShowAllLinesContainer;
    /// <summary>
    /// The pending halves of a connection; a line is drawn once both are set, and then both are
    /// reset to null.
    /// </summary>
    public MatchDot lastClickedSender, lastClickedReceiver;
    /// <summary>
    /// Latest first and second segment made by DrawLine; each new call overwrites them.
    /// </summary>
    public GameObject newLine, newLine2;
    public LeanTweenType easeType;
    public int lineCounter;
    /// <summary>
    /// Its x scale converts canvas-space distances into world units for the Physics2D raycasts in
    /// DrawLine.
    /// </summary>
    public Transform CanvasTransform;
    /// <summary>
    /// Filled by RegisterAnAction; in this class ShowAll invokes the show-all list and
    /// ReInstatePlayerSelections invokes the hide-all list.
    /// </summary>
    public Action ShowAllSubscription, HideAllSubscription, MassChecklSubscription, MassUncheckSubscription;

    /// <summary>
    /// Must run before SecondarySoundWantsMainTrackToPause, which calls into the stored GameMaster.
    /// </summary>
    public void PassGameMaster(GameMaster theGameMaster)
	{
		gameMaster = theGameMaster;
	}

    /// <summary>
    /// When checking, every clickable, unchecked solo-check button is marked checked and wrong
    /// links are counted; when unchecking, every selected one is cleared. It returns true only when
    /// checking finds no errors, and unchecking always returns false. Example: three clickable
    /// unchecked senders, two of them linked and one of those wrong, give one error and false.
    /// </summary>
    public bool Check(bool checkToggled)
	{
        int errors = 0;
        if (checkToggled)
        {
            // The solo-check button's raycastTarget serves as its enabled flag, so only buttons
            // that can take clicks are checked, and a selected sender with no line adds no error.
            for (int i = 0; i < Senders.Count; i++)
            {
                //if the button is active and its not checked
                if (Senders[i].soloCheckButton.GetComponent<RawImage>().raycastTarget == true && Senders[i].soloCheckButton.isSelected == false) 
                {
                    //check it
                    Senders[i].soloCheckButton.isSelected = true;
                    //also check if it's wrong
                    if (Senders[i].lineConnected)// check if sender has line so if its not a random unwanted color change of locked line
                    {
                        // if has error false
                        if (Senders[i].SoloCheck(false) == false)
                        {
                            //increase error
                            errors++;
                        }
                    }
                }
                // Toggles the Check button through ButtonActions on every pass; with an empty
                // Senders list this is never reached.
                ButtonActions.SilentlyToggle(UIButton.Check);
            }
            //if errors == 0 return true else false
        }
        else
		{
            for(int i=0; i < Senders.Count; i++)
			{
                //if the button is active and its checked
                if (Senders[i].soloCheckButton.isSelected == true) 
                {
                    //uncheck it
                    Senders[i].SoloUncheck();
                    // Cleared only after SoloUncheck has run on the sender.
                    Senders[i].soloCheckButton.isSelected = false;
                }
                ButtonActions.SilentlyToggle(UIButton.Check);
			}
            // Follows the loop's repeated toggles, so the Check button always ends this path
            // untoggled.
            ButtonActions.SilentlyUntoggle(UIButton.Check);
            //dont care about the return value
		}
        if (checkToggled == true)
        {
            if (errors == 0)
			{
                return true;
            }
            else
			{
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public void ShowAll(bool showAllPressed)
	{
        // Iterator methods do not run until started, so nothing is drawn while the coroutines are
        // being built; they all start in the second loop.
        List<IEnumerator> iEnumerators = new List<IEnumerator>();

        if (showAllPressed == true)
        {
            // Hides the player's lines while the answers show; ReInstatePlayerSelections turns the
            // container back on.
            LineContainer.gameObject.SetActive(false);
            for(int i = 0; i < Senders.Count; i++)
			{
                // Turning off raycast targets on both dots and the solo-check button blocks clicks
                // while the answers are shown.
                Senders[i].GetComponent<Image>().raycastTarget = false;
                Receivers[i].GetComponent<Image>().raycastTarget = false;
                Senders[i].soloCheckButton.GetComponent<RawImage>().raycastTarget = false;
                // Every sender needs a receiver with the same ID, because indexB is used directly
                // as an index into Receivers below.
                int indexB = -1;
                for (int j = 0; j < Receivers.Count; j++)
				{
                    if (Senders[i].ID == Receivers[j].ID)
                    {
                        indexB = j;
                        break;
                    }
				}
                print("i=" + i);
                print("indexB=" + indexB);
                // Passing true marks the line temporary: DrawLine colours it green, sizes it at
                // once and moves it under ShowAllLinesContainer without touching the pending
                // selection.
                iEnumerators.Add(DrawLine(Senders[i].transform, Receivers[indexB].transform, true));
			}

            for(int i=0;i < Senders.Count; i++)
            {
                StartCoroutine(iEnumerators[i]);
            }
        }
        // Subscribers run even when showAllPressed is false.
        ShowAllSubscription?.Invoke();
    }

    public void ReInstatePlayerSelections()
	{
        // Every receiver is made clickable first; the sender loop then locks the receivers of
        // checked links again.
        for (int i = 0; i < Receivers.Count; i++)
        {
            Receivers[i].GetComponent<Image>().raycastTarget = true;
        }

        for (int i=0;i < Senders.Count; i++)
		{
            // Only senders that have a line get a clickable solo-check button.
            if (Senders[i].lineConnected)
            {
                Senders[i].soloCheckButton.GetComponent<RawImage>().raycastTarget = true;
            }
            //if button isnt selected
            if (Senders[i].soloCheckButton.isSelected == false)
            {
                // Unchecked senders become clickable again; a checked sender stays locked, and so
                // does its linked receiver below.
                Senders[i].GetComponent<Image>().raycastTarget = true;
                continue;
            }
            // Indexes Receivers by linkedID, so receiver IDs must equal their positions in the
            // list.
            Receivers[Senders[i].linkedID].GetComponent<Image>().raycastTarget = false;
        }

        // Destroy takes effect at the end of the frame, so childCount does not shrink while this
        // loop walks the children.
        for (int i = 0; i < ShowAllLinesContainer.childCount; i++)
        {
            Destroy(ShowAllLinesContainer.GetChild(i).gameObject);
        }

        LineContainer.gameObject.SetActive(true);

        // Example: 0 active and 0 checked turns the Check button off, 2 of 2 toggles it, and 1 of
        // 2 untoggles it.
        if (NumberOfSlotsChecked == NumberOfSlotsActive)
        {
            if (NumberOfSlotsActive == 0)
            {
                ButtonActions.TurnOff(UIButton.Check);
            }
            else
            {
                ButtonActions.SilentlyToggle(UIButton.Check);
            }
        }
        else
        {
            ButtonActions.SilentlyUntoggle(UIButton.Check);
        }

        // Clicks on the Check button are allowed again whenever any slot is active.
        if (NumberOfSlotsActive > 0)
        {
            ButtonActions.UIButtons[(int)UIButton.Check].GetComponent<NonDrawingGraphic>().raycastTarget = true;
        }
        HideAllSubscription?.Invoke();
	}

    public bool ShouldCheckReActivate()
	{
        return false;
	}

    public void TasksToStopWhenSceneUnloads()
	{

	}

    public Modules ReturnModuleType()
    {
        return Modules.Match;
    }

    public void SecondarySoundWantsMainTrackToPause()
	{
        // Forwards the pause to the GameMaster set by PassGameMaster.
        gameMaster.PauseButtonPressed();
	}


    /// <summary>
    /// Entry point for a dot's click; isReceiver decides which side's handler runs.
    /// </summary>
    public void DotClicked(MatchDot matchDot)
	{
        if (matchDot.isReceiver)
		{
            ReceiverPressed(matchDot);
		} else {
            SenderPressed(matchDot);
		}
	}

    /// <summary>
    /// A repeat click deselects the sender. Otherwise it becomes the enlarged pending sender, any
    /// line it already had is removed, and if a receiver is already waiting the two are joined.
    /// </summary>
    void SenderPressed(MatchDot newDotScript)
	{
        // A second click on the pending sender cancels it and scales its child back to normal.
        if (lastClickedSender == newDotScript)
        {
            LeanTween.scale(lastClickedSender.transform.GetChild(0).gameObject, Vector2.one, .4f).setEase(easeType);
            lastClickedSender = null;
            return;
        }

        // Only one sender is pending at a time, so the previous one shrinks back.
        if (lastClickedSender != null)
        {
            LeanTween.scale(lastClickedSender.transform.GetChild(0).gameObject, Vector2.one, 0.3f).setEase(easeType);
        }

        LeanTween.scale(newDotScript.transform.GetChild(0).gameObject, Vector2.one * 2, 0.3f).setEase(easeType);
        lastClickedSender = newDotScript;

        // An existing link is broken before a new one is made, so each dot holds at most one line.
        if (newDotScript.lineConnected != null)
        {
            int indexOfReceiverLine = 0;
            // Finds the linked receiver by matching its ID.
            for (int i = 0; i < Receivers.Count; i++)
            {
                indexOfReceiverLine = i;
                if (Receivers[i].ID == newDotScript.linkedID)
                {
                    break;
                }
            }

            LeanTween.scale(Receivers[indexOfReceiverLine].transform.GetChild(0).gameObject, Vector2.one, 0.3f).setEase(easeType);
            // The sender's lineConnected is cleared last, after IndexOf has used it to find the
            // line in Lines.
            Receivers[indexOfReceiverLine].lineConnected = null;
            Receivers[indexOfReceiverLine].linkedID = -1;

            newDotScript.linkedID = -1;

            // Lowers NumberOfSlotsActive and disables this sender's solo-check button.
            DissableSoloCheckButton(newDotScript);

            int index = Lines.IndexOf(newDotScript.lineConnected);
            // DestroyImmediate removes the line now rather than at the end of the frame.
            DestroyImmediate(Lines[index]);
            Lines.RemoveAt(index);
            newDotScript.lineConnected = null;
        }

        // StartCoroutine runs DrawLine up to its yield at once, so it reads both pending dots
        // before they are cleared below; this line starts at the receiver.
        if (lastClickedReceiver != null)
        {
            LineCreatorCoroutine = DrawLine(lastClickedReceiver.transform, newDotScript.transform, false);
            StartCoroutine(LineCreatorCoroutine);
            // lastClickedSender was set to the clicked dot above, so this sender's solo-check
            // button is the one enabled.
            EnableSoloCheckButton(lastClickedSender);
            lastClickedSender = null;
            lastClickedReceiver = null;
        }
    }

    /// <summary>
    /// Mirrors SenderPressed for receivers, except that the linked sender is found by indexing
    /// Senders with linkedID rather than by searching IDs.
    /// </summary>
    void ReceiverPressed(MatchDot newDotScript)
    {
        if (lastClickedReceiver == newDotScript)
        {
            LeanTween.scale(lastClickedReceiver.transform.GetChild(0).gameObject, Vector2.one, .4f).setEase(easeType);
            lastClickedReceiver = null;
            return;
        }

        if (lastClickedReceiver != null)
        {
            LeanTween.scale(lastClickedReceiver.transform.GetChild(0).gameObject, Vector2.one, 0.3f).setEase(easeType);
            LeanTween.scale(newDotScript.transform.GetChild(0).gameObject, Vector2.one * 2, 0.3f).setEase(easeType);
        }

        else
        {
            LeanTween.scale(newDotScript.transform.GetChild(0).gameObject, Vector2.one * 2, 0.3f).setEase(easeType);
        }

        lastClickedReceiver = newDotScript;

        if (newDotScript.lineConnected != null)
        {
            // Senders[linkedID] relies on sender IDs equalling their list positions.
            LeanTween.scale(Senders[newDotScript.linkedID].transform.GetChild(0).gameObject, Vector2.one, 0.3f).setEase(easeType);
            Senders[newDotScript.linkedID].lineConnected = null;
            DissableSoloCheckButton(Senders[newDotScript.linkedID]);
            Senders[newDotScript.linkedID].linkedID = -1;

            newDotScript.linkedID = -1;

            // The receiver's own lineConnected is still set here, so IndexOf finds the line before
            // it is cleared.
            int index = Lines.IndexOf(newDotScript.lineConnected);
            DestroyImmediate(Lines[index]);
            Lines.RemoveAt(index);
            newDotScript.lineConnected = null;
        }

        // The line starts at the waiting sender, and that sender's solo-check button is enabled
        // before lastClickedSender is cleared.
        if (lastClickedSender != null)
        {
            LineCreatorCoroutine = DrawLine(lastClickedSender.transform, newDotScript.transform, false);
            StartCoroutine(LineCreatorCoroutine);
            EnableSoloCheckButton(lastClickedSender);
            lastClickedSender = null;
            lastClickedReceiver = null;
        }
    }
    /// <summary>
    /// Called on each solo-check toggle; keeps NumberOfSlotsChecked in step and syncs the Check
    /// button. Example: with 3 active, going from 2 to 3 checked toggles it, and dropping back to 2
    /// untoggles it.
    /// </summary>
    public void SoloCheckIsSelected(bool isSelected)
	{
        if (isSelected)
		{
            NumberOfSlotsChecked++;
		}
        else
		{
            NumberOfSlotsChecked--;
		}

        if (NumberOfSlotsChecked == NumberOfSlotsActive)
        {
            ButtonActions.SilentlyToggle(UIButton.Check);
        }
        else
        {
            ButtonActions.SilentlyUntoggle(UIButton.Check);
        }
    }

    /// <summary>
    /// Counts a newly linked sender and enables its solo-check button. The first active slot turns
    /// the Check button on, and its toggle state then follows the counters, so 1 active with 0
    /// checked leaves it untoggled.
    /// </summary>
    public void EnableSoloCheckButton(MatchDot lastClickedSender)
    {
        NumberOfSlotsActive++;
        lastClickedSender.soloCheckButton.EnableSmallButton();

        if (NumberOfSlotsActive == 1)
        {
            ButtonActions.TurnOn(UIButton.Check);
        }

        if (NumberOfSlotsActive > 0)
        {
            if (NumberOfSlotsChecked == NumberOfSlotsActive)
            {
                ButtonActions.SilentlyToggle(UIButton.Check);
            }
            else
            {
                ButtonActions.SilentlyUntoggle(UIButton.Check);
            }
        }
    }

    /// <summary>
    /// Reverse of EnableSoloCheckButton; when the last active slot goes, the Check button is turned
    /// off rather than untoggled.
    /// </summary>
    public void DissableSoloCheckButton(MatchDot lastClickedSender)
    {
        NumberOfSlotsActive--;
        lastClickedSender.soloCheckButton.DisableSmallButton();

        if (NumberOfSlotsActive == 0)
		{
            ButtonActions.TurnOff(UIButton.Check);
		}
        else if (NumberOfSlotsChecked == NumberOfSlotsActive)
        {
            ButtonActions.SilentlyToggle(UIButton.Check);
        }
        else
        {
            ButtonActions.SilentlyUntoggle(UIButton.Check);
        }
    }

    /// <summary>
    /// Builds a line from StartingPos to EndingPos out of the prefab, stretched to the distance, 10
    /// high and rotated to the angle. If a Physics2D raycast along the straight path hits a
    /// collider, the line is split into two segments through a bend point. Player lines, where
    /// isTemporaryLine is false, record the link on the pending dots and grow over 0.2 seconds;
    /// temporary lines are green, full length at once and moved under ShowAllLinesContainer.
    /// </summary>
    public IEnumerator DrawLine(Transform StartingPos, Transform EndingPos, bool isTemporaryLine)
    {
        newLine = Instantiate(DrawLinePrefab, LineContainer);
        Lines.Add(newLine);

        // The line is anchored at the start dot; afterwards only its rotation and width are set.
        newLine.transform.position = StartingPos.position;
        // Named by its index in Lines.
        newLine.name = "Line" + (Lines.Count - 1);
        if (isTemporaryLine == false)
        {
            // Requires both pending dots to be set; the click handlers pass false only when they
            // are.
            lastClickedSender.lineConnected = newLine;
            lastClickedSender.linkedID = lastClickedReceiver.ID;
            lastClickedReceiver.lineConnected = newLine;
            lastClickedReceiver.linkedID = lastClickedSender.ID;
        }
        else
        {
            newLine.GetComponent<Image>().color = ValrirexGreen;
        }

        //this line of code corrects the hypotheneuse distance
        //and accmodates for the case we want the line
        //to end exactlly on the final receiving spot
        //by calculating the endX final destination
        //this is useful if you want a line to connect
        //on a destination that is not scalled on an animation
        Vector2 startPosition = StartingPos.GetComponent<RectTransform>().anchoredPosition +
            StartingPos.parent.GetComponent<RectTransform>().anchoredPosition;

        Vector2 endPosition = EndingPos.GetComponent<RectTransform>().anchoredPosition +
            EndingPos.parent.GetComponent<RectTransform>().anchoredPosition;

        // Direction and length are in canvas space; for example, start (0,0) and end (300,400)
        // give distance 500 and dir (0.6, 0.8).
        Vector2 dir = (endPosition - startPosition).normalized;
        float distance = Vector2.Distance(startPosition, endPosition);

        // The raycast needs a world-space direction and origin, taken from the transforms
        // themselves.
        Vector2 raycastDir = (Vector2)(EndingPos.position - StartingPos.position).normalized;

        // Start and end are the dots' world positions.
        Vector3 rayLoc2D = StartingPos.position;
        Vector3 endLoc2D = EndingPos.position;

        //THIS RAYCAST IS JUST TO CHECK IF ITS LONGER THAN EXPECTING TO BE
        RaycastHit2D raycastHit2D = Physics2D.Raycast(rayLoc2D, raycastDir, CanvasTransform.localScale.x * distance - 1f);
        // The ray is the canvas distance scaled to world units, minus 1, so it stops just short of
        // the end; any hit means something lies on the straight path.
        if (raycastHit2D.collider != null)
        {
            // The bend sits 42% of the way across in x and 20 below the end's y; for example,
            // start (0,0) and end (100,50) give a bend at (42,30).
            float endX = (endPosition.x - startPosition.x) * 0.42f;
            Vector2 endX2 = new Vector2(startPosition.x + endX, endPosition.y - 20);

            // A helper object under entries_Container turns the bend into a world position: its
            // anchoredPosition is the bend minus the container's anchored position.
            GameObject endZTranseferBaseDot = new GameObject();
            endZTranseferBaseDot.name = "dadot";
            endZTranseferBaseDot.transform.SetParent(entries_Container.transform);
            endZTranseferBaseDot.AddComponent<RectTransform>();

            endZTranseferBaseDot.GetComponent<RectTransform>().anchoredPosition = 
                (endX2 - entries_Container.GetComponent<RectTransform>().anchoredPosition);

            float distance2 = Vector2.Distance(startPosition, endX2);

            raycastDir = (Vector2)(endZTranseferBaseDot.transform.position - StartingPos.position).normalized;
            RaycastHit2D raycastHit2D2 = Physics2D.Raycast(rayLoc2D, raycastDir, CanvasTransform.localScale.x * distance2 - 1f);
            // If the path to the bend is also blocked, the bend moves to 20 below the start's y
            // instead, (42,-20) in the example above, and no further test follows.
            if (raycastHit2D2.collider != null)
            {
                endX = (endPosition.x - startPosition.x) * 0.42f;
                endX2 = new Vector2(startPosition.x + endX, startPosition.y - 20);
                endZTranseferBaseDot.GetComponent<RectTransform>().anchoredPosition =
                       (endX2 - entries_Container.GetComponent<RectTransform>().anchoredPosition);
            }

            Vector2 dir2 = (endX2 - startPosition).normalized;
            float distance1 = Vector2.Distance(startPosition, endX2);

            // The first segment points from the start to the bend.
            float angle = Mathf.Atan2(dir2.y, dir2.x) * Mathf.Rad2Deg;
            newLine.transform.localEulerAngles = new Vector3(0, 0, angle);
            
            newLine2 = Instantiate(DrawLinePrefab, LineContainer);
            if (isTemporaryLine == true)
            {
                newLine2.GetComponent<Image>().color = ValrirexGreen;
            }
            
            // The second segment begins at the bend's world position and is rotated toward the
            // end.
            newLine2.transform.position = endZTranseferBaseDot.transform.position;
            // Gets the first segment's name, since only the first segment is added to Lines.
            newLine2.name = "Line" + (Lines.Count - 1);

            dir2 = (endPosition - endX2).normalized;
            float distance2est = Vector2.Distance(endX2, endPosition);


            float angle2 = Mathf.Atan2(dir2.y, dir2.x) * Mathf.Rad2Deg;
            newLine2.transform.localEulerAngles = new Vector3(0, 0, angle2);

            if (isTemporaryLine == true)
            {
                newLine.GetComponent<RectTransform>().sizeDelta = new Vector2(distance1, 10f);
                newLine2.GetComponent<RectTransform>().sizeDelta = new Vector2(distance2est, 10f);

                // Both segments go under ShowAllLinesContainer so that ReInstatePlayerSelections
                // can destroy them.
                newLine.transform.SetParent(ShowAllLinesContainer);
                newLine2.transform.SetParent(ShowAllLinesContainer);
            }
            else
            {
                // The sequence grows the first segment to distance1 + 2 and only then the second,
                // so the line seems to draw from start to end.
                LTSeq seq = LeanTween.sequence(true);
                // Locals are captured because newLine and newLine2 are overwritten by the next
                // DrawLine call; each callback keeps resizing its own segment.
                GameObject grownLine = newLine;
                GameObject grownLine2 = newLine2;

                seq.append(LeanTween.value(newLine, 0, distance1 + 2, 0.2f)
                    .setOnUpdate((float width) => grownLine.GetComponent<RectTransform>().sizeDelta = new Vector2(width, 10f)));

                seq.append(LeanTween.value(newLine2, 0, distance2est, 0.2f)
                    .setOnUpdate((float width) => grownLine2.GetComponent<RectTransform>().sizeDelta = new Vector2(width, 10f)));

                // Parented to the first segment, so removing the Lines entry also removes it.
                newLine2.transform.SetParent(newLine.transform);
            }
        }
        else
        {
            // Straight case: a single segment rotated to the start-to-end angle.
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            newLine.transform.localEulerAngles = new Vector3(0, 0, angle);

            if (isTemporaryLine == true)
            {
                newLine.GetComponent<RectTransform>().sizeDelta = new Vector2(distance, 10f);
                newLine.transform.SetParent(ShowAllLinesContainer);
            }
            else
            {
                GameObject grownLine = newLine;
                LeanTween.value(newLine, 0, distance, 0.2f)
                        .setOnUpdate((float width) => grownLine.GetComponent<RectTransform>().sizeDelta = new Vector2(width, 10f));
            }
        }
        // All the work above happens on the frame StartCoroutine is called; this single yield is
        // what makes the method a coroutine.
        yield return null;
    }

    /// <summary>
    /// Resizes whatever newLine holds, which is the latest line drawn.
    /// </summary>
    public void LineIncrease(float width)
    {
        newLine.GetComponent<RectTransform>().sizeDelta = new Vector2(width, 10f);
    }

    /// <summary>
    /// Same as LineIncrease, for the second segment of the latest bent line.
    /// </summary>
    public void LineIncrease2(float width)
    {
        newLine2.GetComponent<RectTransform>().sizeDelta = new Vector2(width, 10f);
    }

    /// <summary>
    /// Index 0 is check, 1 uncheck, 2 show-all and 3 hide-all; any other index is ignored.
    /// </summary>
    public void RegisterAnAction(int index, Action action)
	{
        switch (index)
		{
            case 0:
                this.MassChecklSubscription += action;
                break;
            case 1:
                this.MassUncheckSubscription += action;
                break;
            case 2:
                this.ShowAllSubscription += action;
                break;
            case 3:
                this.HideAllSubscription += action;
                break;
            default:
                break;
		}
	}

    /// <summary>
    /// Starts the second part of the exercise only when that component is attached.
    /// </summary>
    public void TaskCompleted()
	{
        if (this.GetComponent<TriggerSecondPartOfExersice>() != null)
            this.GetComponent<TriggerSecondPartOfExersice>().Begin(this.gameMaster);
	}

    public void GetResultFromSecondaryCheck(bool _secondaryCheck)
	{ }

    public void HideThisTask()
    {
    }
}
