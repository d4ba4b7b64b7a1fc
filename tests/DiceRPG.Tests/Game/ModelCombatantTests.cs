/*
 * Checks the combatant rules shared by the player and enemies: damage passing through status
 * effects, pooled damage released by the combat button, clamped health and mana, kept effect order
 * with refusals, and equipment and dice that feed maximum stats. Each test starts a fresh
 * GameFixture with the player loaded, adds enemies, effects or items through its helpers, then
 * reads the results straight off the model objects and their change events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.StatusEffects;
using Newtonsoft.Json.Linq;
using Xunit;
using static DiceRPG.Tests.Game.GameFixture;

namespace DiceRPG.Tests.Game
{
    public class ModelCombatantTests
    {
        [Theory]
        [InlineData("", "", DamageType.Physical, 10)]
        [InlineData("Rage", "", DamageType.Physical, 15)]
        [InlineData("Weaken", "Vulnerable", DamageType.Physical, 7)]
        [InlineData("", "Shield", DamageType.Physical, 6)]
        [InlineData("", "FireShield", DamageType.Physical, 10)]
        [InlineData("Rage", "FireShield,Vulnerable", DamageType.Fire, 18)]
        public void DamagePassesTheAttackersOutgoingThenTheTargetsIncomingEffects(string attackerEffects, string targetEffects, DamageType type, int expected)
        {
            using var game = new GameFixture();
            var goblin = Enemy("goblin", "g1");
            foreach (string id in attackerEffects.Split(',', StringSplitOptions.RemoveEmptyEntries))
                Player.AddStatusEffect(Effect(id));
            foreach (string id in targetEffects.Split(',', StringSplitOptions.RemoveEmptyEntries))
                goblin.AddStatusEffect(Effect(id, 4));

            Assert.Equal(expected, goblin.TakeDamage(10, Player, type));
            // The goblin's 12 health floors at 0, so any result above 12 leaves it at 0.
            Assert.Equal(Math.Max(0, 12 - expected), goblin.CurrentHealth);
        }

        [Fact]
        public void PooledDamageLandsOnTheCombatButtonAndRemovalFromCombatDropsEffectsAndListeners()
        {
            using var game = new GameFixture();
            var troll = Enemy("troll", "t1");
            troll.EnterCombat();
            troll.AddStatusEffect(Effect("Sturdy"));
            var changes = new List<int>();
            troll.HealthChanged += (combatant, current, max) => changes.Add(current);

            // Aggregated hits are held back: health stays 40 until the primary combat button event
            // applies 5 plus 7 as a single hit of 12.
            troll.AggregateDamage(5, null, DamageType.Physical);
            troll.AggregateDamage(7, null, DamageType.Physical);
            Assert.Equal(40, troll.CurrentHealth);
            EventManager.Instance.RaiseEvent("PrimaryCombatButtonClicked", null);
            // The second click finds nothing pooled and changes nothing.
            EventManager.Instance.RaiseEvent("PrimaryCombatButtonClicked", null);
            Assert.Equal(28, troll.CurrentHealth);
            // The handler's second argument carried -12, the size of the change rather than the
            // new health of 28, and only one event fired for the whole pooled hit.
            Assert.Equal(new[] { -12 }, changes);

            // Leaving combat clears effects, keeps maximum health at 40 and drops the button
            // listener, so later pooled damage never lands.
            troll.RemoveFromCombat();
            Assert.Empty(troll.StatusEffects);
            Assert.Equal(40, troll.MaxHealth);
            troll.AggregateDamage(5, null, DamageType.Physical);
            EventManager.Instance.RaiseEvent("PrimaryCombatButtonClicked", null);
            Assert.Equal(28, troll.CurrentHealth);
            Assert.Equal(new[] { -12 }, changes);
        }

        [Fact]
        public void HealthIsClampedBetweenZeroAndMaximum()
        {
            using var game = new GameFixture();
            var goblin = Enemy("goblin", "g1");
            // Healing past maximum stops at 12, 50 damage stops at 0, and setting -3 also floors
            // at 0.
            goblin.AdjustCurrentHealth(100);
            Assert.Equal(12, goblin.CurrentHealth);
            goblin.TakeDamage(50, null, DamageType.Physical);
            Assert.Equal(0, goblin.CurrentHealth);
            goblin.SetCurrentHealth(-3);
            Assert.Equal(0, goblin.CurrentHealth);
        }

        [Fact]
        public void EffectsStaySortedAndCanRefuseNewOnes()
        {
            using var game = new GameFixture();
            var events = new List<CombatantStatusEffectChange>();
            Player.StatusEffectChanged += (change, effect) => events.Add(change);
            // An amount of 1 gives Shield one point and Prevent one charge.
            foreach (string id in new[] { "Shield", "Weaken", "Prevent", "Rage" })
                Player.AddStatusEffect(Effect(id, 1));
            // The kept order differs from insertion: Prevent moves to the front and Shield to the
            // end.
            Assert.Equal(new[] { "Prevent", "Rage", "Weaken", "Shield" }, Player.StatusEffects.Select(effect => effect.DefinitionId));

            // Prevent spends its charge on the next debuff, then lets debuffs through.
            Player.AddStatusEffect(Effect("Vulnerable"));
            // The charge is spent instead of Vulnerable being added, which raises an Update event
            // rather than an Add.
            Assert.Equal(0, ((PreventEffect)Player.StatusEffects[0]).PreventRemaining);
            Player.AddStatusEffect(Effect("Vulnerable"));
            // The second Vulnerable gets through, bringing the list to five.
            Assert.Equal(5, Player.StatusEffects.Count);

            // Ward refuses Weaken and Vulnerable, also when an action asks first.
            Player.AddStatusEffect(Effect("Ward"));
            // CanApply takes the action type and the current effects, with null as the third
            // argument here.
            Assert.False(Effect("Weaken").CanApply("AddStatusEffectToPlayer", Player.StatusEffects, null));
            Assert.True(Effect("Rage").CanApply("AddStatusEffectToPlayer", Player.StatusEffects, null));
            Player.AddStatusEffect(Effect("Weaken"));
            // Ward joined and Weaken was refused, so there are six effects. A refused effect
            // raises no event, which leaves seven events: four adds, the Prevent update, then
            // Vulnerable and Ward.
            Assert.Equal(6, Player.StatusEffects.Count);
            Assert.Equal(new[] { CombatantStatusEffectChange.Add, CombatantStatusEffectChange.Add, CombatantStatusEffectChange.Add,
                CombatantStatusEffectChange.Add, CombatantStatusEffectChange.Update, CombatantStatusEffectChange.Add, CombatantStatusEffectChange.Add }, events);
        }

        [Fact]
        public void ItemsAndTheirEffectsChangeMaximumHealth()
        {
            using var game = new GameFixture();
            int baseHealth = Player.MaxHealth;
            var shield = NewItem("wooden_shield");
            Player.EquipItem(shield);
            // The generated shield's health falls somewhere from 2 to 4, so the checks use its
            // actual value.
            Assert.InRange(shield.Health, 2, 4);
            Assert.Equal(baseHealth + shield.Health, Player.MaxHealth);

            // Item effects join on entering combat and leave with it.
            Player.EnterCombat();
            // Entering combat adds 5 more from the shield's effect, and leaving removes it again;
            // current health ends at the maximum.
            Assert.Equal(baseHealth + shield.Health + 5, Player.MaxHealth);
            Player.RemoveFromCombat();
            Assert.Equal(baseHealth + shield.Health, Player.MaxHealth);
            Assert.Equal(Player.MaxHealth, Player.CurrentHealth);
        }

        [Fact]
        public void EquippedDiceKeepIdsListAndMapInStep()
        {
            using var game = new GameFixture();
            var dice = Player.EquippedDice.ToList();
            // Reads the ids as serialized to JSON, so the saved list is checked against the live
            // dice.
            string Ids() => string.Join(",", JObject.FromObject(Player)["EquippedDiceIDs"].Select(id => (string)id));

            // Equipping an already equipped die adds nothing, and the ids still list the three
            // loaded dice in order.
            Player.EquipDie(dice[0]);
            Assert.Equal(string.Join(",", dice.Select(die => die.GUID)), Ids());
            Player.UnequipDie(dice[1].GUID);
            Assert.Null(Player.GetEquippedDie(dice[1].GUID));
            // Unequipping removes the die from the list, the GUID lookup and the serialized ids
            // alike.
            Assert.Equal(new[] { dice[0], dice[2] }, Player.EquippedDice);
            Assert.Equal(dice[0].GUID + "," + dice[2].GUID, Ids());

            var die = new Die("mystic_die");
            Assert.True(die.IsNew);
            Player.EquipDie(die);
            // Equipping a die clears its new flag.
            Assert.False(die.IsNew);
            Assert.Same(die, Player.GetEquippedDie(die.GUID));
            Player.UnequipAllDice();
            Assert.Empty(Player.EquippedDice);
            Assert.Equal("", Ids());
        }

        [Fact]
        public void CooldownsResetExceptOnRefreshDiceAndAdjustDownToZero()
        {
            using var game = new GameFixture();
            var iron = Player.EquippedDice[0];
            var fire = Player.EquippedDice[2];
            var mystic = new Die("mystic_die");
            Player.EquipDie(mystic);
            foreach (var die in new[] { iron, fire, mystic })
                die.CurrentCooldown = 2;

            // Iron and fire reset to 0, while the mystic die keeps its 2.
            Player.ResetCooldowns();
            Assert.Equal((0, 0, 2), (iron.CurrentCooldown, fire.CurrentCooldown, mystic.CurrentCooldown));

            iron.CurrentCooldown = 2;
            fire.CurrentCooldown = 1;
            // Adjusting by -3 stops at 0 rather than going negative: fire from 1 and mystic from 2
            // both end at 0, while iron keeps 2.
            Player.AdjustCooldownCounterOnDice(-3);
            Assert.Equal((2, 0, 0), (iron.CurrentCooldown, fire.CurrentCooldown, mystic.CurrentCooldown));
        }

        [Fact]
        public void ManaIsClampedAndChangesAreAnnounced()
        {
            using var game = new GameFixture();
            int announced = 0;
            Player.ManaChanged += () => announced++;
            // Maximum mana is 5, so 4 plus 5 caps at 5. The third adjustment changes nothing and
            // is not announced, and setting -2 floors at 0, for three announcements in all.
            Player.AdjustCurrentMana(4);
            Player.AdjustCurrentMana(5);
            Assert.Equal(5, Player.CurrentMana);
            Player.AdjustCurrentMana(5);
            Player.SetCurrentMana(-2);
            Assert.Equal(0, Player.CurrentMana);
            Assert.Equal(3, announced);
        }

        [Fact]
        public void EquippingIntoAFilledSlotSwapsTheItemsAndTheirStats()
        {
            using var game = new GameFixture();
            var vest = Player.EquippedChest;
            var (health, mana, capacity) = (Player.MaxHealth, Player.MaxMana, Player.MaxDiceCapacity);
            var robe = NewItem("mage_robe");
            Player.EquipItem(robe);

            Assert.Same(robe, Player.EquippedChest);
            Assert.Equal(new[] { "rusty_sword", "mage_robe" }, Player.EquippedItems.Select(item => item.DefinitionId));
            // Swapping takes off the vest's health and one point of dice capacity and adds the
            // robe's health, mana and capacity.
            Assert.Equal(health - vest.Health + robe.Health, Player.MaxHealth);
            Assert.Equal(mana + robe.Mana, Player.MaxMana);
            Assert.Equal(capacity - 1 + robe.DiceCapacity, Player.MaxDiceCapacity);
            // Equipping the robe that is already worn still leaves two items.
            Player.EquipItem(robe);
            Assert.Equal(2, Player.EquippedItems.Count);
        }

        [Fact]
        public void EquippedItemCombosComeFromEveryWornItem()
        {
            using var game = new GameFixture();
            Player.EquipItem(NewItem("wooden_shield"));
            // Adding the wooden shield appends guard after the strike combo already available.
            Assert.Equal(new[] { "strike", "guard" }, Player.EquippedItemCombos.Select(combo => combo.ID));
        }

        [Theory]
        [InlineData(0, 0, 0, true, true)]
        [InlineData(1, 0, 0, false, true)]
        [InlineData(0, 2, 0, true, false)]
        [InlineData(1, 1, 1, true, true)]
        public void BlockersDecideRollingUnlessDebuffsAreBlocked(int roll, int reroll, int debuff, bool allowedToRoll, bool allowedToReroll)
        {
            using var game = new GameFixture();
            game.Listen("PlayerBlocksChanged");
            Player.RollBlockCount = roll;
            Player.RerollBlockCount = reroll;
            Player.DebuffBlocks = debuff;
            Assert.Equal((allowedToRoll, allowedToReroll), (Player.AllowedToRoll, Player.AllowedToReroll));
            // Each of the three setters raises PlayerBlocksChanged once, even when the value does
            // not change, as in the all-zero row.
            Assert.Equal(3, game.Events.Count);
        }
    }
}
