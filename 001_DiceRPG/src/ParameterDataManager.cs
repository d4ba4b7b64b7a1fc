using System;
using System.Collections.Generic;
using System.Linq;
using DiceRPG.ServiceModel.Types.Definition;

/// <summary>
/// Reward tables and loot tables from the data files (see DefinitionManager.LoadData).
/// </summary>
public static class ParameterDataManager
{
    private static readonly Lazy<Dictionary<int, int>> GoldRewards = new Lazy<Dictionary<int, int>>(() => DefinitionManager.LoadData<Dictionary<int, int>>("GoldRewards"));
    private static readonly Lazy<Dictionary<int, int>> ExperienceRewards = new Lazy<Dictionary<int, int>>(() => DefinitionManager.LoadData<Dictionary<int, int>>("ExperienceRewards"));
    private static readonly Lazy<Dictionary<string, List<LootTableEntryDefinition>>> LootTableData = new Lazy<Dictionary<string, List<LootTableEntryDefinition>>>(LoadLootTables);

    /// <summary>
    /// Loot tables by name; each entry's Type and definition are resolved from RawType and ItemID.
    /// </summary>
    public static Dictionary<string, List<LootTableEntryDefinition>> LootTables { get { return LootTableData.Value; } }

    /// <summary>
    /// Gold per defeated combatant at an encounter level; null when the table has no such level.
    /// </summary>
    public static int? GetGoldRewardForLevel(int level)
    {
        int gold;
        return GoldRewards.Value.TryGetValue(level, out gold) ? gold : (int?)null;
    }

    /// <summary>
    /// XP per defeated combatant by level relative to the player; null when the table has no such
    /// level.
    /// </summary>
    public static int? GetExperienceRewardForLevel(int relativeLevel)
    {
        int xp;
        return ExperienceRewards.Value.TryGetValue(relativeLevel, out xp) ? xp : (int?)null;
    }

    private static Dictionary<string, List<LootTableEntryDefinition>> LoadLootTables()
    {
        var lootTables = DefinitionManager.LoadData<Dictionary<string, List<LootTableEntryDefinition>>>("LootTables");
        foreach (LootTableEntryDefinition entry in lootTables.Values.SelectMany(table => table))
        {
            entry.Type = (LootTableEntryType)Enum.Parse(typeof(LootTableEntryType), entry.RawType);
            switch (entry.Type)
            {
                case LootTableEntryType.Item:
                    entry.Item = DefinitionManager.GetItem(entry.ItemID);
                    break;
                case LootTableEntryType.Die:
                    entry.Die = DefinitionManager.GetDie(entry.ItemID);
                    break;
                case LootTableEntryType.Minion:
                    entry.Minion = DefinitionManager.GetEnemy(entry.ItemID);
                    break;
            }
        }
        return lootTables;
    }
}
