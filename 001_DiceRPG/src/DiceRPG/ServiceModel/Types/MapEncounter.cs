using System.Collections.Generic;

namespace DiceRPG.ServiceModel.Types
{
    /// <summary>
    /// An encounter placed on a map, read from map data.
    /// </summary>
    public class MapEncounter : IEncounter
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public string Region { get; set; }
        public EncounterType EncounterType { get; set; }
        public List<EncounterTags> Tags { get; set; } = new List<EncounterTags>();
        public bool IsMapEncounter { get { return true; } }
        public string LootTable { get; set; }
        public int LootLevelMin { get; set; }
        public int LootLevelMax { get; set; }
        public LootManager.AwardType FirstTimeRewardType { get; set; } = LootManager.AwardType.None;
        public string FirstTimeRewardID { get; set; }
        public int StaminaCost { get; set; }
        public int GoldCost { get; set; }
        public int WaveCountMin { get; set; }
        public int WaveCountMax { get; set; }
        // Turn limits for three and two stars; more turns than SilverTurns earn one star.
        public int GoldTurns { get; set; }
        public int SilverTurns { get; set; }
    }
}
