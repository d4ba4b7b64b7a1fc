/*
 * A status effect that takes incoming damage out of its ShieldRemaining pool first and passes the
 * rest on, raising Changed when the pool drops.
 */
using System;

namespace DiceRPG.ServiceModel.Types.StatusEffects
{
    /// <summary>
    /// Absorbs incoming damage (of its DamageType, if it names one) until ShieldRemaining runs out.
    /// </summary>
    public class ShieldEffect : StatusEffect
    {
        private int _shieldRemaining;

        public ShieldEffect(string definitionId)
            : base(definitionId) { }

        public int ShieldRemaining
        {
            get { return _shieldRemaining; }
            set
            {
                _shieldRemaining = value;
                RaiseChanged();
            }
        }

        public override int DamageTaken(int damage, ICombatant attacker, DamageType damageType)
        {
            // E.g. 10 damage on a 4-point shield absorbs 4, leaves 0 and passes 6 on; damage of
            // another DamageType passes whole.
            int absorbed = ActsOn(damageType) ? Math.Min(damage, ShieldRemaining) : 0;
            if (absorbed > 0)
                ShieldRemaining -= absorbed;

            return damage - absorbed;
        }
    }
}
