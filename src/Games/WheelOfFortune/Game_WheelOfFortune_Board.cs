/*
 * Lays a phrase out on a fixed grid of letter tiles and reveals the tiles as letters are guessed.
 * SetUpBoard_coroutine resets every tile, waits two seconds, then centres each word on its own row
 * and records the tiles it fills in TilesUsed. RevealLetter and RevealAll walk only those recorded
 * tiles and recompute allTilesRevealed, which the manager reads right after each reveal to decide
 * whether the round is won.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Games.WheelOfFortune
{
    public class Game_WheelOfFortune_Board : MonoBehaviour
    {
        public Material greenMaterial;
        public Material whiteMaterial;
        public Game_WheelOfFortune_Tile[] TileScript;
        public List<Game_WheelOfFortune_Tile> TilesUsed;
        [SerializeField] private AudioClip correct; 

        public bool allTilesRevealed = false;
        /// <summary>
        /// Starts from true and drops to false as soon as any used tile still reports Hidden, so an
        /// empty TilesUsed counts as fully revealed.
        /// </summary>
        void RevealCommon(char letter, bool revealAll)
        {
            allTilesRevealed = true;

            for (int t = 0; t < TilesUsed.Count; t++)
            {
                TileStates tileState = revealAll == true ? TilesUsed[t].Reveal(' ') : TilesUsed[t].Reveal(letter);

                if (tileState == TileStates.Hidden)
                {
                    print(TilesUsed[t].transform.name);
                    print(t);

                    allTilesRevealed = false;
                }
            }
        }

        public void RevealLetter(char _letter)
        {
            RevealCommon(_letter, revealAll: false);
        }

        public void RevealAll()
        {   RevealCommon(' ', revealAll: true);
            SoundManager_static.PlaySound(correct,false);
        }

        /// <summary>
        /// Tile count of each board row in order; TileScript is indexed row after row, so row 2
        /// starts at 12 + 14 = 26.
        /// </summary>
        int[] TilesPerLine = new int[] { 12, 14, 14, 12 };

        internal IEnumerator SetUpBoard_coroutine(string _phrase)
        {
            ResetBoard();
            yield return new WaitForSeconds(2);
            //separating the phrase into the words it is made of

            TilesUsed = new List<Game_WheelOfFortune_Tile>();

            // Each space-separated word goes on the next row, so word w uses row w.
            string[] words = _phrase.Split(' ');
            int q = 0;

            for (int w = 0; w < words.Length; w++)
            {
                print(words[w]);
                // Centres the word in its row, then q shifts it to the row's first tile. Example:
                // "HELLO" on row 0 gives (12 - 5) / 2 = 3, tiles 3..7; "WORLD" on row 1 gives (14
                // - 5) / 2 = 4, plus q = 12, tiles 16..20.
                int paddingLeft = (TilesPerLine[w] - words[w].Length) / 2;
                print(paddingLeft);
                paddingLeft += q;

                print(paddingLeft); q += TilesPerLine[w];

                int k = 0;
                for (int j = paddingLeft; j < words[w].Length + paddingLeft; j++)
                {
                    TileScript[j].Setup(words[w][k], whiteMaterial);
                    TilesUsed.Add(TileScript[j]);
                    k++;
                }

            }

        }

        private void ResetBoard()
        {
            for (int t = 0; t < TileScript.Length; t++)
            {
                TileScript[t].ResetTile(greenMaterial, t);
            }
        }
    }
}
