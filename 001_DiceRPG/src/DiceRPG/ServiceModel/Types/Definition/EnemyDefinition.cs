using System.Collections.Generic;

namespace DiceRPG.ServiceModel.Types.Definition
{
    public class EnemyDefinition
    {
        public string ID { get; set; }
        public int Health { get; set; }
        public int Damage { get; set; }
        public int LevelMin { get; set; }
        public int LevelMax { get; set; }
        public List<EncounterTags> Tags { get; set; }
        public List<string> Regions { get; set; }

        /// <summary>
        /// True when the enemy's level range shares a level with min..max (both inclusive).
        /// </summary>
        public bool CheckForLevelOverlap(int min, int max)
        {
            return LevelMin <= max && min <= LevelMax;
        }
    }
}
