using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The combat view: the dice shown in the roll collection and the enemy last hit by a damage
/// action.
/// </summary>
public class CombatCamera : MonoBehaviour
{
    public static CombatCamera GetManager()
    {
        return DRPGManagersContainer.GetContainer().GetContainerComponent<CombatCamera>();
    }

    /// <summary>
    /// Empty until a damage action records its target.
    /// </summary>
    public string DamageTargetID { get; set; } = string.Empty;

    public List<DieDisplay3D> DiceDisplayedInCollection { get; } = new List<DieDisplay3D>();
}
