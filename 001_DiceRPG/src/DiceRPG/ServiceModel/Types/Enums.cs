/*
 * Small enums shared by the service model types.
 */
namespace DiceRPG.ServiceModel.Types
{
    /// <summary>
    /// Damage kinds; actions name them in their arguments (e.g. "Fire").
    /// </summary>
    public enum DamageType
    {
        /// <summary>
        /// StatusEffect.ActsOn compares these names as text with a Metadata DamageType, so renaming
        /// a member stops effects from matching it.
        /// </summary>
        Unspecified = 0,
        Physical = 1,
        Fire = 2
    }

    public enum StatusEffectClassification
    {
        Buff = 0,
        /// <summary>
        /// PreventEffect blocks only effects whose definition is a Debuff.
        /// </summary>
        Debuff = 1
    }

    public enum CombatantStatusEffectChange
    {
        Add = 0,
        Remove = 1,
        Update = 2
    }

    public enum Rarities
    {
        Common = 0,
        Rare = 1
    }

    public enum AchievementActionType
    {
        KillEnemy = 0,
        CompleteEncounter = 1
    }

    public enum AchievementRewardType
    {
        Gold = 0,
        Premium = 1
    }
}
