/*
 * Contract for a place-in-order game: given-info indices, an intro time and handling of a clicked
 * tile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public interface IGameBooksSteps_PlaceInCorrectOrder
{
    public List<int> ChooseInfoGiven_List { get; }

    public int IntroTime { get; }

    bool ImageClicked(BookSteps_PlaceInCorrectOrderTile tileScript);
}
