/*
 * Checks the backend jobs against a local Parse data folder: guardian matchmaking, notification
 * records and sprites, anonymous sign-in, and the task helpers. Backend builds a LoadingScene,
 * which resets statics and points Parse at a temp folder, and then starts the Dispatcher and a
 * ParseInitializer. Await starts a job and pumps engine frames until its callback fires, asserting
 * it arrives on the thread that started it. Tests write class files with WriteClass before issuing
 * queries, so each job reads those records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;
using Parse;
using AnonymousUser = ParseUtils.AnonymousUser;
using ParseExtensions = ParseUtils.ParseExtensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace DiceRPG.Tests.Loading
{
    /// <summary>The backend jobs: matchmaking, notifications and the Parse helpers.</summary>
    public class BackendTests
    {
        /// <summary>
        /// Three guardians with ratings 1000, 1250 and 1600 and levels 3, 6 and 10, each owned by a
        /// different owner id.
        /// </summary>
        private const string Guardians = "[" +
            "{\"objectId\":\"g1\",\"OwnerID\":\"owner1\",\"OwnerName\":\"Brakka\",\"Rating\":1000,\"Level\":3,\"EnemyIDs\":[\"goblin\"]}," +
            "{\"objectId\":\"g2\",\"OwnerID\":\"owner2\",\"OwnerName\":\"Morwen\",\"Rating\":1250,\"Level\":6,\"EnemyIDs\":[\"troll\"]}," +
            "{\"objectId\":\"g3\",\"OwnerID\":\"owner3\",\"OwnerName\":\"Grimtooth\",\"Rating\":1600,\"Level\":10,\"EnemyIDs\":[\"skeleton\"]}]";

        // Calls a backend job and waits for its callback, which must come on this (the main) thread.
        private static T Await<T>(Action<Action<T>> call) where T : class
        {
            // Captured before the call, so the callback can be checked against the thread that
            // started the job.
            int mainThread = Environment.CurrentManagedThreadId;
            // A separate flag is needed because null is a valid result (no match or failure) and
            // cannot signal completion.
            bool called = false;
            T result = null;
            call(value =>
            {
                Assert.Equal(mainThread, Environment.CurrentManagedThreadId);
                result = value;
                called = true;
            });
            // Fails the test if the callback never comes while frames are pumped.
            Assert.True(Engine.RunUntil(() => called));
            return result;
        }

        private static LoadingScene Backend()
        {
            // The LoadingScene must come first: it resets the statics and sets
            // ParseClient.DataFolder before Parse is initialized.
            var scene = new LoadingScene();
            Dispatcher.Initialize();
            new GameObject("ParseInitializer").AddComponent<ParseInitializer>();
            return scene;
        }

        [Fact]
        public void MatchmakingHandsTheBestGuardianOnTheMainThread()
        {
            using var scene = Backend();
            scene.WriteClass("GuardianEncounter", Guardians);

            // A rating of 1200 gets owner2 (1250), not owner1 (1000) or owner3 (1600); the
            // encounter's ID is the owner id and its LootLevelMin is the guardian's level, 6.
            PvPEncounter byElo = Await<PvPEncounter>(callback => MatchmakingManager.FindMatch(1200, callback));
            Assert.Equal("owner2", byElo.ID);
            Assert.Equal(6, byElo.LootLevelMin);
            Assert.Equal("owner3", Await<PvPEncounter>(callback => MatchmakingManager.FindMatch("owner3", callback)).ID);
            GuardianEncounter info = Await<GuardianEncounter>(callback => MatchmakingManager.GetGuardianEncounterInfo("owner1", callback));
            Assert.Equal("Brakka", info.OwnerName);
            Assert.Equal(new[] { "goblin" }, info.EnemyIDs);
        }

        [Fact]
        public void MatchmakingHandsNullWhenNothingMatchesOrTheCallFails()
        {
            using var scene = Backend();
            scene.WriteClass("GuardianEncounter", Guardians);

            // A rating of 5000 finds no guardian, so the callback gets null rather than no call.
            Assert.Null(Await<PvPEncounter>(callback => MatchmakingManager.FindMatch(5000, callback)));
            Assert.Null(Await<PvPEncounter>(callback => MatchmakingManager.FindMatch("nobody", callback)));
            Assert.Null(Await<GuardianEncounter>(callback => MatchmakingManager.GetGuardianEncounterInfo("nobody", callback)));
            // An unreadable class file makes the query fail; the callback still gets null, and an
            // error naming the failed retrieval is logged.
            scene.WriteClass("GuardianEncounter", "not json");
            Assert.Null(Await<PvPEncounter>(callback => MatchmakingManager.FindMatch(1000, callback)));
            Assert.Contains(scene.Scene.Errors, error => error.Contains("retrieval failed! Error:"));
        }

        [Fact]
        public void MatchmakingRefusesANullCallback()
        {
            // Null callbacks are rejected at the call, before any backend is set up.
            Assert.Throws<ArgumentNullException>(() => MatchmakingManager.FindMatch(1000, null));
            Assert.Throws<ArgumentNullException>(() => MatchmakingManager.FindMatch("owner1", null));
            Assert.Throws<ArgumentNullException>(() => MatchmakingManager.GetGuardianEncounterInfo("owner1", null));
        }

        [Fact]
        public void NotificationIsReadFromItsClass()
        {
            using var scene = Backend();
            Guid dieGuid = Guid.NewGuid();
            var rewards = new LootDefinition { Gold = 50 };
            rewards.Dice.Add(new InstanceData("d6", 7u));
            // Rewards and the die GUID are stored as strings and the expiry as an ISO UTC string;
            // the Notification properties parse them back into typed values.
            var record = new JObject
            {
                { "objectId", "n1" }, { "typeString", "GuardianDefeat" }, { "ownerId", "owner1" }, { "rewardString", JsonConvert.SerializeObject(rewards) },
                { "dieGuidString", dieGuid.ToString() }, { "expires", "2030-01-02T03:04:05Z" }, { "read", true }, { "sticky", true }
            };
            scene.WriteClass("Notification", new JArray(record).ToString());

            Task<IEnumerable<Notification>> query = Notification.Query.WhereEqualTo("ownerId", "owner1").FindAsync();
            Notification stored = query.Result.Single();
            Assert.Equal(NotificationType.GuardianDefeat, stored.Type);
            Assert.Equal(50, stored.Rewards.Gold);
            Assert.Equal("d6", stored.Rewards.Dice.Single().DefinitionId);
            Assert.Equal(dieGuid, stored.DieGuid);
            Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc), stored.Expires);
            Assert.True(stored.Read);
            Assert.True(stored.Sticky);
            Assert.Empty(Notification.Query.WhereEqualTo("ownerId", "owner2").FindAsync().Result);
        }

        [Theory]
        [InlineData(NotificationType.Campaign, null, "UI_NotificationIconInfo")]
        [InlineData(NotificationType.GuardianDefeat, null, "UI_NotificationIconSkull")]
        [InlineData(NotificationType.Facebook, null, "UI_NotificationIconFB")]
        [InlineData(NotificationType.Information, "Atlases/HeroPowers/battle_cry", "battle_cry")]
        public void NotificationSpriteFollowsTheTypeOrIconName(NotificationType type, string iconName, string sprite)
        {
            // With no icon name the sprite follows the type; an Information notice with an icon
            // path loads the sprite named by its last path segment.
            Assert.Equal(sprite, new Notification { Type = type, IconName = iconName }.Sprite.name);
        }

        [Fact]
        public void AnonymousUserIsRegisteredAndSignedIn()
        {
            using var scene = Backend();
            Task<ParseUser> signIn = AnonymousUser.CreateAnonymousUser();
            // Sign-in is a task, so frames are pumped until it completes.
            Assert.True(Engine.RunUntil(() => signIn.IsCompleted));

            ParseUser user = signIn.Result;
            Assert.Same(ParseUser.CurrentUser, user);
            string users = File.ReadAllText(Path.Combine(scene.DataFolder, "_User.json"));
            Assert.Contains(user.ObjectId, users);
            // The session token starts with "r:" and is stored with the user record in _User.json.
            Assert.StartsWith("r:", ParseExtensions.GetSessionToken(user));
            Assert.Contains(ParseExtensions.GetSessionToken(user), users);
        }

        [Fact]
        public void TaskHelpersActOnlyOnSuccessAndOnTheMainThread()
        {
            using var scene = Backend();
            Task failed = Task.FromException(new InvalidOperationException("lost"));
            Task cancelled = Task.FromCanceled(new CancellationToken(true));
            bool ran = false;

            // A faulted task logs "Parse task failed!" with the exception message; a cancelled one
            // also counts as not succeeded.
            Assert.False(ParseUtils.Task.Succeeded(failed));
            Assert.Contains(scene.Scene.Errors, error => error.Contains("Parse task failed!") && error.Contains("lost"));
            Assert.False(ParseUtils.Task.Succeeded(cancelled));
            Assert.False(ParseUtils.Task.OnSuccess(failed, () => ran = true));
            Assert.True(ParseUtils.Task.OnSuccess(Task.CompletedTask, () => ran = true));
            Assert.False(ran);
            Engine.RunFrame();
            Assert.True(ran);
        }
    }
}
