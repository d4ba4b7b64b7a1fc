/*
 * Covers player-side models. A first load signs a user in and builds the starting character, and a
 * save written to the backend is read back on the next load. A cached start configuration
 * overrides the shipped one. Also checked are seeded random stories, the millisecond DateTime
 * converter, and the event CombatStateBlob raises on every state set.
 */
using System;
using System.IO;
using System.Linq;
using DiceRPG.ServiceModel.Types;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Parse;
using Xunit;

namespace DiceRPG.Tests.Game
{
    public class ModelPlayerTests
    {
        [Fact]
        public void LoadPlayerDataSignsInBuildsANewCharacterAndReadsItsSaveBack()
        {
            using var game = new GameFixture();
            var player = GameFixture.Player;
            string userId = ParseUser.CurrentUser.ObjectId;
            // Signing in records the new user's object id in the local backend's _User.json, which
            // the save record below must reference as ownerId.
            Assert.Contains(userId, File.ReadAllText(Path.Combine(ParseClient.DataFolder, "_User.json")));

            // Starting data: three dice, sword and vest worn; the vest rolls 5..8 health onto 30.
            Assert.Equal(new[] { "iron_die", "iron_die", "fire_die" }, player.EquippedDice.Select(die => die.DefinitionId));
            Assert.Equal("rusty_sword", player.EquippedHand1.DefinitionId);
            Assert.Equal(30 + player.EquippedChest.Health, player.MaxHealth);
            Assert.InRange(player.EquippedChest.Health, 5, 8);
            Assert.Equal(player.MaxHealth, player.CurrentHealth);
            // Three equipped dice plus one.
            Assert.Equal(3 + 1, player.MaxDicePerRoll);
            Assert.Equal((1, 100, 20), (player.Level, player.Gold, PlayerController.Instance.CurrentStamina));

            // The stored character comes back with its dice, slots, stats and level.
            player.XP = 250;
            // Unequipping changes the equipped list the reload must reproduce while keeping the
            // die owned, so AllDice still counts 3 after loading.
            player.UnequipDie(player.EquippedDice[0]);
            // A save record holds the player serialized to a JSON string under "data", keyed to
            // its owner by ownerId.
            var save = new JObject { { "objectId", "save1" }, { "ownerId", userId }, { "data", JsonConvert.SerializeObject(player) } };
            File.WriteAllText(Path.Combine(ParseClient.DataFolder, "PlayerSave.json"), new JArray(save).ToString());
            TestScene.ResetStatics(typeof(PlayerController));
            game.LoadPlayer();

            var loaded = GameFixture.Player;
            Assert.NotSame(player, loaded);
            Assert.Equal(player.EquippedDice.Select(die => die.GUID), loaded.EquippedDice.Select(die => die.GUID));
            Assert.Equal(3, loaded.AllDice.Count);
            Assert.Equal((player.MaxHealth, player.MaxDicePerRoll, 3), (loaded.MaxHealth, loaded.MaxDicePerRoll, loaded.Level));
            Assert.Equal(loaded.MaxHealth, loaded.CurrentHealth);
        }

        [Fact]
        public void ADownloadedStartingConfigurationInTheCacheWinsOverTheShippedOne()
        {
            using var game = new GameFixture(loadPlayer: false);
            string cache = Path.Combine(UnityEngine.Application.persistentDataPath, "Cache");
            Directory.CreateDirectory(cache);
            // The cached file gives only BaseHealth and Gold, and empty dice and item lists, so
            // MaxHealth is exactly 7 with no chest bonus.
            File.WriteAllText(Path.Combine(cache, "PlayerStart.json"), "{ \"Player\": { \"BaseHealth\": 7, \"Gold\": 3 }, \"Dice\": [], \"Items\": [] }");
            game.LoadPlayer();
            Assert.Equal((7, 3), (GameFixture.Player.MaxHealth, GameFixture.Player.Gold));
        }

        /// <summary>
        /// Fifteen quest verbs; each generated story must start with exactly one of them followed
        /// by a space, or Single throws.
        /// </summary>
        private static readonly string[] Verbs = { "KILL", "CAPTURE", "ESCORT", "DEFEND", "DELIVER", "GATHER MULTIPLE", "TAKE", "GIVE", "USE", "FIX", "HEAL", "EXPERIMENT WITH", "EXAMINE", "EXPLORE", "RESCUE" };

        [Fact]
        public void RandomStoriesRepeatForASeedAndCoverEveryQuestType()
        {
            Assert.Equal(Story.CreateRandomStory(42).ToString(), Story.CreateRandomStory(42).ToString());

            var types = Enumerable.Range(1, 600).Select(seed => Story.CreateRandomStory((uint)seed).ToString())
                .Select(story => Verbs.Single(verb => story.StartsWith(verb + " "))).Distinct();
            Assert.Equal(Verbs.OrderBy(verb => verb), types.OrderBy(verb => verb));
        }

        [Theory]
        [InlineData(1970, 1, 2, 86400000L)]
        [InlineData(1, 1, 1, 0L)]
        public void DateTimeConverterUsesMillisecondsSince1970(int year, int month, int day, long milliseconds)
        {
            var converter = new DateTimeConverter();
            var date = new DateTime(year, month, day);
            Assert.Equal(milliseconds.ToString(), JsonConvert.SerializeObject(date, converter));

            var reader = new JsonTextReader(new StringReader(milliseconds.ToString()));
            reader.Read();
            // The existing value passed in (DateTime.Now) is ignored; only the token read decides
            // the result.
            Assert.Equal(date, converter.ReadJson(reader, typeof(DateTime), DateTime.Now, JsonSerializer.CreateDefault()));
            // An array element or a top-level value comes with no existing value.
            Assert.Equal(new[] { date }, JsonConvert.DeserializeObject<DateTime[]>("[" + milliseconds + "]", converter));
        }

        [Fact]
        public void CombatStateBlobRaisesCombatStateChangedOnEverySet()
        {
            using var game = new GameFixture(loadPlayer: false);
            game.Listen("CombatStateChanged");
            var state = new CombatStateBlob(null);
            Assert.Empty(game.Events);

            state.CurrentState = CombatState.BetweenWaves;
            state.CurrentState = CombatState.BetweenWaves;
            Assert.Equal(2, game.Events.Count);
            Assert.Equal(CombatState.BetweenWaves, state.CurrentState);
        }
    }
}
