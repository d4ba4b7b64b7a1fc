namespace DiceRPG.ServiceModel.Types.StatusEffects
{
    /// <summary>
    /// A shield that records the turn it was raised on; it can be topped up only on that turn.
    /// </summary>
    public class PersistentShieldEffect : ShieldEffect
    {
        public PersistentShieldEffect(string definitionId)
            : base(definitionId) { }

        public int RoundEstablished { get; private set; }

        public override void Added()
        {
            RoundEstablished = CombatManager.Instance.CurrentCombatState.TurnsTaken;
        }
    }
}
