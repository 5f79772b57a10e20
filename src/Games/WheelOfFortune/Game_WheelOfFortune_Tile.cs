using UnityEngine;
using TMPro;

namespace Games.WheelOfFortune
{
    /// <summary>
    /// One tile of the board. Not in use it is blank in the board's green; in use it turns white
    /// and hides its letter until that letter is called. Letters are matched without case, since
    /// the board gets the phrase before it is upper-cased.
    /// </summary>
    public class Game_WheelOfFortune_Tile : MonoBehaviour
    {
        public TMP_Text letterTMP;
        public TileStates state = TileStates.notInUse;
        private char letter = ' ';

        public void Awake()
        {
            if (letterTMP == null)
                letterTMP = GetComponentInChildren<TMP_Text>();
        }

        /// <summary>
        /// The index is the tile's place on the board and names it, so a tile reported by the
        /// board can be found.
        /// </summary>
        public void ResetTile(Material notInUseMaterial, int index)
        {
            state = TileStates.notInUse;
            letter = ' ';
            name = "Tile " + index;
            GetComponent<Renderer>().material = notInUseMaterial;
            letterTMP.text = string.Empty;
        }

        /// <summary>
        /// A character that no player can call (an apostrophe, a hyphen) is shown at once.
        /// </summary>
        public void Setup(char _letter, Material inUseMaterial)
        {
            letter = char.ToUpperInvariant(_letter);
            GetComponent<Renderer>().material = inUseMaterial;
            letterTMP.text = string.Empty;
            state = TileStates.Hidden;

            if (!char.IsLetter(letter))
                Show();
        }

        /// <summary>
        /// ' ' reveals the tile whatever its letter. Returns the tile's state after the call.
        /// </summary>
        public TileStates Reveal(char _letter)
        {
            if (state == TileStates.Hidden && (_letter == ' ' || char.ToUpperInvariant(_letter) == letter))
                Show();

            return state;
        }

        private void Show()
        {
            letterTMP.text = letter.ToString();
            state = TileStates.Revealed;
        }
    }
}
