using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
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
            Assert.True(Engine.RunUntil(() => AchievementsManager.GetManager().Loaded));
            Assert.NotEmpty(AchievementsManager.GetManager().Definitions);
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
            scene.WriteClass("DataFileInfo", Rows(Row(server, "New.json", "new"), Row(server, "Changed.json", "changed"), Row(server, "Same.json", "kept")));
            scene.Build(downloadDataFiles: true);

            Assert.True(Engine.RunUntil(() => scene.LoadComplete, 20));
            Assert.Equal("new", File.ReadAllText(Path.Combine(scene.CacheFolder, "New.json")));
            Assert.Equal("changed", File.ReadAllText(Path.Combine(scene.CacheFolder, "Changed.json")));
            Assert.Equal("kept", File.ReadAllText(Path.Combine(scene.CacheFolder, "Same.json")));
            Assert.Contains("unknown data file present: Unknown.json", scene.Scene.Logs);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FailedDataDownloadStopsTheLoad(bool queryFails)
        {
            using var scene = new LoadingScene();
            string server = Path.Combine(scene.Scene.Folder, "server");
            scene.WriteClass("DataFileInfo", queryFails ? "not json" : Rows(Row(server, "Missing.json", "")));
            scene.Build(downloadDataFiles: true);

            Assert.True(Engine.RunUntil(() => scene.LoadingText.text == "Data download failed."));
            Assert.False(Engine.RunUntil(() => scene.LoadComplete || PlayerController.Instance.Player != null, 0.5f));
        }

        [Theory]
        [InlineData("2.0.0", false, true, "Incorrect Version", "Please download the latest update for the game to continue playing!")]
        [InlineData("1.0.0", true, true, "You Are Banned", "You have been banned! Try again later.")]
        [InlineData("2.0.0", false, false, "No Internet Connection", "Cannot reach the server. Check your connection.")]
        public void RefusedLoadShowsTheReasonInRed(string minimumVersion, bool banned, bool online, string header, string warning)
        {
            using var scene = new LoadingScene();
            Dispatcher.Initialize();
            Task<ParseUser> signIn = ParseUtils.AnonymousUser.CreateAnonymousUser();
            Assert.True(Engine.RunUntil(() => signIn.IsCompleted));
            string bannedIds = banned ? "\"" + signIn.Result.ObjectId + "\"" : "";
            scene.WriteClass("Config", "[{\"objectId\":\"c\",\"minimumClientVersion\":\"" + minimumVersion + "\",\"bannedUserIds\":[" + bannedIds + "]}]");
            Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            scene.Build();

            Assert.True(Engine.RunUntil(() => scene.HeaderTitleText.color == Color.red));
            Assert.Equal((header, warning), (scene.HeaderTitleText.text, scene.WarningText.text));
            Assert.False(scene.HeaderTitleText.GetComponent<Gradient>().enabled);
            Assert.False(Engine.RunUntil(() => scene.LoadComplete || PlayerController.Instance.Player != null, 0.5f));
        }

        [Fact]
        public void LoginThatTimesOutRetriesUpToItsLimit()
        {
            using var scene = new LoadingScene();
            scene.WriteClass("PlayerSave", "not json");
            scene.Build();

            Assert.True(Engine.RunUntil(() => scene.LoadingText.text == "Cannot reach the server. Check your connection.", 20));
            Assert.Equal(2, scene.Scene.Errors.Count(error => error.Contains("Failed to retrieve Player.  Trying again.")));
            Assert.Single(scene.Scene.Errors, error => error.Contains("Failed to retrieve Player, aborting login."));
            Assert.False(scene.LoadComplete);
        }

        private static string Rows(params string[] rows) => "[" + string.Join(",", rows) + "]";

        // A DataFileInfo record for a file in the server folder, with the SHA-256 of the given content.
        private static string Row(string server, string filename, string hashedContent)
        {
            string hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(hashedContent))).ToLowerInvariant();
            string url = new Uri(Path.Combine(server, filename)).AbsoluteUri;
            return "{\"objectId\":\"" + filename + "\",\"Filename\":\"" + filename + "\",\"DownloadURL\":\"" + url + "\",\"Hash\":\"" + hash + "\"}";
        }
    }
}
