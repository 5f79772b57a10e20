/*
 * Keeps a multi-page notepad on one shared RawImage texture. notePadPages holds a stored copy of
 * each page's pixels, and ListOfItemContainers holds one shown-or-hidden container per page for
 * the Image children placed on the pad. pageIndex is one-based, so page n lives at index n-1 in
 * both lists and in whiteboardInteraction.myDrawable.notepadBlocks, which holds each page's undo
 * state. Switching pages stores the live texture into the current slot, moves loose Image children
 * into the current container, and copies the target page's pixels back into the live texture. The
 * counter label, arrows, delete button and undo/redo buttons are refreshed after changes.
 */
using System;
using System.Collections.Generic;
using Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class NotePadManager : MonoBehaviour
{
    /// <summary>
    /// Index i holds page i+1. Index 0 first references the live texture itself rather than a copy,
    /// until StoreExistingPage replaces it.
    /// </summary>
    public List<Texture2D> notePadPages = new List<Texture2D>();
    public List<Transform> ListOfItemContainers = new List<Transform>();
    /// <summary>
    /// One-based current page number; subtract one to index the lists and notepadBlocks.
    /// </summary>
    public int pageIndex = 1;

    /// <summary>
    /// Fully transparent colour used to blank new pages.
    /// </summary>
    private Color32 empty = new Color(0.0f, 0.0f, 0.0f, 0.0f);  

    public TMP_Text pageCounter;


    public Sprite EnabledArrowNext;
    public Sprite DisabledArrowNext;

    public Sprite EnabledArrowPrevious;
    public Sprite DisabledArrowPrevious;

    public Image NextPageButton;
    public Image PreviousPageButton;

    public WhiteboardInteraction whiteboardInteraction;

    public RawImage notePadRawImage;

    public Canvas ConfirmationCanvas;
    public RawImage RemoveButton;

    /// <summary>
    /// Rebuilds the notepad as a single page. All containers are destroyed, block 0 is reset with
    /// the current notepad texture as its first undo snapshot and zero steps, and one container is
    /// created and then shown. Image items parented directly on the RawImage are not touched here.
    /// </summary>
    public void InstantiateNotePad()
    {
        // I must destroy all the containers and recreate a single one
        for (int i = ListOfItemContainers.Count - 1; i >= 0; i--)
        {
            Destroy(ListOfItemContainers[i].gameObject);
        }
        
           whiteboardInteraction.myDrawable.notepadBlocks[0] = new FreeDraw.Drawable2.NotepadBlocks();
            whiteboardInteraction.myDrawable.notepadBlocks[0].undoStepsNotePadColor[0] = whiteboardInteraction.myDrawable.notePadTexture.GetPixels32();
            whiteboardInteraction.myDrawable.notepadBlocks[0].stepsTaken = 0;
            whiteboardInteraction.myDrawable.notepadBlocks[0].undoCounter = 0;


        notePadRawImage.texture = whiteboardInteraction.myDrawable.notePadTexture;

        // The loop above only destroys the objects; clearing the list lets CreateNewItemsContainer
        // add the new container at index 0.
        ListOfItemContainers.Clear();
        notePadPages.Clear();
        
        pageIndex = 1;
        
        notePadPages.Add(notePadRawImage.texture as Texture2D);
        CreateNewItemsContainer();
        
        ListOfItemContainers[0].gameObject.SetActive(true);
        UpdatePageCounterString();
    }

    /// <summary>
    /// Stores the current page, files its loose items into its container and hides it, then appends
    /// a blank page with a new container. pageIndex jumps to the new last page: on page 2 of 3 it
    /// becomes 4. The blank pixels are loaded into the live texture before block pageIndex-1 takes
    /// that texture as its first undo snapshot.
    /// </summary>
    public void AddNewPage()
    {
        StoreExistingPage();
        MoveAllChildrenToContainer(pageIndex);
        ListOfItemContainers[pageIndex-1].gameObject.SetActive(false);       
        AddANewEmptyPage();
       
        pageIndex = ListOfItemContainers.Count;  
        ListOfItemContainers[pageIndex - 1].gameObject.SetActive(true);
        
        LoadPageTexture(pageIndex-1);
        
        whiteboardInteraction.myDrawable.notepadBlocks[pageIndex - 1] = new FreeDraw.Drawable2.NotepadBlocks();
        whiteboardInteraction.myDrawable.notepadBlocks[pageIndex - 1].undoStepsNotePadColor[0] = whiteboardInteraction.myDrawable.notePadTexture.GetPixels32();
        UpdatePageCounterString();
        // With at least two pages now, deletion is allowed.
        RemoveButton.raycastTarget = true;
        DesideTheMovementButtons();
    }

  
    public void AskForDeletionConfirmation()
    {
        ConfirmationCanvas.enabled = true;
        ConfirmationCanvas.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
       
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    public void DeletingPageCanceled()
    {
        ConfirmationCanvas.enabled = false;
        ConfirmationCanvas.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Removes the current page's loose items, stored pixels and container, then shifts the later
    /// notepadBlocks down one slot so block indices keep matching page indices. If the last page
    /// was deleted, pageIndex moves back one; otherwise the following page takes over the same
    /// number. For example, deleting page 3 of 3 leaves page 2 of 2, and deleting page 1 of 3
    /// leaves page 1 showing the former page 2.
    /// </summary>
    public void DeletePage()
    {
        ConfirmationCanvas.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        ConfirmationCanvas.enabled = false;
        DeleteAllItemsInRawImage();
        notePadPages.RemoveAt(pageIndex-1);
        Destroy(ListOfItemContainers[pageIndex - 1].gameObject);
        ListOfItemContainers.RemoveAt(pageIndex - 1);
        for (int i = pageIndex - 1; i < notePadPages.Count; i++)
        {
            whiteboardInteraction.myDrawable.notepadBlocks[i] = whiteboardInteraction.myDrawable.notepadBlocks[i + 1];
        }

        if(pageIndex >(notePadPages.Count))
        {
            pageIndex--; 
        }

        LoadPageTexture(pageIndex-1);
        ListOfItemContainers[pageIndex - 1].gameObject.SetActive(true);
       

        // A single remaining page cannot be deleted, matching DecideToOpenTheDeleteButton.
        if (notePadPages.Count == 1)
        {
            RemoveButton.raycastTarget = false;    
            
        }
        
        UpdatePageCounterString();
        DesideTheMovementButtons();
    }

    /// <summary>
    /// Containers are swapped first. Then the live pixels are stored and loose items are filed into
    /// the current container, before pageIndex advances and the next page's pixels load. A next
    /// page has to exist; DesideTheMovementButtons disables the arrow on the last page.
    /// </summary>
    public void GoToNextPage()
    {
        ListOfItemContainers[pageIndex].gameObject.SetActive(true);
        ListOfItemContainers[pageIndex - 1].gameObject.SetActive(false);  
        StoreExistingPage();
        MoveAllChildrenToContainer(pageIndex);  
        pageIndex++;
        UpdatePageCounterString();
        
        LoadPageTexture(pageIndex-1);
        DesideTheMovementButtons();
    }

    /// <summary>
    /// Same steps as GoToNextPage in the other direction; needs pageIndex to be at least 2.
    /// </summary>
    public void GoToPreviousPage()
    {
        ListOfItemContainers[pageIndex - 1].gameObject.SetActive(false);
        ListOfItemContainers[pageIndex - 2].gameObject.SetActive(true); 
        StoreExistingPage();
        MoveAllChildrenToContainer(pageIndex);
        pageIndex--;
        UpdatePageCounterString();
        
        LoadPageTexture(pageIndex-1);
        DesideTheMovementButtons();
    }

    public void UpdatePageCounterString()
    {
        pageCounter.text = pageIndex + "/" + notePadPages.Count;
    }

    /// <summary>
    /// Copies the live texture into a new RGBA32 texture and puts it in the current slot, so later
    /// drawing on the shared texture no longer changes the stored page. GetPixels32 requires the
    /// RawImage texture to be a readable Texture2D.
    /// </summary>
    public void StoreExistingPage()
    {
        Texture2D freshPage = new Texture2D(notePadRawImage.texture.width, notePadRawImage.texture.height, TextureFormat.RGBA32, false);
        freshPage.name = pageIndex.ToString();
        
        freshPage.SetPixels32((notePadRawImage.texture as Texture2D).GetPixels32());
        freshPage.Apply();
        notePadPages[pageIndex-1] = freshPage;
        
    }

    public void AddANewEmptyPage()
    {
        Texture2D freshPage = new Texture2D(notePadRawImage.texture.width, notePadRawImage.texture.height, TextureFormat.RGBA32, false); 
        freshPage.name = (notePadPages.Count+ 1).ToString();
        freshPage = ClearTexture(freshPage);
        notePadPages.Add(freshPage);
        CreateNewItemsContainer();
    }

    /// <summary>
    /// Writes an array sized from the live texture, filled through the Extensions Fill helper with
    /// the transparent colour, so t2d must have the same size for SetPixels32.
    /// </summary>
    public Texture2D ClearTexture(Texture2D t2d)
    {
        Color32[] temp = new Color32[notePadRawImage.texture.width * notePadRawImage.texture.height];
        temp.Fill(new Color32[1] { empty });
        t2d.SetPixels32(temp);
        t2d.Apply();
        return t2d;
    }

  
    /// <summary>
    /// Copies the stored pixels into the live texture in place, so myDrawable.notePadTexture, which
    /// InstantiateNotePad assigned to the RawImage, stays the object being drawn on.
    /// </summary>
    public void LoadPageTexture(int index)
    {      
        Color32[] temp = notePadPages[index].GetPixels32();
        (notePadRawImage.texture as Texture2D).SetPixels32(temp);
        (notePadRawImage.texture as Texture2D).Apply();

    }

    /// <summary>
    /// Clears the current page only: its loose items, the items in its container, and every undo
    /// snapshot after the first.
    /// </summary>
    public void ResetNotePad()
    {
        DeleteAllItemsInRawImage();             
        DeleteItemsInItemContainer();
        DeleteAllPageUndoSteps();
        
    }

    /// <summary>
    /// Slot 0 is kept as the base snapshot; later slots are nulled and both counters are reset to
    /// zero.
    /// </summary>
    private void DeleteAllPageUndoSteps()
    {
        whiteboardInteraction.myDrawable.notepadBlocks[pageIndex-1].undoCounter = 0; 
        whiteboardInteraction.myDrawable.notepadBlocks[pageIndex-1].stepsTaken = 0;
          
        for (int i=1;i<whiteboardInteraction.myDrawable.notepadBlocks[pageIndex-1].undoStepsNotePadColor.Length;i++)
        {
            whiteboardInteraction.myDrawable.notepadBlocks[pageIndex-1].undoStepsNotePadColor[i] = null;
        }
    }

    private void DeleteItemsInItemContainer()
    {
        Transform transform1 = ListOfItemContainers[pageIndex-1];
        
        for (int i=transform1.childCount-1;i>=0;i--)
        {
            Destroy(transform1.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Each container is a RectTransform child of the RawImage, named by its list position, and
    /// starts hidden unless activate is true.
    /// </summary>
    public void CreateNewItemsContainer(bool activate = false)
    {
        GameObject container = new GameObject("Items Container "+ListOfItemContainers.Count, typeof(RectTransform));
        container.transform.SetParent(notePadRawImage.transform, false);
       
        container.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
       
        if (!activate)
        {
            container.SetActive(false);
        }
       
        ListOfItemContainers.Add(container.transform);
        
    }

    public Transform ReturnTransformOfItemContainer()
    {
        return ListOfItemContainers[pageIndex-1];
    }

    /// <summary>
    /// Takes a one-based container number and treats 0 as 1. Only direct children with an Image
    /// component are moved, so the containers themselves, which have no Image, stay in place. The
    /// loop runs backwards because reparenting removes children from the RawImage.
    /// </summary>
    public void MoveAllChildrenToContainer(int containerNumber)
    {
        if (containerNumber == 0)
        {
            containerNumber = 1;
        }

        
        for (int i=notePadRawImage.transform.childCount-1;i>=0;i--)
        {
            if (notePadRawImage.transform.GetChild(i).GetComponent<Image>())
            {
                notePadRawImage.transform.GetChild(i).transform.SetParent(ListOfItemContainers[containerNumber - 1]);
            }
        }

    }

    /// <summary>
    /// Uses the same Image filter as MoveAllChildrenToContainer, so the containers survive.
    /// </summary>
    public void DeleteAllItemsInRawImage()
    {
        for (int i = notePadRawImage.transform.childCount - 1; i >=0 ; i--)
        {
            if (notePadRawImage.transform.GetChild(i).GetComponent<Image>())
            {
                Destroy(notePadRawImage.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// The arrows follow pageIndex against the container count: page 1 disables previous, the last
    /// page disables next, and with a single page both are disabled. Undo/redo buttons are then
    /// refreshed for the zero-based page.
    /// </summary>
    public void DesideTheMovementButtons()
    {
        if (pageIndex == 1)
        {
            PreviousPageButton.sprite = DisabledArrowPrevious;
            PreviousPageButton.raycastTarget = false;
        }
        else
        {
            PreviousPageButton.sprite = EnabledArrowPrevious;
            PreviousPageButton.raycastTarget = true;
        }


        if (pageIndex == ListOfItemContainers.Count)
        {
            NextPageButton.sprite = DisabledArrowNext;
            NextPageButton.raycastTarget = false;
        }
        else
        {
            NextPageButton.sprite = EnabledArrowNext;
            NextPageButton.raycastTarget =true;
        }

        whiteboardInteraction.DecideTheFateOfDoUndoButtons(pageIndex - 1);
    }
    

    /// <summary>
    /// Leaves both lists empty, so pages must be rebuilt before any call that indexes by pageIndex.
    /// </summary>
    public void DeleteTheFirstEntry()
    {
        Destroy(ListOfItemContainers[0].gameObject);
        ListOfItemContainers.Clear();
        notePadPages.Clear();
    }

    public void DecideToOpenTheDeleteButton()
    {
        if (notePadPages.Count > 1)
        {
            RemoveButton.raycastTarget = true;     
        }
        
    }


    /// <summary>
    /// Container 0 keeps whatever active state it already has.
    /// </summary>
    public void DissableAllAllItemContainersExceptTheFirst()
    {
        for (int i=1;i<ListOfItemContainers.Count;i++)
        {
            ListOfItemContainers[i].gameObject.SetActive(false);
        }
    }
    
}
