using System.Collections.Generic;
using System.Linq;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;

/// <summary>
/// The player's character, stored as JSON. The Base stats are its own; Setup adds the equipped
/// items on top of them.
/// </summary>
public class BattleLord : Attacker
{
    private const int ExperiencePerLevel = 100;

    public BattleLord()
    {
        InstanceID = "BattleLord";
    }

    public int BaseHealth { get; set; }

    public int BaseMana { get; set; }

    public int BaseDiceCapacity { get; set; }

    public int BaseDicePerRoll { get; set; }

    public int Gold { get; set; }

    public int Premium { get; set; }

    public int Stamina { get; set; }

    // How many dice and items loot has given, to keep the two in balance.
    public int DieRewards { get; set; }

    public int ItemRewards { get; set; }

    public List<Die> AllDice { get; set; } = new List<Die>();

    public List<Item> Inventory { get; set; } = new List<Item>();

    public List<InstanceData> Minions { get; set; } = new List<InstanceData>();

    public List<string> HeroPowerIDs { get; set; } = new List<string>();

    public List<PlayerQuest> ActiveQuests { get; set; } = new List<PlayerQuest>();

    /// <summary>
    /// Progress by map id.
    /// </summary>
    public Dictionary<string, MapProgress> MapProgress { get; set; } = new Dictionary<string, MapProgress>();

    /// <summary>
    /// Stars earned by map encounter id.
    /// </summary>
    public Dictionary<string, int> Stars { get; set; } = new Dictionary<string, int>();

    public TutorialState TutorialState { get; set; } = new TutorialState();

    public int EncounterStars(MapEncounter mapEncounter)
    {
        int stars;
        return Stars.TryGetValue(mapEncounter.ID, out stars) ? stars : 0;
    }

    /// <summary>
    /// Applies the base stats, the level, the equipped dice and the slot items, and fills health.
    /// Runs once, after the character is read.
    /// </summary>
    public void Setup()
    {
        MaxHealth = BaseHealth;
        MaxMana = BaseMana;
        MaxDiceCapacity = BaseDiceCapacity;
        MaxDicePerRoll = BaseDicePerRoll;
        UpdateLevel();
        BuildEquippedDieCollection(AllDice.ToDictionary(die => die.GUID));
        Configure();
    }

    public void GainXP(int amount)
    {
        PreviousXP = XP;
        PreviousLevel = Level;
        XP += amount;
        UpdateLevel();
    }

    private void UpdateLevel()
    {
        Level = 1 + XP / ExperiencePerLevel;
    }
}
