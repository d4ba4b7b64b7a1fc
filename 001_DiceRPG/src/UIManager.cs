using System.Collections.Generic;
using DiceRPG.ServiceModel.Types;
using UnityEngine;

/// <summary>
/// Keeps the stack of open UI windows, whether the active map is shown, and the die shown in the
/// die display window.
/// </summary>
public class UIManager
{
    private static UIManager _instance;
    private readonly List<GameObject> _windows = new List<GameObject>();

    public static UIManager Instance
    {
        get { return _instance ?? (_instance = new UIManager()); }
    }

    public bool ActiveMapShown { get; private set; } = true;

    public Die DisplayedDie { get; private set; }

    /// <summary>
    /// The scene's die display window; it registers itself when it wakes.
    /// </summary>
    public DieDisplayManager DieDisplay { get; set; }

    /// <summary>
    /// The top window, or null when none is open.
    /// </summary>
    public GameObject PeekUIWindow()
    {
        return _windows.Count > 0 ? _windows[_windows.Count - 1] : null;
    }

    /// <summary>
    /// A window already on the stack moves to the top; modal is kept for the callers' signature.
    /// </summary>
    public void PushUIWindow(GameObject window, bool modal)
    {
        _windows.Remove(window);
        _windows.Add(window);
    }

    public void PopUIWindow(GameObject window)
    {
        _windows.Remove(window);
    }

    public void SetActiveMapShown(bool shown)
    {
        ActiveMapShown = shown;
    }

    public bool IsDieDisplayShown()
    {
        return DisplayedDie != null;
    }

    public void ShowDieDisplay(Die die, bool equipDie, bool inspect)
    {
        DisplayedDie = die;
        DieDisplay.Show(die);
    }

    /// <summary>
    /// Called by the die display when it closes, so that the next die can be shown.
    /// </summary>
    public void HideDieDisplay()
    {
        DisplayedDie = null;
    }
}
