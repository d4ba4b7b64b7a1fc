/*
 * Encounter kinds and tags, and the interface that MapEncounter and PvPEncounter fill in for loot:
 * the loot table, the level range and the first-time reward.
 */
using System.Collections.Generic;

namespace DiceRPG.ServiceModel.Types
{
    public enum EncounterType
    {
        PVE = 0,
        PVP = 1,
        Treasure = 2
    }

    public enum EncounterTags
    {
        Boss = 0,
        Miniboss = 1,
        Colosseum = 2
    }

    /// <summary>
    /// What loot needs to know about the encounter being fought.
    /// </summary>
    public interface IEncounter
    {
        string ID { get; }
        EncounterType EncounterType { get; }
        List<EncounterTags> Tags { get; }
        bool IsMapEncounter { get; }
        string LootTable { get; }
        /// <summary>
        /// PvPEncounter gives the guardian's level as both the min and the max.
        /// </summary>
        int LootLevelMin { get; }
        int LootLevelMax { get; }
        LootManager.AwardType FirstTimeRewardType { get; }
        string FirstTimeRewardID { get; }
    }
}
