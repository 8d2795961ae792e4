using System.Collections.Generic;

/// <summary>
/// The menu screen shown now and the screens the user came through to reach it, so that Back
/// steps to the one before.
/// </summary>
public static class DialogsHelper
{
    private static readonly List<GameDialog> history = new List<GameDialog> { GameDialog.MainMenu };

    /// <summary>
    /// Setting a screen already in the history steps back to it; a new one is added on top.
    /// </summary>
    public static GameDialog CurrentDialog
    {
        get { return history[history.Count - 1]; }
        set
        {
            int index = history.IndexOf(value);
            if (index >= 0)
            {
                history.RemoveRange(index + 1, history.Count - index - 1);
            }
            else
            {
                history.Add(value);
            }
        }
    }

    /// <summary>
    /// The screen Back leads to: the one before the current, or the main menu.
    /// </summary>
    public static GameDialog PreviousDialog
    {
        get { return history.Count > 1 ? history[history.Count - 2] : GameDialog.MainMenu; }
    }

    public static bool IsInGame
    {
        get { return CurrentDialog == GameDialog.Game; }
    }

    public static void PopLastDialog()
    {
        if (history.Count > 1)
        {
            history.RemoveAt(history.Count - 1);
        }
        else
        {
            history[0] = GameDialog.MainMenu;
        }
    }
}
