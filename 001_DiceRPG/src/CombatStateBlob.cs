using System;
using System.Collections.Generic;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;

/// <summary>
/// This is here to make managing the common state of the combat data quick and easy.  This makes it easy to add/remove/change state
/// variables in a safe manner and make sure other functions are passed the correct ones at the correct times.  Keep in mind
/// it is never safe to cache this object or any of its contained items outside of the Combat Manager.  Always pull the current
/// state blob from the Combat Manager instance to ensure you have the current version.
/// </summary>
public class CombatStateBlob
{

    /// <summary>
    /// AllDefenders and CurrentlyTargetedDefenderID start null; only the lists created here can be
    /// used right away.
    /// </summary>
    public CombatStateBlob(IAttacker currentAttacker)
    {
        this.CurrentAttacker = currentAttacker;
        this.EncounterEnemies = new List<List<string>>();
        this.ClearedCombatantWaves = new List<List<IDefender>>();
        this.RolledDice = new List<Guid>();
        this.EncounterRolledDice = new List<Guid>();

        this._currentState = CombatState.OutOfCombat;
        this.ForceAwardType = LootManager.AwardType.None;
    }

    /// <summary>
    /// This is raised when an encounter has been completely finished and cleanup has been done as well as outputting the resulting combat rewards.
    /// </summary>
    public Action<CombatManager.EncounterResults> OnEncounterComplete;

    /// <summary>
    /// The dice that the user rolled during this combat.
    /// </summary>
    public List<Guid> RolledDice { get; set; }

    /// <summary>
    /// The dice that the user rolled during this encounter since the
    /// player last attempted to switch Dice.
    /// </summary>
    public List<Guid> EncounterRolledDice { get; set; }

    /// <summary>
    /// The current difficulty of the encounter.
    /// </summary>
    public int CurrentEncounterDifficulty { get; set; }

    /// <summary>
    /// The number of combat turns taken by the player.
    /// </summary>
    public int TurnsTaken { get; set; }

    /// <summary>
    /// The amount of times rolled that were earned during the player turn and can stack across multiple rolls.
    /// </summary>
    public int AttackerRollsEarnedThisTurn { get; set; }

    /// <summary>
    /// The current encounter id as defined via the definitions and encounters json.
    /// </summary>
    public IEncounter CurrentEncounter { get; set; }

    /// <summary>
    /// If there is an actual encounter (CurrentEncounter != null) then this is true.
    /// </summary>
    public bool ActiveEncounter { get { return CurrentEncounter != null; } }

    /// <summary>
    /// List of every defender in the current encounter. Kept cached state wise as it can be removed by a combat ability and we want to easily restore them.
    /// </summary>
    public List<IDefender> AllDefenders { get; set; }

    /// <summary>
    /// A list of current combatant waves cleared during an encounter.
    /// </summary>
    public List<List<IDefender>> ClearedCombatantWaves { get; set; }

    /// <summary>
    /// The defender id of the enemy that is highlighted as the target.
    /// </summary>
    public string CurrentlyTargetedDefenderID { get; set; }

    /// <summary>
    /// CurrentAttacker can be the heroes of the player or NPC heroes in the AI arena.
    /// </summary>
    public IAttacker CurrentAttacker { get; private set; }

    /// <summary>
    /// The number of times the player has rolled during this combat encounter.
    /// </summary>
    public int NumberOfTimesRolled { get; set; }

    /// <summary>
    /// Are they currently in the process of escaping combat?
    /// </summary>
    public bool EscapingCombat { get; set; }

    /// <summary>
    /// How many waves of combatants have been faced in this encounter.
    /// </summary>
    public int WaveNumber { get; set; }

    /// <summary>
    /// Whether or not the wave count has been incremented during this combat encounter.  Kept for backwards compat reasons
    /// for demo.
    /// </summary>
    public bool WaveNumberIncremented { get; set; }
    
    /// <summary>
    /// This includes all the enemy waves of this encounter and the Ids of the enemies.
    /// </summary>
    public List<List<string>> EncounterEnemies { get; set; }

    /// <summary>
    /// Forces certain awards to be given at the end of a combat. If None, defaults to previous Behavior.
    /// </summary>
    public LootManager.AwardType ForceAwardType { get; set; }


    private CombatState _currentState;

    /// <summary>
    /// The current combat manager state.
    /// </summary>
    public CombatState CurrentState
    {
        get { return _currentState; }
        // Raises CombatStateChanged on every assignment, even when the state stays the same.
        set
        {
            this._currentState = value;
            EventManager.Instance.RaiseEvent("CombatStateChanged", null, null);
        }
    }
}
