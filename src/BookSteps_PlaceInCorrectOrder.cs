using UnityEngine;
using System.Collections.Generic;



//As the name suggests, you will need to place the slots in the correct place.
[RequireComponent(typeof(AudioSource))]
public class BookSteps_PlaceInCorrectOrder : MonoBehaviour
{
    public static BookSteps_PlaceInCorrectOrder Instance;

    // Ο στόχος: Η γωνία της εικόνας στην οποία δείχνει
    public int[] desiredOrder = new int[4] { 2, 3, 0, 1 };

    // All the slots must be children of this transform's object
    public Transform Slots;

    // What plays when two tile images are swapped
    public AudioClip swapSound;

    // Αυτή είναι η λίστα στην οποία έχει φτάσει το παιχνίδι, υπολογίζεται από 
    // τις επιλογές του χρήστη σε συνδυασμό με τα swaps
    public List<int> actualOrder;

    // Data on corner positions
    public Transform[] imageTransforms;
    Vector3[] targetPositions;
    
    // ταυτοποίηση και διαχείριση των συναντήσεων που μπορούν να προκύψουν
    BookSteps_PlaceInCorrectOrderTile firstSelected;
    BookSteps_PlaceInCorrectOrderTile secondSelected;

    AudioSource localAudioSource;

    void Awake()
    {
        // we construct the actual playable order by grabbing the same sequence as provided by the desired order array 
        actualOrder = new();
        // The start order is the IDs 0 to n-1 in sequence, so tile IDs must be in that range.
        for (int i = 0; i < desiredOrder.Length; i++)
            actualOrder.Add(i);

        localAudioSource = GetComponent<AudioSource>();

        // The first instance is kept; later ones do not replace it.
        if (Instance == null)
            Instance = this;

        // we collect all the posiiton values in our possible positions
        targetPositions = new Vector3[imageTransforms.Length]; // κρατάμε τις αρχικές θέσεις
        // The start positions are recorded once, before any swap moves the tiles.
        for (int i = 0; i < imageTransforms.Length; i++)
            targetPositions[i] = imageTransforms[i].position; 
    }

    public Vector3 GetTargetPosition(int currentIndex)
    {
        return targetPositions[desiredOrder[currentIndex]];
    }

    public void ImageClicked(BookSteps_PlaceInCorrectOrderTile image)
    {
        if (firstSelected == null)
        {
            firstSelected = image;
            firstSelected.Highlight();
        }
        else
        {
            // Clicking the selected tile again cancels the selection.
            if (firstSelected == image && secondSelected == null) // ακύρωση επιλογής της ήδη επιλεγμένης
            {
                firstSelected.SetToWhite();
                firstSelected = null;
            }
            else
            {
                // While a swap is running, secondSelected is set, so further clicks are ignored
                // until it ends.
                if (secondSelected == null)
                {
                    secondSelected = image;
                    secondSelected.Highlight();
                    SwapImages();
                }
            }
        }
    }

    void SwapImages()
    {
        Vector3 pos1 = firstSelected.transform.position;
        Vector3 pos2 = secondSelected.transform.position;

        // plays a sound effect while swapping
        localAudioSource.PlayOneShot(swapSound);

        // tweeneira την πρώτη εικόνα στη θέση της δεύτερης
        LeanTween.move(firstSelected.gameObject, pos2, 0.5f)
            .setEase(LeanTweenType.easeInOutSine)
            .setOnComplete(() => firstSelected.SetToWhite()); // επαναφορά στο λευκό

        // tweeneira την δεύτερη εικόνα στη θέση της πρώτης
        LeanTween.move(secondSelected.gameObject, pos1, 0.5f)
            .setEase(LeanTweenType.easeInOutSine)
            .setOnComplete(() =>
            {
                secondSelected.SetToWhite();

                // swap actual indexes 
                int visID1 = firstSelected.ID; // ID loaded in editor
                int visID2 = secondSelected.ID; // ID set in editor

                // IDs are swapped by their positions in actualOrder, e.g. [0,1,2,3] swapping IDs 1
                // and 3 gives [0,3,2,1].
                int realIndex1 = actualOrder.IndexOf(visID1);
                int realIndex2 = actualOrder.IndexOf(visID2);

                actualOrder[realIndex1] = visID2;
                actualOrder[realIndex2] = visID1;

                // Both selections are cleared only after the tween ends, so a new pair can be
                // chosen only then.
                firstSelected = null;
                secondSelected = null;

                //check if sequence matches and process accordingly
                if (CheckSequence())
                {
                    DisableButtons();
                    if (GetComponent<ICelebrationForBookSteps>() != null)
                        GetComponent<ICelebrationForBookSteps>().StartCelebration();
                }
            });
    }

    void DisableButtons()
    {
        // Each slot child must have a NonDrawingGraphic; turning off its raycasts locks the
        // finished puzzle.
        for (int i = 0; i < Slots.childCount; i++)
            Slots.GetChild(i).GetComponent<NonDrawingGraphic>().raycastTarget = false;
    }

    bool CheckSequence()
    {
        for (int i = 0; i < desiredOrder.Length; i++)
        {
            // This assumes actualOrder is at least as long as desiredOrder.
            if (desiredOrder[i] != actualOrder[i])
                return false;
        }
        return true;
    }

  
}
