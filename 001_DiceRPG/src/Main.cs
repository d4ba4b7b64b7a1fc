using System.Collections.Generic;

/// <summary>
/// The main scene's root: it holds the map being shown, if any.
/// </summary>
public class Main
{
    private static Main _instance;

    public static Main Instance
    {
        get { return _instance ?? (_instance = new Main()); }
    }

    /// <summary>
    /// Set by the map screen; null while no map is shown.
    /// </summary>
    public MapController MapController { get; set; }
}

public class MapController
{
    public MapDefinition Map { get; set; }
}

public class MapDefinition
{
    public string ID { get; set; }
}

/// <summary>
/// The player's progress on one map: where the player stands and which encounters are cleared.
/// </summary>
public class MapProgress
{
    public int PlayerLocation { get; set; }

    public List<int> ClearedEncounterIndexes { get; set; } = new List<int>();
}
