using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Team selection panel of the team games: each avatar button adds or removes that avatar's team,
/// and the start button hands the chosen avatars, in the order they were picked, to the game's
/// ICreatePlayers and closes the panel.
/// </summary>
public class AvatarController : MonoBehaviour
{
    /// <summary>
    /// One avatar per entry of avatarButtons, in the same order.
    /// </summary>
    public List<Sprite> ListOfAvatars = new List<Sprite>();
    [SerializeField] private List<Button> avatarButtons = new List<Button>();
    [SerializeField] private Button startButton;
    [SerializeField] private int minimumTeams = 2;
    [SerializeField] private int maximumTeams = 6;
    [SerializeField] private Color selectedColor = Color.white;
    [SerializeField] private Color notSelectedColor = new Color(0.2735849f, 0.2735849f, 0.2735849f);

    private readonly List<Sprite> selectedAvatars = new List<Sprite>();

    public void Start()
    {
        for (int i = 0; i < avatarButtons.Count; i++)
        {
            int index = i;
            avatarButtons[i].onClick.AddListener(() => AvatarPressed(index));
            avatarButtons[i].GetComponent<Image>().color = notSelectedColor;
        }
        startButton.onClick.AddListener(StartPressed);
        startButton.interactable = false;
    }

    /// <summary>
    /// Once maximumTeams are chosen, only a chosen avatar can still be pressed, to remove it.
    /// </summary>
    public void AvatarPressed(int index)
    {
        Sprite avatar = ListOfAvatars[index];
        if (selectedAvatars.Contains(avatar))
        {
            selectedAvatars.Remove(avatar);
            avatarButtons[index].GetComponent<Image>().color = notSelectedColor;
        }
        else if (selectedAvatars.Count < maximumTeams)
        {
            selectedAvatars.Add(avatar);
            avatarButtons[index].GetComponent<Image>().color = selectedColor;
        }
        startButton.interactable = selectedAvatars.Count >= minimumTeams;
    }

    /// <summary>
    /// The game is the ICreatePlayers found among the loaded scripts.
    /// </summary>
    public void StartPressed()
    {
        ICreatePlayers game = null;
        foreach (MonoBehaviour script in FindObjectsByType<MonoBehaviour>(FindObjectsSortMode.None))
        {
            if (script is ICreatePlayers)
            {
                game = (ICreatePlayers)script;
                break;
            }
        }
        gameObject.SetActive(false);
        game.CreateThePlayers(new List<Sprite>(selectedAvatars));
    }
}
