/*
 * Holds one team's palette and hands colors out to players. Each PlayerColors entry's
 * HasBeenChosen flag records whether it is taken. GetNextPlayerColor picks the first entry not in
 * PlayerColorContainer's selected colors and flags it. TryRemoveColor clears a flag to release a
 * color, and HasPossibleColors reports whether any entry is unflagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;


[System.Serializable]
public class TeamColors
{
    public TeamColor _TeamColor;
    public List<PlayerColors> _PlayerColors = new List<PlayerColors>();

    public bool GetNextPlayerColor(out PlayerColors targetColor)
    {
        // On failure the caller gets this fresh, unlisted PlayerColors along with false.
        targetColor = new PlayerColors();
        var chosenColors = PlayerColorContainer.GetPlayerSelectColors();

        foreach (var playerColor in _PlayerColors)
        {
            if (!chosenColors.Contains(playerColor))
            {
                playerColor.HasBeenChosen = true;
                targetColor = playerColor;
                return true;
            }
        }
        return false;
    }

    public bool HasPossibleColors()
    {
        bool possibleColor = false;
        foreach (var playerColor in _PlayerColors)
        {
            if(!playerColor.HasBeenChosen)
            {
                possibleColor = true;
                break;
            }
        }
        return possibleColor;
    }

    public bool TryRemoveColor(PlayerColors playerColor)
    {
        foreach (var color in _PlayerColors)
        {
            // Matches with ==, and only the first match is released.
            if (color == playerColor)
            {
                color.HasBeenChosen = false;
                return true;
            }
        }
        return false;
    }
}
