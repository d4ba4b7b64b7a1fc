/*
 * Drives game actions through ActionManager the way data-defined actions arrive: each test builds
 * a DRPG_Action from a type name and a comma-separated argument string, runs it against the loaded
 * player in a fresh GameFixture, and checks the changed health, mana, effects, events or
 * inventory. Later tests go through ComboManager, which matches rolled die faces to combos, fills
 * in their arguments and runs their actions. Most tests start a two-goblin combat first, because
 * target and all-enemy actions read the current combat state.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;
using DiceRPG.ServiceModel.Types.StatusEffects;
using Xunit;
using static DiceRPG.Tests.Game.GameFixture;

namespace DiceRPG.Tests.Game
{
    public class ModelActionTests
    {
        /// <summary>
        /// Empty entries are dropped, so "" gives an empty list, which is the argument list
        /// RefreshCooldowns is run with.
        /// </summary>
        private static List<string> Args(string args) => args.Split(',', System.StringSplitOptions.RemoveEmptyEntries).ToList();

        private static bool Execute(string type, string args)
        {
            var action = new DRPG_Action { ActionType = type, Args = Args(args) };
            // The same argument list goes on the action and into the separate parameter; the
            // returned bool is the action's success.
            return ActionManager.ExecuteAction(action, action.Args, Player);
        }

        private static (Enemy, Enemy) Goblins()
        {
            // Each goblin starts at 12 health, and g1, listed first, becomes the current target.
            var (first, second) = (Enemy("goblin", "g1"), Enemy("goblin", "g2"));
            Combat(new MapEncounter(), first, second);
            return (first, second);
        }

        /// <summary>
        /// g1 carries a FireShield of 4. Untyped 6 hits only g1, taking it from 12 to 6; 6 Fire
        /// loses 4 to the shield, so g1 ends at 10; 4 Fire to all enemies is fully absorbed on g1
        /// and takes g2 from 12 to 8.
        /// </summary>
        [Theory]
        [InlineData("DamageCurrentTarget", "6", 6, 12)]
        [InlineData("DamageCurrentTarget", "6,Fire", 10, 12)]
        [InlineData("ArrowDamageCurrentTarget", "6", 6, 12)]
        [InlineData("DamageAllEnemies", "4,Fire", 12, 8)]
        public void DamageActionsHitTheTargetOrAllEnemiesWithTheirDamageType(string type, string args, int firstHealth, int secondHealth)
        {
            using var game = new GameFixture();
            var (first, second) = Goblins();
            first.AddStatusEffect(Effect("FireShield", 4));

            // The check runs before execution, so each row also proves that a passing check and a
            // successful run agree.
            Assert.True(ActionManager.CanExecuteAction(new DRPG_Action { ActionType = type, Args = Args(args) }, Args(args), Player));
            Assert.True(Execute(type, args));
            Assert.Equal((firstHealth, secondHealth), (first.CurrentHealth, second.CurrentHealth));
        }

        /// <summary>
        /// Health starts at 10 here: healing 5 gives 15, and minus 20 stops at 0. Mana starts at 0
        /// and adding 9 is capped at 5. Stamina ends at 16 after minus 4. Of the two debuffs, one
        /// is removed, and the first die's cooldown of 2 refreshes to 0.
        /// </summary>
        [Theory]
        [InlineData("HealPlayer", "5", "Health", 15)]
        [InlineData("ModifyPlayerHealth", "-20", "Health", 0)]
        [InlineData("ModifyPlayerHealthPct", "0.5", "Health", 25)]
        [InlineData("AddManaToPlayer", "3", "Mana", 3)]
        [InlineData("ModifyPlayerMana", "9", "Mana", 5)]
        [InlineData("ModifyPlayerStamina", "-4", "Stamina", 16)]
        [InlineData("RemovePlayerDebuff", "1", "Debuffs", 1)]
        [InlineData("RefreshCooldowns", "", "Cooldown", 0)]
        public void PlayerActionsChangeThePlayersStats(string type, string args, string stat, int expected)
        {
            using var game = new GameFixture();
            Goblins();
            // Taking off the chest item changes maximum health from its loaded value before health
            // is set.
            Player.UnequipItem(Player.EquippedChest);
            Player.SetCurrentHealth(10);
            Player.AddStatusEffect(Effect("Weaken"));
            Player.AddStatusEffect(Effect("Vulnerable"));
            Player.EquippedDice[0].CurrentCooldown = 2;

            // Game data reads the same on a device with a decimal comma.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Under de-DE the decimal separator is a comma, so "0.5" reads as one half only if the
            // action parses game data independently of the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.True(Execute(type, args));
            }
            finally
            {
                // Restored in finally so that a failing action cannot leave de-DE set for later
                // tests on this thread.
                CultureInfo.CurrentCulture = culture;
            }
            var values = new Dictionary<string, int>
            {
                { "Health", Player.CurrentHealth }, { "Mana", Player.CurrentMana }, { "Stamina", PlayerController.Instance.CurrentStamina },
                { "Debuffs", Player.StatusEffects.Count }, { "Cooldown", Player.EquippedDice[0].CurrentCooldown }
            };
            Assert.Equal(expected, values[stat]);
        }

        [Fact]
        public void ShieldActionsStackOnOneEffectAndPersistentShieldsOnlyOnTheirTurn()
        {
            using var game = new GameFixture();
            // A combat with no enemies is enough here; TurnsTaken is set on the returned state to
            // steer the persistent shields.
            var state = Combat(new MapEncounter());
            Assert.True(Execute("ReduceIncomingDamage", "3"));
            // The second plain shield stacks onto the first, so 3 plus 5 gives a single Shield of
            // 8.
            Assert.True(Execute("ReduceIncomingDamage", "5"));
            Assert.True(Execute("ReduceDamageElemental", "3,FireShield"));
            state.TurnsTaken = 1;
            // At TurnsTaken 1 the persistent shield is accepted twice and stacks to a Barrier of
            // 8; at TurnsTaken 2 the same action is refused.
            Assert.True(Execute("ReduceIncomingDamagePersistent", "4,Barrier"));
            Assert.True(Execute("ReduceIncomingDamagePersistent", "4,Barrier"));
            state.TurnsTaken = 2;
            Assert.False(Execute("ReduceIncomingDamagePersistent", "4,Barrier"));
            // Effects come back in the player's kept order, not in the order they were added.
            Assert.Equal(new[] { "FireShield:3", "Barrier:8", "Shield:8" },
                Player.StatusEffects.Select(effect => effect.DefinitionId + ":" + ((ShieldEffect)effect).ShieldRemaining));

            // A debuff-prevent charge of 1 keeps the next Weaken from being added at all.
            Assert.True(Execute("ReduceIncomingDebuff", "1"));
            Player.AddStatusEffect(Effect("Weaken"));
            Assert.DoesNotContain(Player.StatusEffects, effect => effect.DefinitionId == "Weaken");
        }

        [Fact]
        public void StatusEffectActionsRespectUniquenessTargetsAndRefusals()
        {
            using var game = new GameFixture();
            var (first, second) = Goblins();
            // Rage is unique on the player, so the second add returns false; the same holds for
            // Weaken on the target.
            Assert.True(Execute("AddStatusEffectToPlayer", "Rage"));
            Assert.False(Execute("AddStatusEffectToPlayer", "Rage"));

            Assert.True(Execute("AddStatusEffectToCurrentTarget", "Weaken"));
            Assert.False(Execute("AddStatusEffectToCurrentTarget", "Weaken"));
            // Changing the camera's DamageTargetID does not move the action's target: Vulnerable
            // below still lands on g1, as its effect list shows.
            CombatCamera.GetManager().DamageTargetID = "g2";
            Assert.False(Execute("AddStatusEffectToCurrentTarget", "Enrage"));
            Assert.True(Execute("AddStatusEffectToCurrentTarget", "Vulnerable"));

            // With g2 at 0 health, the all-enemies Enrage raises only g1's damage, to 5, while g2
            // keeps 3.
            second.SetCurrentHealth(0);
            Assert.True(Execute("AddStatusEffectToAllEnemies", "Enrage"));
            Assert.Equal((5, 3), (first.Damage, second.Damage));
            Assert.Equal(new[] { "Enrage", "Vulnerable", "Weaken" }, first.StatusEffects.Select(effect => effect.DefinitionId));

            Player.AddStatusEffect(Effect("Ward"));
            // Even with null as the separate argument list, Ward makes the check refuse Weaken.
            Assert.False(ActionManager.CanExecuteAction(new DRPG_Action { ActionType = "AddStatusEffectToPlayer", Args = Args("Weaken") }, null, Player));
        }

        [Theory]
        [InlineData("AwardEquipment", "rusty_sword,leather_vest,true", "PlayerAwardedItem", 2)]
        [InlineData("AwardDie", "iron_die,fire_die", "PlayerAwardedDie", 2)]
        [InlineData("AddStoreEntry", "iron_die", "PlayerAwardedDie", 0)]
        [InlineData("UnlockEncounterIndex", "CRYPT_MAP,2", "EncounterUnlocked", 1)]
        [InlineData("LockEncounterIndex", "CRYPT_MAP,2", "EncounterRelocked", 1)]
        [InlineData("UnlockDiceForge", "", "DiceForgeUnlocked", 1)]
        public void AwardAndUnlockActionsRaiseTheirEvents(string type, string args, string eventName, int count)
        {
            using var game = new GameFixture();
            game.Listen(eventName);
            object map = null;
            // A second subscriber records the event data's Map entry; encounter events carry the
            // map id, and the others leave it null or send no data.
            EventManager.Instance.Subscribe(eventName, (sender, data) => map = data?.GetValueOrDefault("Map"));
            Assert.True(Execute(type, args));
            Assert.Equal(count, game.Events.Count);
            Assert.Equal(args.StartsWith("CRYPT_MAP") ? "CRYPT_MAP" : null, map);
        }

        [Fact]
        public void AwardedEquipmentAndDiceReachThePlayer()
        {
            using var game = new GameFixture();
            // An awarded die goes to the collection and not the equipped set, so the equipped
            // count stays as loaded.
            int equipped = Player.EquippedDice.Count;
            Assert.True(Execute("AwardEquipment", "rusty_sword,leather_vest,true"));
            Assert.True(Execute("AwardDie", "mystic_die"));
            Assert.Equal(new[] { "rusty_sword", "leather_vest" }, Player.Inventory.Select(item => item.DefinitionId));
            Die die = Player.AllDice.Last();
            // A freshly awarded die is flagged new until it is equipped.
            Assert.Equal(("mystic_die", true), (die.DefinitionId, die.IsNew));
            Assert.Equal(equipped, Player.EquippedDice.Count);
        }

        [Theory]
        [InlineData("Teleport", "1")]
        [InlineData("HealPlayer", "abc")]
        [InlineData("HealPlayer", "1,2")]
        [InlineData("DamageCurrentTarget", "x,Fire")]
        public void UnknownActionsAndMalformedArgumentsGiveFalse(string type, string args)
        {
            using var game = new GameFixture();
            var (first, _) = Goblins();
            Assert.False(Execute(type, args));
            // A failed action leaves the target at its full 12 health.
            Assert.Equal(12, first.CurrentHealth);
            // The check refuses only the unknown type; malformed arguments pass it and fail only
            // on execution.
            Assert.Equal(type != "Teleport", ActionManager.CanExecuteAction(new DRPG_Action { ActionType = type, Args = Args(args) }, null, Player));
        }

        [Theory]
        [InlineData("Sword:1|Fire:2|Mana:1", "strike,inferno,focus")]
        [InlineData("Sword:1|Fire:1|Mana:1", "strike,focus")]
        [InlineData("Fire:1,Sword:1|Fire:1", "strike,inferno")]
        [InlineData("Shield:2", "guard")]
        public void CombosMatchTheRolledFacesAsAMultisetInPriorityOrder(string faces, string combos)
        {
            using var game = new GameFixture();
            Combat(new MapEncounter());
            Player.EquipItem(NewItem("wooden_shield"));
            var dice = new[] { "iron_die", "fire_die", "mystic_die" }.Select(id => new Die(id)).ToList();
            // The matched list comes back in combo priority order, which the joined ids check.
            var matched = ComboManager.Instance.GetCombos(Faces(faces.Split('|')), dice);
            Assert.Equal(combos, string.Join(",", matched.Select(combo => combo.ID)));
        }

        [Fact]
        public void ComboArgumentsSumTheQualifyingFaceCounts()
        {
            // Sword totals 1 plus 2 across the two faces, giving 3 for strike's first face type;
            // Fire appears once, giving 1 for inferno's second type.
            var faces = Faces("Sword:1", "Sword:2,Fire:1");
            Assert.Equal("3", ComboManager.Instance.ValueForComboArg(faces, DefinitionManager.GetCombo("strike"), "iAllFacesOfType0"));
            // The placeholder name is matched without regard to case.
            Assert.Equal("1", ComboManager.Instance.ValueForComboArg(faces, DefinitionManager.GetCombo("inferno"), "IALLFACESOFTYPE1"));
            // An argument that is not a placeholder comes back exactly as written.
            Assert.Equal("Fire", ComboManager.Instance.ValueForComboArg(faces, DefinitionManager.GetCombo("inferno"), "Fire"));
        }

        [Fact]
        public void ApplyingACombosRunsItsActionsAndSkipsRefusedOnes()
        {
            using var game = new GameFixture();
            var (first, second) = Goblins();
            // Three Sword faces make strike hit g1 for 3, taking it from 12 to 9.
            ComboManager.Instance.ApplyCombo(Faces("Sword:3"), DefinitionManager.GetCombo("strike"), false);
            Assert.Equal(9, first.CurrentHealth);

            var focus = DefinitionManager.GetCombo("focus");
            // With the last argument true, only the mana gain of 2 happens and Rage is not added;
            // with false, the same combo adds mana again and also adds Rage.
            ComboManager.Instance.ApplyCombo(Faces("Mana:2"), focus, true);
            Assert.Equal((2, 0), (Player.CurrentMana, Player.StatusEffects.Count));
            ComboManager.Instance.ApplyCombo(Faces("Mana:2"), focus, false);
            Assert.Equal((4, "Rage"), (Player.CurrentMana, Player.StatusEffects.Single().DefinitionId));

            var inferno = DefinitionManager.GetCombo("inferno");
            // CanApplyCombo refuses once Ward is present, yet ApplyCombo still runs the damage and
            // skips only the refused effect action, so g2 gains no effect.
            Assert.True(ComboManager.Instance.CanApplyCombo(Faces("Fire:2"), inferno));
            Player.AddStatusEffect(Effect("Ward"));
            Assert.False(ComboManager.Instance.CanApplyCombo(Faces("Fire:2"), inferno));
            ComboManager.Instance.ApplyCombo(Faces("Fire:2"), inferno, false);
            // Rage adds half: 2 Fire becomes 3.
            Assert.Equal((6, 9), (first.CurrentHealth, second.CurrentHealth));
            Assert.Empty(second.StatusEffects);
        }
    }
}
