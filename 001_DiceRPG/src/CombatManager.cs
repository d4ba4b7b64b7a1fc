using DiceRPG.ServiceModel.Types;

/// <summary>
/// Holds the state of the combat being fought; out of combat it is an empty OutOfCombat state.
/// </summary>
public class CombatManager
{
    private static CombatManager _instance;

    private CombatManager()
    {
        CurrentCombatState = new CombatStateBlob(null);
    }

    public static CombatManager Instance
    {
        get { return _instance ?? (_instance = new CombatManager()); }
    }

    public CombatStateBlob CurrentCombatState { get; set; }

    /// <summary>
    /// The attacker or the defender with this instance id, else null.
    /// </summary>
    public ICombatant GetCombatantWithID(string id)
    {
        CombatStateBlob state = CurrentCombatState;
        if (state.CurrentAttacker != null && state.CurrentAttacker.InstanceID == id)
            return state.CurrentAttacker;

        return state.AllDefenders == null ? null : state.AllDefenders.Find(defender => defender.InstanceID == id);
    }

    /// <summary>
    /// Stars earned by the turns taken in the current map encounter: 3 within GoldTurns, 2 within
    /// SilverTurns, else 1. Other encounters earn 0.
    /// </summary>
    public static int GetCurrentCompletionStars()
    {
        CombatStateBlob state = Instance.CurrentCombatState;
        MapEncounter mapEncounter = state.CurrentEncounter as MapEncounter;
        if (mapEncounter == null)
            return 0;

        return state.TurnsTaken <= mapEncounter.GoldTurns ? 3 : state.TurnsTaken <= mapEncounter.SilverTurns ? 2 : 1;
    }

    /// <summary>
    /// What a finished encounter reports to OnEncounterComplete.
    /// </summary>
    public class EncounterResults
    {
    }
}
