/*
 * Describes one weighted loot-table entry. Name, ItemID, Weight and RawType are filled through the
 * private JSON constructor, while Item, Die, Minion and Type have public setters and no
 * JsonProperty attribute.
 */
using System;
using Soldalio.Framework.Json;
using DiceRPG.ServiceModel.Types.Definition;

public class LootTableEntryDefinition
{
    [JsonConstructor]
    private LootTableEntryDefinition()
    {
    }

    [JsonProperty]
    public string Name { get; private set; }

    [JsonProperty]
    public string ItemID { get; private set; }

    [JsonProperty]
    public float Weight { get; private set; }

    [JsonProperty]
    public string RawType { get; private set; }

    public ItemDefinition Item { get; set; }

    public DieDefinition Die { get; set; }

    public EnemyDefinition Minion { get; set; }

    public LootTableEntryType Type { get; set; }
}
