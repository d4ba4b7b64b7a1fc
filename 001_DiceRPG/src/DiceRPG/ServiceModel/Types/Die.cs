/*
 * An owned die keeps only its own state (GUID, XP, cooldown and the new and first-time-reward
 * flags) and reads its faces, base cooldown, level cap and combos from its definition on each
 * access. Both constructors start from a new GUID, and the InstanceData one replaces it with the
 * stored one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DiceRPG.ServiceModel.Types.Definition;

namespace DiceRPG.ServiceModel.Types
{
    /// <summary>
    /// An owned die: its faces and combos come from the definition; it gains levels from XP.
    /// </summary>
    public class Die : DefinitionEntity<DieDefinition>
    {
        [JsonConstructor]
        public Die(string definitionId)
            : base(definitionId)
        {
            GUID = Guid.NewGuid();
            IsNew = true;
        }

        public Die(InstanceData data, bool isFirstTimeReward)
            : this(data.DefinitionId)
        {
            GUID = data.Guid;
            IsFirstTimeReward = isFirstTimeReward;
        }

        [JsonProperty] public Guid GUID { get; private set; }

        public bool IsNew { get; set; }

        public bool IsFirstTimeReward { get; set; }

        public int XP { get; set; }

        public int CurrentCooldown { get; set; }

        [JsonIgnore] public int BaseCooldown { get { return Definition.Cooldown; } }

        [JsonIgnore] public int MaxLevel { get { return Definition.MaxLevel; } }

        /// <summary>
        /// Starts at 1 and rises every XPPerLevel, up to MaxLevel.
        /// </summary>
        [JsonIgnore] public int Level { get { return Math.Min(1 + XP / Definition.XPPerLevel, MaxLevel); } }

        [JsonIgnore] public List<DieFaceDefinition> Faces { get { return Definition.Faces; } }

        [JsonIgnore] public List<ComboDefinition> Combos { get { return Definition.Combos.Select(DefinitionManager.GetCombo).ToList(); } }

        /// <summary>
        /// Level is computed from XP, so adding XP is all it takes: with XPPerLevel 50 and MaxLevel
        /// 5, XP 120 gives level 3 and XP 400 stays at 5.
        /// </summary>
        public void GainXP(int xp)
        {
            XP += xp;
        }
    }
}
