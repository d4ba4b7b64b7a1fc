/*
 * A status effect that spends one charge of PreventRemaining on each debuff it vetoes and raises
 * Changed whenever the count is set.
 */
namespace DiceRPG.ServiceModel.Types.StatusEffects
{
    /// <summary>
    /// Keeps the next PreventRemaining debuffs off its owner.
    /// </summary>
    public class PreventEffect : StatusEffect
    {
        private int _preventRemaining;

        public PreventEffect(string definitionId)
            : base(definitionId) { }

        public int PreventRemaining
        {
            get { return _preventRemaining; }
            set
            {
                _preventRemaining = value;
                RaiseChanged();
            }
        }

        public override StatusEffect StatusEffectApplied(StatusEffect newEffect)
        {
            // With no charges left, or for a buff, the base Refuses check decides; e.g. with 2
            // charges, the third debuff falls to that check.
            if (PreventRemaining > 0 && newEffect.Definition.Type == StatusEffectClassification.Debuff)
            {
                PreventRemaining--;
                return null;
            }

            return base.StatusEffectApplied(newEffect);
        }
    }
}
