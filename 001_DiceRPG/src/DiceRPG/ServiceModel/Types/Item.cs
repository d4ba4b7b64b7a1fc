using System.Collections.Generic;
using DiceRPG.ServiceModel.Types.Definition;

namespace DiceRPG.ServiceModel.Types
{
    /// <summary>
    /// A piece of equipment whose stats are rolled within its definition's ranges.
    /// </summary>
    public class Item : DefinitionEntity<ItemDefinition>
    {
        public Item(string definitionId)
            : base(definitionId) { }

        [JsonProperty] public int Level { get; private set; }

        [JsonProperty] public int Health { get; private set; }

        [JsonProperty] public int Mana { get; private set; }

        [JsonProperty] public int DiceToRoll { get; private set; }

        [JsonProperty] public int DiceCapacity { get; private set; }

        public static Item GenerateItem(InstanceData data, int encounterLevel)
        {
            return Generate(data.DefinitionId, data.Seed, encounterLevel);
        }

        /// <summary>
        /// Items carry no owned flag, so forceOwnedState changes nothing; the seed picks the stats.
        /// </summary>
        public static Item GenerateItemFromDefinition(string itemId, bool forceOwnedState, int seed, int level)
        {
            return Generate(itemId, (uint)seed, level);
        }

        // The same seed gives the same stats.
        private static Item Generate(string itemId, uint seed, int level)
        {
            Item item = new Item(itemId);
            XORShiftRNG rng = new XORShiftRNG();
            rng.Seed = seed;

            item.Level = level;
            item.Health = Roll(item.Definition.HPRange, rng);
            item.Mana = Roll(item.Definition.ManaRange, rng);
            item.DiceToRoll = Roll(item.Definition.DiceToRollRange, rng);
            item.DiceCapacity = Roll(item.Definition.DiceCapacityRange, rng);
            return item;
        }

        // A range is [min, max], both inclusive; a missing range gives 0.
        private static int Roll(List<int> range, XORShiftRNG rng)
        {
            if (range == null || range.Count == 0)
                return 0;

            int min = range[0];
            return min + rng.Random(range[range.Count - 1] - min + 1);
        }
    }
}
