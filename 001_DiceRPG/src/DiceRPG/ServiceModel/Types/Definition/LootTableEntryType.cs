/*
 * The kinds of reward a loot table entry can give.
 */
namespace DiceRPG.ServiceModel.Types.Definition
{
    public enum LootTableEntryType
    {
        Item = 0,
        Die = 1,
        Minion = 2
    }
}
