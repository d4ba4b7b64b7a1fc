/*
 * Runs the loader end to end on a LoadingScene, pumping engine frames until the load completes or
 * a time limit passes. The tests cover a new player's first start, downloading data files by hash,
 * refusals for version, connection or ban with their red warnings, a returning user's save, and
 * login retries. Backend state is prepared through class files (Config, DataFileInfo, PlayerSave).
 * Files are served from a local folder by file URI, so no network is involved.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Parse;
using UnityEngine;
using Xunit;

namespace DiceRPG.Tests.Loading
{
    public class LoadingTests
    {
        [Fact]
        public void LoadSignsInANewPlayerRemovesTheCacheAndCompletes()
        {
            using var scene = new LoadingScene();
            Directory.CreateDirectory(scene.CacheFolder);
            File.WriteAllText(Path.Combine(scene.CacheFolder, "Items.json"), "stale");
            scene.Build();

            Assert.True(Engine.RunUntil(() => scene.LoadComplete, 20));
            Assert.False(Directory.Exists(scene.CacheFolder));
            Assert.NotNull(PlayerController.Instance.Player);
            Assert.Contains(ParseUser.CurrentUser.ObjectId, File.ReadAllText(Path.Combine(scene.DataFolder, "_User.json")));
            Assert.Equal(1f, scene.LoadingProgress.value);
            Assert.Equal("Loading Game: 100%", scene.LoadingText.text);
            // Achievements finish loading after InitialLoadComplete, so they are waited on
            // separately.
            Assert.True(Engine.RunUntil(() => AchievementsManager.GetManager().Loaded));
            Assert.NotEmpty(AchievementsManager.GetManager().Definitions);
            // Once the load is done the loader's object is destroyed, after which Unity compares
            // it equal to null.
            Assert.True(Engine.RunUntil(() => scene.Loader == null, 2));
        }

        [Fact]
        public void DownloadFetchesNewAndChangedFilesAndWarnsOfUnknownOnes()
        {
            using var scene = new LoadingScene();
            string server = Path.Combine(scene.Scene.Folder, "server");
            Directory.CreateDirectory(server);
            Directory.CreateDirectory(scene.CacheFolder);
            File.WriteAllText(Path.Combine(server, "New.json"), "new");
            File.WriteAllText(Path.Combine(server, "Changed.json"), "changed");
            File.WriteAllText(Path.Combine(server, "Same.json"), "server copy");
            File.WriteAllText(Path.Combine(scene.CacheFolder, "Changed.json"), "old");
            File.WriteAllText(Path.Combine(scene.CacheFolder, "Same.json"), "kept");
            File.WriteAllText(Path.Combine(scene.CacheFolder, "Unknown.json"), "?");
            // The hashes decide what is fetched. New has no cached copy and Changed's hash differs
            // from "old", so both are fetched. Same's hash matches the cached "kept", so it is not
            // fetched even though the server copy differs.
            scene.WriteClass("DataFileInfo", Rows(Row(server, "New.json", "new"), Row(server, "Changed.json", "changed"), Row(server, "Same.json", "kept")));
            scene.Build(downloadDataFiles: true);

            Assert.True(Engine.RunUntil(() => scene.LoadComplete, 20));
            Assert.Equal("new", File.ReadAllText(Path.Combine(scene.CacheFolder, "New.json")));
            Assert.Equal("changed", File.ReadAllText(Path.Combine(scene.CacheFolder, "Changed.json")));
            Assert.Equal("kept", File.ReadAllText(Path.Combine(scene.CacheFolder, "Same.json")));
            // Unknown.json has no DataFileInfo row, so it is only logged, not removed.
            Assert.Contains("unknown data file present: Unknown.json", scene.Scene.Logs);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FailedDataDownloadStopsTheLoad(bool queryFails)
        {
            using var scene = new LoadingScene();
            string server = Path.Combine(scene.Scene.Folder, "server");
            // Either the query fails (unreadable class file) or a listed file is missing from the
            // server folder; both end in the same failure text.
            scene.WriteClass("DataFileInfo", queryFails ? "not json" : Rows(Row(server, "Missing.json", "")));
            scene.Build(downloadDataFiles: true);

            Assert.True(Engine.RunUntil(() => scene.LoadingText.text == "Data download failed."));
            // The load stays stopped: no completion and no player within half a second.
            Assert.False(Engine.RunUntil(() => scene.LoadComplete || PlayerController.Instance.Player != null, 0.5f));
        }

        [Theory]
        [InlineData("2.0.0", true, "Incorrect Version", "Please download the latest update for the game to continue playing!")]
        [InlineData("2.0.0", false, "No Internet Connection", "Cannot reach the server. Check your connection.")]
        public void RefusedLoadShowsTheReasonInRed(string minimumVersion, bool online, string header, string warning)
        {
            using var scene = new LoadingScene();
            WriteConfig(scene, minimumVersion);
            Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            scene.Build();
            AssertRefused(scene, header, warning);
        }

        [Fact]
        public void SecondStartSignsTheSameUserInAndLoadsTheirSave()
        {
            using var scene = new LoadingScene();
            string userId = FirstStart(scene);
            var save = JObject.Parse(JsonConvert.SerializeObject(PlayerController.Instance.Player));
            // Only Gold is changed, so finding 9876 after the restart proves the stored save was
            // the one loaded.
            save["Gold"] = 9876;
            scene.WriteClass("PlayerSave", new JArray(new JObject { { "objectId", "save1" }, { "ownerId", userId }, { "data", save.ToString() } }).ToString());
            scene.Restart();
            scene.Build();

            Assert.True(Engine.RunUntil(() => scene.LoadComplete, 20));
            // The _User.json file still holds a single user, so the second start signed the same
            // user in rather than registering another.
            Assert.Equal(userId, (string)JArray.Parse(File.ReadAllText(Path.Combine(scene.DataFolder, "_User.json"))).Single()["objectId"]);
            Assert.Equal(9876, PlayerController.Instance.Player.Gold);
        }

        [Fact]
        public void ReturningBannedUserIsRefused()
        {
            using var scene = new LoadingScene();
            // The banned id is the user the first start signed in, so the restart meets its own
            // ban.
            WriteConfig(scene, "1.0.0", FirstStart(scene));
            scene.Restart();
            scene.Build();
            AssertRefused(scene, "You Are Banned", "You have been banned! Try again later.");
        }

        // Runs a start to its end; returns the user it signed in.
        private static string FirstStart(LoadingScene scene)
        {
            scene.Build();
            Assert.True(Engine.RunUntil(() => scene.LoadComplete, 20));
            return ParseUser.CurrentUser.ObjectId;
        }

        private static void WriteConfig(LoadingScene scene, string minimumVersion, string bannedId = null) =>
            scene.WriteClass("Config", new JArray(new JObject { { "objectId", "c" }, { "minimumClientVersion", minimumVersion }, { "bannedUserIds", new JArray(bannedId == null ? new string[0] : new[] { bannedId }) } }).ToString());

        private static void AssertRefused(LoadingScene scene, string header, string warning)
        {
            // The red header marks the refusal; its Gradient must be off so the red shows.
            Assert.True(Engine.RunUntil(() => scene.HeaderTitleText.color == Color.red));
            Assert.Equal((header, warning), (scene.HeaderTitleText.text, scene.WarningText.text));
            Assert.False(scene.HeaderTitleText.GetComponent<Gradient>().enabled);
            Assert.False(Engine.RunUntil(() => scene.LoadComplete || PlayerController.Instance.Player != null, 0.5f));
        }

        [Fact]
        public void LoginThatTimesOutRetriesUpToItsLimit()
        {
            using var scene = new LoadingScene();
            // An unreadable PlayerSave class makes each player retrieval fail.
            scene.WriteClass("PlayerSave", "not json");
            scene.Build();

            Assert.True(Engine.RunUntil(() => scene.LoadingText.text == "Cannot reach the server. Check your connection.", 20));
            // Two retries are logged and then one abort, three attempts in all, before the
            // connection message is shown.
            Assert.Equal(2, scene.Scene.Errors.Count(error => error.Contains("Failed to retrieve Player.  Trying again.")));
            Assert.Single(scene.Scene.Errors, error => error.Contains("Failed to retrieve Player, aborting login."));
            Assert.False(scene.LoadComplete);
        }

        private static string Rows(params string[] rows) => "[" + string.Join(",", rows) + "]";

        // A DataFileInfo record for a file in the server folder, with the SHA-256 of the given content.
        private static string Row(string server, string filename, string hashedContent)
        {
            // Lowercase hex SHA-256 of the given content, which need not match the server file, so
            // a test can make a cached copy look current or changed.
            string hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(hashedContent))).ToLowerInvariant();
            // A file URI into the local server folder serves as the download address.
            string url = new Uri(Path.Combine(server, filename)).AbsoluteUri;
            return "{\"objectId\":\"" + filename + "\",\"Filename\":\"" + filename + "\",\"DownloadURL\":\"" + url + "\",\"Hash\":\"" + hash + "\"}";
        }
    }
}
