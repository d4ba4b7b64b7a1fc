using System.Collections.Generic;

namespace DiceRPG.ServiceModel.Types
{
    /// <summary>
    /// A player's guardian team as the backend stores it.
    /// </summary>
    public class GuardianEncounter
    {
        public string OwnerID { get; set; }
        public string OwnerName { get; set; }
        public int Level { get; set; }
        public List<string> EnemyIDs { get; set; }
    }

    /// <summary>
    /// A fight against another player's guardian; loot is drawn at the guardian's level.
    /// </summary>
    public class PvPEncounter : IEncounter
    {
        private readonly GuardianEncounter _guardian;

        public PvPEncounter(GuardianEncounter guardianEncounter)
        {
            _guardian = guardianEncounter;
            Tags = new List<EncounterTags>();
        }

        public string ID { get { return _guardian.OwnerID; } }
        public EncounterType EncounterType { get { return EncounterType.PVP; } }
        public List<EncounterTags> Tags { get; private set; }
        public bool IsMapEncounter { get { return false; } }
        public string LootTable { get { return null; } }
        public int LootLevelMin { get { return _guardian.Level; } }
        public int LootLevelMax { get { return _guardian.Level; } }
        public LootManager.AwardType FirstTimeRewardType { get { return LootManager.AwardType.None; } }
        public string FirstTimeRewardID { get { return null; } }
    }
}
