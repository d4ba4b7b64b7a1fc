using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DiceRPG.ServiceModel.Types.Definition;
using UnityEngine;

/// <summary>
/// The game's definitions by string id, read from the data files named after their kind: the copy
/// GameLoader downloaded to persistentDataPath/Cache, else the one shipped in Resources/Data. Each
/// kind loads on first use.
/// </summary>
public static class DefinitionManager
{
    private static readonly Dictionary<Type, string> Kinds = new Dictionary<Type, string>
    {
        { typeof(ItemDefinition), "Items" },
        { typeof(DieDefinition), "Dice" },
        { typeof(ComboDefinition), "Combos" },
        { typeof(EnemyDefinition), "Enemies" },
        { typeof(StatusEffectDefinition), "StatusEffects" },
        { typeof(HeroPowerDefinition), "HeroPowers" }
    };

    public static List<ItemDefinition> Items { get { return Store<ItemDefinition>.All; } }

    public static List<DieDefinition> Dice { get { return Store<DieDefinition>.All; } }

    public static List<EnemyDefinition> Enemies { get { return Store<EnemyDefinition>.All; } }

    public static ItemDefinition GetItem(string id) { return GetDefinition<ItemDefinition>(id); }

    public static DieDefinition GetDie(string id) { return GetDefinition<DieDefinition>(id); }

    public static EnemyDefinition GetEnemy(string id) { return GetDefinition<EnemyDefinition>(id); }

    public static ComboDefinition GetCombo(string id) { return GetDefinition<ComboDefinition>(id); }

    /// <summary>
    /// Null when no definition of that kind has the id.
    /// </summary>
    public static T GetDefinition<T>(string id) where T : class
    {
        T definition;
        return id != null && Store<T>.ById.TryGetValue(id, out definition) ? definition : null;
    }

    /// <summary>
    /// Reads the data file of a kind (e.g. "Items" is Items.json).
    /// </summary>
    internal static T LoadData<T>(string kind)
    {
        string cachedFile = Path.Combine(Application.persistentDataPath, "Cache", kind + ".json");
        string json = File.Exists(cachedFile) ? File.ReadAllText(cachedFile) : Resources.Load<TextAsset>("Data/" + kind).text;
        return JsonConvert.DeserializeObject<T>(json);
    }

    private static class Store<T> where T : class
    {
        public static readonly List<T> All = LoadData<List<T>>(Kinds[typeof(T)]);
        public static readonly Dictionary<string, T> ById = All.ToDictionary(definition => (string)typeof(T).GetProperty("ID").GetValue(definition));
    }
}
