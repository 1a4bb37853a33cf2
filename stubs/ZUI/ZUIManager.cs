// Stand-in for the ZUI menu manager: only what the game calls; keeps a menu history instead of animating menus.
using System.Collections.Generic;

/// <summary>
/// A plain singleton (not a component). history holds the menus opened, last one current;
/// Back() drops the current one, returning to the previous menu, and counts the call.
/// </summary>
public class ZUIManager
{
    static ZUIManager instance;

    /// <summary>The manager, made on first use; set it to null to start over with a fresh one.</summary>
    public static ZUIManager Instance
    {
        get => instance ?? (instance = new ZUIManager());
        set => instance = value;
    }

    /// <summary>Menus opened, oldest first; the last is the one shown.</summary>
    public List<string> history = new List<string>();

    /// <summary>How many times Back() was called.</summary>
    public int backCount;

    /// <summary>Returns to the previous menu: the current one leaves the history.</summary>
    public void Back()
    {
        backCount++;
        if (history.Count > 0) history.RemoveAt(history.Count - 1);
    }
}
