using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DiceRPG.ServiceModel.Types.Definition;
using DiceRPG.ServiceModel.Types.StatusEffects;

namespace DiceRPG.ServiceModel.Types
{
    /// <summary>
    /// An effect on a combatant. Its numbers come from the definition's Metadata:
    /// DamageDealtPercent and DamageTakenPercent (percent added to damage, negative to reduce),
    /// MaxHealth, Damage (added to a defender's damage), DamageType (the only damage kind it acts
    /// on), Refuses (ids of effects it keeps off its owner) and Priority (resolution order).
    /// </summary>
    public class StatusEffect : DefinitionEntity<StatusEffectDefinition>
    {
        public StatusEffect(string definitionId)
            : base(definitionId) { }

        public event Action<StatusEffect> Changed;

        public string OwnerID { get; set; }

        public virtual void Added() { }

        public virtual void Removed() { }

        public virtual int DamageDealt(int damage, ICombatant target, DamageType damageType)
        {
            return ActsOn(damageType) ? damage * (100 + GetMetadataInt("DamageDealtPercent")) / 100 : damage;
        }

        public virtual int DamageTaken(int damage, ICombatant attacker, DamageType damageType)
        {
            return ActsOn(damageType) ? damage * (100 + GetMetadataInt("DamageTakenPercent")) / 100 : damage;
        }

        public int MaximumHealthModifier()
        {
            return GetMetadataInt("MaxHealth");
        }

        public int DamageModifier()
        {
            return GetMetadataInt("Damage");
        }

        /// <summary>
        /// Called for each effect already on the combatant when another is added; null vetoes the
        /// new effect.
        /// </summary>
        public virtual StatusEffect StatusEffectApplied(StatusEffect newEffect)
        {
            return Refuses(newEffect) ? null : newEffect;
        }

        /// <summary>
        /// False when one of the current effects refuses this one.
        /// </summary>
        public bool CanApply(string actionType, ReadOnlyCollection<StatusEffect> currentEffects, string targetInstanceId)
        {
            return !currentEffects.Any(effect => effect.Refuses(this));
        }

        protected void RaiseChanged()
        {
            if (Changed != null)
                Changed(this);
        }

        protected bool ActsOn(DamageType damageType)
        {
            object type;
            return !Definition.Metadata.TryGetValue("DamageType", out type) || type.ToString() == damageType.ToString();
        }

        internal int GetMetadataInt(string key)
        {
            object value;
            return Definition.Metadata.TryGetValue(key, out value) ? Convert.ToInt32(value) : 0;
        }

        private bool Refuses(StatusEffect effect)
        {
            object ids;
            return Definition.Metadata.TryGetValue("Refuses", out ids)
                && ((IEnumerable)ids).Cast<object>().Any(id => id.ToString() == effect.DefinitionId);
        }
    }

    /// <summary>
    /// Builds effects from their definitions; Metadata "Effect" picks the class (Shield,
    /// PersistentShield, Prevent, else a plain StatusEffect).
    /// </summary>
    public static class StatusEffectFactory
    {
        /// <summary>
        /// Null when no effect has this id.
        /// </summary>
        public static StatusEffect Instantiate(string definitionId)
        {
            StatusEffectDefinition definition = DefinitionManager.GetDefinition<StatusEffectDefinition>(definitionId);
            if (definition == null)
                return null;

            object effectClass;
            definition.Metadata.TryGetValue("Effect", out effectClass);
            switch (effectClass as string)
            {
                case "Shield":
                    return new ShieldEffect(definitionId);
                case "PersistentShield":
                    return new PersistentShieldEffect(definitionId);
                case "Prevent":
                    return new PreventEffect(definitionId);
                default:
                    return new StatusEffect(definitionId);
            }
        }

        /// <summary>
        /// The first argument is the effect id.
        /// </summary>
        public static StatusEffect Instantiate(List<string> args)
        {
            return Instantiate(args[0]);
        }
    }

    /// <summary>
    /// Orders effects by Metadata Priority (lower resolves first), then by id.
    /// </summary>
    public class StatusEffectComparer : IComparer<StatusEffect>
    {
        public int Compare(StatusEffect x, StatusEffect y)
        {
            int result = x.GetMetadataInt("Priority").CompareTo(y.GetMetadataInt("Priority"));
            return result != 0 ? result : string.CompareOrdinal(x.DefinitionId, y.DefinitionId);
        }
    }
}
