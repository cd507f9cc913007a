// Stand-in for the native popup plug-in (a device dialog): prints the popup and keeps it open until
// the host answers it with Ok or dismiss, which runs the callback the script gave.
using System;
using System.Collections.Generic;

public class MNPopup
{
    /// <summary>Popups shown and not answered yet, oldest first.</summary>
    public static readonly List<MNPopup> open = new List<MNPopup>();

    public string message { get; private set; }
    readonly Dictionary<string, Action> actions = new Dictionary<string, Action>();
    Action dismissListener;

    public MNPopup(string title, string message) { this.message = message; }

    public void AddAction(string label, Action callback) { actions[label] = callback; }
    public void AddDismissListener(Action callback) { dismissListener = callback; }

    public void Show()
    {
        open.Add(this);
        Console.WriteLine("[popup] " + message.Replace("\n", " / "));
    }

    /// <summary>Host side: presses the action of that label.</summary>
    public void answer(string label)
    {
        open.Remove(this);
        if (actions.TryGetValue(label, out Action callback)) callback();
    }

    /// <summary>Host side: closes the popup without an action.</summary>
    public void dismiss()
    {
        open.Remove(this);
        if (dismissListener != null) dismissListener();
    }
}
