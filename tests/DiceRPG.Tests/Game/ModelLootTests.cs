/*
 * Exercises LootManager's two stages: working out a loot definition from a won combat, then
 * building or awarding it to the player. Won makes a combat state for an encounter with one
 * cleared wave. Loot asks LootManager for loot from that state. Rewards flattens a definition into
 * prefixed ids so tests can compare reward kinds with plain strings. Each test builds its own
 * GameFixture, and its static Player and PlayerController state is what the awarding assertions
 * read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DiceRPG.ServiceModel;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;
using Xunit;
using static DiceRPG.Tests.Game.GameFixture;

namespace DiceRPG.Tests.Game
{
    public class ModelLootTests
    {
        /// <summary>
        /// Adds the given enemies as a single cleared wave; with no enemies (the treasure case
        /// below) the wave is empty, not absent.
        /// </summary>
        private static CombatStateBlob Won(IEncounter encounter, params Enemy[] cleared)
        {
            var state = Combat(encounter);
            state.ClearedCombatantWaves.Add(cleared.Cast<IDefender>().ToList());
            return state;
        }

        /// <summary>
        /// Each call passes a new XORShiftRNG, so repeated calls in a loop draw independently and
        /// the tests assert only on the set of outcomes.
        /// </summary>
        private static LootDefinition Loot(CombatStateBlob state) => LootManager.Instance.GetLootFromTagAndLevel(state, new XORShiftRNG());

        /// <summary>
        /// Dice, items, minions and hero power each get a prefix (D:, I:, M:, H:), so one list of
        /// strings tells both kind and id; a null hero power adds nothing rather than an "H:"
        /// entry.
        /// </summary>
        private static IEnumerable<string> Rewards(LootDefinition loot) => loot.Dice.Select(data => "D:" + data.DefinitionId)
            .Concat(loot.Items.Select(data => "I:" + data.DefinitionId)).Concat(loot.Minions.Select(data => "M:" + data.DefinitionId))
            .Concat(loot.HeroPower == null ? new string[0] : new[] { "H:" + loot.HeroPower.ID });

        [Fact]
        public void GenerateLootBuildsDiceAndItemsAtTheEncounterLevel()
        {
            using var game = new GameFixture(loadPlayer: false);
            var guid = Guid.NewGuid();
            // EncounterLevel 3 is the value the generated item's Level must take; the other
            // figures are copied through unchanged.
            var definition = new LootDefinition { XP = 5, Gold = 7, Stamina = 2, EncounterLevel = 3, IsFirstTimeReward = true };
            definition.Dice.Add(new InstanceData("fire_die", guid));
            definition.Items.Add(new InstanceData("mage_robe", 77u));
            definition.Minions.Add(new InstanceData("goblin", 5u));

            var loot = LootManager.Instance.GenerateLoot(definition);
            var again = LootManager.Instance.GenerateLoot(definition);
            Assert.Equal((5, 7, 2, 3), (loot.XP, loot.Gold, loot.Stamina, loot.EncounterLevel));
            Assert.Equal((guid, true), (loot.Dice.Single().GUID, loot.Dice.Single().IsFirstTimeReward));
            var robe = loot.Items.Single();
            Assert.Equal(3, robe.Level);
            // The robe's mana is rolled, so only its range 2..3 is fixed.
            Assert.InRange(robe.Mana, 2, 3);
            Assert.Equal((robe.Health, robe.Mana, robe.DiceCapacity), (again.Items[0].Health, again.Items[0].Mana, again.Items[0].DiceCapacity));
            // Minions are passed through as the same InstanceData object, not rebuilt.
            Assert.Same(definition.Minions[0], loot.Minions.Single());
        }

        /// <summary>
        /// GoldTurns 3 and SilverTurns 6 set the star bands: 2 turns give 19 gold, 5 give 16 and 9
        /// give 12, while untagged XP stays 26. At 5 turns Boss raises the pay to 32/72 and
        /// Miniboss to 24/48.
        /// </summary>
        [Theory]
        [InlineData("", 5, 16, 26)]
        [InlineData("", 2, 19, 26)]
        [InlineData("", 9, 12, 26)]
        [InlineData("Boss", 5, 32, 72)]
        [InlineData("Miniboss", 5, 24, 48)]
        public void RewardsFollowTheAverageLevelTagsAndStars(string tag, int turns, int gold, int xp)
        {
            using var game = new GameFixture();
            StartFramework();
            var encounter = new MapEncounter { ID = "e1", LootTable = "forest", GoldTurns = 3, SilverTurns = 6 };
            if (tag != "")
                encounter.Tags.Add(Enum.Parse<EncounterTags>(tag));
            var state = Won(encounter, Enemy("goblin", "g1"), Enemy("goblin", "g2"));
            state.TurnsTaken = turns;
            state.EncounterRolledDice.Add(Player.EquippedDice[0].GUID);

            var loot = Loot(state);
            Assert.Equal((gold, xp, 2), (loot.Gold, loot.XP, loot.EncounterLevel));
            Assert.Equal(new[] { xp, 0, 0 }, Player.EquippedDice.Select(die => die.XP));
            // Besides gold and XP, exactly one die, item, minion or hero power is drawn per
            // encounter.
            Assert.Single(Rewards(loot));
            Assert.Equal(0, Player.Premium);
            // Every loot variable id is found in the shipped game variables.
            Assert.Empty(game.Scene.Errors);
        }

        [Fact]
        public void PvPLootGivesMinionsOfTheGuardiansLevelAndTreasureUsesThePlayersLevel()
        {
            using var game = new GameFixture();
            // Guardian level 3 with enemies of level 2 and 4; the expected 32 gold and 40 XP come
            // from this setup.
            var guardian = new GuardianEncounter { OwnerID = "o1", Level = 3, EnemyIDs = new List<string> { "goblin", "skeleton" } };
            var state = Won(new PvPEncounter(guardian), Enemy("goblin", "g1", 2), Enemy("skeleton", "s1", 4));

            var rewards = Enumerable.Range(0, 60).Select(_ => Loot(state)).ToList();
            Assert.Equal((32, 40), (rewards[0].Gold, rewards[0].XP));
            Assert.Equal(new[] { "M:goblin", "M:skeleton" }, rewards.SelectMany(Rewards).Distinct().OrderBy(id => id));
            Assert.Equal(rewards.Count, rewards.SelectMany(Rewards).Count());
            // Loot generation tags the PvP encounter Colosseum on the encounter object itself.
            Assert.Equal(new[] { EncounterTags.Colosseum }, state.CurrentEncounter.Tags);

            // 250 XP takes the player to level 3; a treasure encounter has no enemies to average,
            // so its EncounterLevel follows the player's level.
            PlayerController.Instance.AdjustPlayerXP(250);
            var treasure = Won(new MapEncounter { ID = "chest", EncounterType = EncounterType.Treasure, LootTable = "forest" });
            Assert.Equal(3, Loot(treasure).EncounterLevel);
        }

        [Theory]
        [InlineData(LootManager.AwardType.Die, "fire_die", false, "D:fire_die")]
        [InlineData(LootManager.AwardType.Item, "mage_robe", false, "I:mage_robe")]
        [InlineData(LootManager.AwardType.Minion, "troll", false, "M:troll")]
        [InlineData(LootManager.AwardType.HeroPower, "second_wind", false, "H:second_wind")]
        [InlineData(LootManager.AwardType.Die, "no_such_die", false, null)]
        [InlineData(LootManager.AwardType.Die, "fire_die", true, null)]
        public void AnUnclearedMapEncounterGivesAGemAndItsFirstTimeReward(LootManager.AwardType type, string id, bool cleared, string reward)
        {
            using var game = new GameFixture();
            // The map id must equal the "forest" key in MapProgress, whose cleared indexes decide
            // whether this encounter is a first clear.
            Main.Instance.MapController = new MapController { Map = new MapDefinition { ID = "forest" } };
            if (cleared)
                Player.MapProgress["forest"].ClearedEncounterIndexes.Add(0);
            // The first-time reward replaces the normal draw, and a first clear also grants one
            // premium gem, credited to both the loot and the player.
            var state = Won(new MapEncounter { ID = "e1", LootTable = "forest", FirstTimeRewardType = type, FirstTimeRewardID = id }, Enemy("goblin", "g1"));

            var loot = Loot(state);
            Assert.Equal(cleared ? 0 : 1, Player.Premium);
            Assert.Equal(cleared ? 0 : 1, loot.PremiumCurrency);
            Assert.Equal(!cleared, loot.IsFirstTimeReward);
            if (reward != null)
                Assert.Equal(new[] { reward }, Rewards(loot));
            else
                Assert.Single(Rewards(loot));
            Assert.Equal(id == "no_such_die", game.Scene.Errors.Any(error => error.Contains("Invalid first time die reward")));
        }

        [Theory]
        [InlineData("forest", "", LootManager.AwardType.None, "D:iron_die,I:leather_vest,I:rusty_sword")]
        [InlineData("crypt", "Colosseum", LootManager.AwardType.None, "M:skeleton")]
        [InlineData("crypt", "", LootManager.AwardType.Minion, "M:skeleton")]
        public void LootIsDrawnFromTheEncountersTable(string table, string tag, LootManager.AwardType tutorialOverride, string expected)
        {
            using var game = new GameFixture();
            Player.TutorialState.AwardOverride = tutorialOverride;
            var encounter = new MapEncounter { ID = "e1", LootTable = table };
            if (tag != "")
                encounter.Tags.Add(Enum.Parse<EncounterTags>(tag));
            var state = Won(encounter, Enemy("goblin", "g1"));

            // 150 draws, each giving exactly one reward, so the distinct set shows the whole
            // table: forest mixes dice and items, while crypt gives only its skeleton minion, by
            // tag or by tutorial override.
            var rewards = Enumerable.Range(0, 150).SelectMany(_ => Rewards(Loot(state))).ToList();
            Assert.Equal(150, rewards.Count);
            Assert.Equal(expected, string.Join(",", rewards.Distinct().OrderBy(entry => entry, StringComparer.Ordinal)));
            // Only rolled die/item awards count towards the balance; a tutorial override does not.
            Assert.Equal(table == "forest" ? 150 : 0, Player.DieRewards + Player.ItemRewards);
            // The rolled type picks the table's entries of that type.
            Assert.Equal(rewards.Count(reward => reward.StartsWith("D:")), Player.DieRewards);
        }

        [Fact]
        public void AwardLootCreditsThePlayerUpToTheDiceLimit()
        {
            using var game = new GameFixture();
            // Three starting dice against a limit of 4 leaves room for only one of the two new
            // dice.
            Player.DiceLimit = 4;
            var definition = new LootDefinition { Stamina = 3, XP = 120, Gold = 40, HeroPower = HeroPowerManager.GetDefinition("second_wind") };
            definition.Dice.Add(new InstanceData("iron_die", Guid.NewGuid()));
            definition.Dice.Add(new InstanceData("mystic_die", Guid.NewGuid()));
            definition.Items.Add(new InstanceData("leather_vest", 9u));
            definition.Minions.Add(new InstanceData("goblin", 4u));

            var loot = LootManager.Instance.AwardLoot(definition, "EncounterComplete", "e1");
            Assert.Equal(2, loot.Dice.Count);
            // Worked totals: stamina 20+3=23, gold 100+40=140, and 120 XP takes level 1 to 2 with
            // PreviousLevel kept at 1.
            Assert.Equal((23, 2, 1, 140), (PlayerController.Instance.CurrentStamina, Player.Level, Player.PreviousLevel, Player.Gold));
            Assert.Equal(new[] { "iron_die", "iron_die", "fire_die", "iron_die" }, Player.AllDice.Select(die => die.DefinitionId));
            Assert.True(Player.AllDice[3].IsNew);
            Assert.Equal(3, Player.EquippedDice.Count);
            Assert.Same(loot.Items.Single(), Player.Inventory.Single());
            Assert.Equal("goblin", Player.Minions.Single().DefinitionId);
            // The awarded hero power is appended after the starting battle_cry.
            Assert.Equal(new[] { "battle_cry", "second_wind" }, Player.HeroPowerIDs);
        }
    }
}
