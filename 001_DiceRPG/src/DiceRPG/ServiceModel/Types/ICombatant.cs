/*
 * ICombatant is what damage and status effects need from either side of a fight; IAttacker adds
 * the attacking side's health, mana, dice, combos and cooldowns, and IDefender marks the other
 * side.
 */
using System.Collections.ObjectModel;
using DiceRPG.ServiceModel.Types.Definition;

namespace DiceRPG.ServiceModel.Types
{
    public interface ICombatant
    {
        /// <summary>
        /// CombatManager.GetCombatantWithID matches this value, checking the attacker before the
        /// defenders and taking the first match.
        /// </summary>
        string InstanceID { get; }
        int Level { get; }
        int CurrentHealth { get; }
        ReadOnlyCollection<StatusEffect> StatusEffects { get; }
        int TakeDamage(int amount, ICombatant attacker, DamageType damageType);
        int ApplyStatusEffectDamageModifier(int damage, ICombatant target, DamageType damageType);
        void AddStatusEffect(StatusEffect statusEffect);
    }

    public interface IAttacker : ICombatant
    {
        int MaxHealth { get; }
        ReadOnlyCollection<Die> EquippedDice { get; }
        ReadOnlyCollection<ComboDefinition> EquippedItemCombos { get; }
        void AdjustCurrentHealth(int amount);
        void AdjustCurrentMana(int amount);
        void RemoveStatusEffect(StatusEffect statusEffect);
        void ResetCooldowns();
    }

    public interface IDefender : ICombatant
    {
    }
}
