/// <summary>
/// Runs the scripted tutorials; CurrentTutorial is null while none is running.
/// </summary>
public class TutorialManager
{
    private static TutorialManager _instance;

    public static TutorialManager Instance
    {
        get { return _instance ?? (_instance = new TutorialManager()); }
    }

    public string CurrentTutorial { get; private set; }
}

/// <summary>
/// The player's progress through the tutorial map. While AwardOverride is not None, loot gives
/// that award type.
/// </summary>
public class TutorialState
{
    public bool TutorialMapComplete { get; set; }

    public int TutorialMapProgress { get; set; }

    public LootManager.AwardType AwardOverride { get; set; } = LootManager.AwardType.None;
}
