/*
 * The stats of one kind of die, as read from the Dice data file by DefinitionManager, where each
 * face lists its symbols and their counts.
 */
using System.Collections.Generic;

namespace DiceRPG.ServiceModel.Types.Definition
{
    public class DieDefinition
    {
        public string ID { get; set; }
        public string DisplayName { get; set; }
        public List<DieFaceDefinition> Faces { get; set; }
        /// <summary>
        /// Combo ids; Die.Combos looks each one up with DefinitionManager.GetCombo.
        /// </summary>
        public List<string> Combos { get; set; } = new List<string>();
        public int Cooldown { get; set; }
        public int MaxLevel { get; set; }
        /// <summary>
        /// Die.Level divides XP by this, so it has to be above zero.
        /// </summary>
        public int XPPerLevel { get; set; }
    }

    /// <summary>
    /// A face's symbols and their counts, e.g. {"Sword": 2}.
    /// </summary>
    public class DieFaceDefinition
    {
        public Dictionary<string, int> FaceData { get; set; }
    }
}
