using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;
using Parse;
using Soldalio.Framework;

/// <summary>
/// Owns the player's character: loads it from the backend and credits rewards to it.
/// </summary>
public class PlayerController
{
    private static PlayerController _instance;

    public static PlayerController Instance
    {
        get { return _instance ?? (_instance = new PlayerController()); }
    }

    // Equipment and dice awarded by actions come to the player; an awarded die is new and not equipped.
    private PlayerController()
    {
        EventManager.Instance.Subscribe("PlayerAwardedItem", (sender, args) => AddItemToBattleLordInventory((Item)args["Item"]));
        EventManager.Instance.Subscribe("PlayerAwardedDie", (sender, args) => AwardDie((Die)args["Die"], false, true));
    }

    /// <summary>
    /// Null until LoadPlayerData has finished.
    /// </summary>
    public BattleLord Player { get; private set; }

    public List<Die> AllDice { get { return Player.AllDice; } }

    public int CurrentStamina { get { return Player.Stamina; } }

    /// <summary>
    /// Signs in anonymously when no user is signed in, then reads the user's save, or builds a new
    /// character from the starting configuration when there is none. Player is set on the main
    /// thread; on a failure it stays null.
    /// </summary>
    public void LoadPlayerData()
    {
        Task<ParseUser> signIn = ParseUser.CurrentUser != null ? Task.FromResult(ParseUser.CurrentUser) : ParseUtils.AnonymousUser.CreateAnonymousUser();
        signIn.ContinueWith(userTask =>
        {
            if (!ParseUtils.Task.Succeeded(userTask))
                return;

            new ParseQuery<PlayerSave>().WhereEqualTo("ownerId", userTask.Result.ObjectId).FindAsync().ContinueWith(saveTask =>
            {
                ParseUtils.Task.OnSuccess(saveTask, () =>
                {
                    PlayerSave save = saveTask.Result.FirstOrDefault();
                    Player = save != null ? LoadPlayer(save.Data) : CreatePlayer();
                });
            });
        });
    }

    public void AwardStamina(int amount)
    {
        Player.Stamina += amount;
    }

    public void AdjustPlayerXP(int amount)
    {
        Player.GainXP(amount);
    }

    public void AwardDie(Die die, bool equip, bool isNew)
    {
        die.IsNew = isNew;
        Player.AllDice.Add(die);
        if (equip)
            Player.EquipDie(die);
    }

    public void AddItemToBattleLordInventory(Item item)
    {
        Player.Inventory.Add(item);
    }

    public void AwardMinion(InstanceData minionData)
    {
        Player.Minions.Add(minionData);
    }

    public void AwardHeroPower(HeroPowerDefinition heroPower)
    {
        if (!Player.HeroPowerIDs.Contains(heroPower.ID))
            Player.HeroPowerIDs.Add(heroPower.ID);
    }

    public void AwardGold(int amount, string analyticsReason, string analyticsId, bool reportAnalytics)
    {
        Player.Gold += amount;
        if (reportAnalytics)
            ReportAward("Gold", amount, analyticsReason, analyticsId);
    }

    public void AwardPremium(int amount, string analyticsReason, string analyticsId, bool reportAnalytics)
    {
        Player.Premium += amount;
        if (reportAnalytics)
            ReportAward("Premium", amount, analyticsReason, analyticsId);
    }

    private static void ReportAward(string currency, int amount, string reason, string id)
    {
        SoldalioUnityFramework.GetFramework().Analytics.ReportEvent("CurrencyAwarded", new Dictionary<string, string>
        {
            { "Currency", currency }, { "Amount", amount.ToString() }, { "Reason", reason }, { "ID", id }
        });
    }

    private static BattleLord LoadPlayer(string json)
    {
        BattleLord player = JsonConvert.DeserializeObject<BattleLord>(json);
        player.Setup();
        return player;
    }

    // A new character equips the starting dice and items.
    private static BattleLord CreatePlayer()
    {
        StartingConfiguration start = DefinitionManager.LoadData<StartingConfiguration>("PlayerStart");
        BattleLord player = start.Player;
        player.Setup();

        foreach (string dieId in start.Dice)
        {
            Die die = new Die(dieId);
            player.AllDice.Add(die);
            player.EquipDie(die);
        }

        foreach (string itemId in start.Items)
            player.EquipItem(Item.GenerateItemFromDefinition(itemId, true, 0, player.Level));

        player.SetCurrentHealth(player.MaxHealth);
        return player;
    }

    /// <summary>
    /// The PlayerStart data file: the new character's stats and its starting dice and items.
    /// </summary>
    private class StartingConfiguration
    {
        public BattleLord Player { get; set; }
        public List<string> Dice { get; set; }
        public List<string> Items { get; set; }
    }
}

/// <summary>
/// A player's stored character: the backend class "PlayerSave" with the owner's user id
/// ("ownerId") and the character as JSON ("data").
/// </summary>
[ParseClassName("PlayerSave")]
public class PlayerSave : ParseObject
{
    [ParseFieldName("data")]
    public string Data
    {
        get { return GetProperty<string>("Data"); }
    }
}
