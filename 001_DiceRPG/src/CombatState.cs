/// <summary>
/// The phase of the current combat.
/// </summary>
public enum CombatState
{
    OutOfCombat = 0,
    BetweenWaves = 1,
    BetweenRounds = 2,
    AttackerDiceSelect = 3,
    AttackerRerollSelect = 4
}
