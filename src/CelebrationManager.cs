using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// End-of-game panel: shows the selected character with a message, with the victory sound for a
/// win and the wrong-answer sound for a bad ending. Messages may hold TMP tags such as &lt;br&gt;.
/// </summary>
public class CelebrationManager : MonoBehaviour
{
    /// <summary>
    /// Index into characters of the one shown next.
    /// </summary>
    public int _characterSelection;
    [SerializeField] private List<Sprite> characters = new List<Sprite>();
    [SerializeField] private Image characterImage;
    [SerializeField] private TMP_Text messageTMP;
    [SerializeField] private GameObject celebrationPanel;

    /// <summary>
    /// Picks the character whose sprite has this name, e.g. the winning team's avatar name. An
    /// unknown name leaves the selection as it was.
    /// </summary>
    public void SetCharacter(string characterName)
    {
        for (int i = 0; i < characters.Count; i++)
        {
            if (characters[i].name == characterName)
            {
                _characterSelection = i;
                return;
            }
        }
    }

    public void BeginCelebration(string message)
    {
        ShowThePanel(message);
        SoundManager_static.PlayVictorySound();
    }

    public void BadEnding(string message)
    {
        ShowThePanel(message);
        SoundManager_static.PlayExerciseResult(false);
    }

    private void ShowThePanel(string message)
    {
        // Games without character pictures leave the image as it is.
        if (characters.Count > 0)
        {
            characterImage.sprite = characters[_characterSelection];
        }
        messageTMP.text = message;
        celebrationPanel.SetActive(true);
    }
}
