/*
 * Holds one lazily created instance, reached through Instance, with turn-start entry points that
 * take a status effect and a target combatant.
 */
using UnityEngine;
using DiceRPG.ServiceModel.Types;

public class StatusEffectManager
{
    private static StatusEffectManager _instance;
    private StatusEffectManager()
    {
    }
    public static StatusEffectManager Instance
    {
        get
        {
            return _instance ?? (_instance = new StatusEffectManager());
        }
    }

    public void ExecuteOnTurnStartEffect(StatusEffect effect, ICombatant target)
    {
    }

    public void ExecuteTurnStartEnemyEffects()
    {
    }
}
