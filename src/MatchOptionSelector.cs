using UnityEngine;

/// <summary>
/// A row of a match type's options: left and right step one value of MatchOptions through the
/// values listed for it, wrapping round, and the row shows the value (a time limit below zero as
/// "Off") each time its options open.
/// </summary>
public class MatchOptionSelector : HorizontalSelector
{
    public enum OptionType
    {
        Rounds,
        ScoreToWin,
        Lives,
        TimeLimit
    }

    [SerializeField]
    private OptionType _Option;

    [SerializeField]
    private int[] _Values = new int[0];

    [SerializeField]
    private UILabel _ValueLabel;

    /// <summary>
    /// A value not in the list counts as the first one.
    /// </summary>
    protected override void ChangeValue(PlayerSettingsItemDirection direction)
    {
        if (_Values.Length == 0)
        {
            return;
        }

        int index = Mathf.Max(System.Array.IndexOf(_Values, GetValue()), 0);
        index = (index + (int)direction + _Values.Length) % _Values.Length;
        SetValue(_Values[index]);
        ShowValue();
    }

    private void ShowValue()
    {
        if (_ValueLabel != null)
        {
            int value = GetValue();
            _ValueLabel.text = value < 0 ? "Off" : value.ToString();
        }
    }

    private int GetValue()
    {
        switch (_Option)
        {
            case OptionType.Rounds:
                return MatchOptions.Rounds;
            case OptionType.ScoreToWin:
                return MatchOptions.ScoreToWin;
            case OptionType.Lives:
                return MatchOptions.GameLives;
            default:
                return MatchOptions.GameTimeOption;
        }
    }

    private void SetValue(int value)
    {
        switch (_Option)
        {
            case OptionType.Rounds:
                MatchOptions.Rounds = value;
                break;
            case OptionType.ScoreToWin:
                MatchOptions.ScoreToWin = value;
                break;
            case OptionType.Lives:
                MatchOptions.GameLives = value;
                break;
            default:
                MatchOptions.GameTimeOption = value;
                break;
        }
    }
}
