using System.Collections.Generic;

namespace DiceRPG.ServiceModel.Types.Definition
{
    /// <summary>
    /// Metadata holds the effect's numbers and flags (see StatusEffect).
    /// </summary>
    public class StatusEffectDefinition
    {
        public string ID { get; set; }
        public StatusEffectClassification Type { get; set; }
        public Dictionary<string, object> Metadata { get; set; } = new Dictionary<string, object>();
    }
}
