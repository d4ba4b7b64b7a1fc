using System;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Text;
using Soldalio.Framework;
using Soldalio.Framework.AssetBundleSystem;
using Soldalio.Framework.PurchasesSystem;
using UnityEngine;
using Xunit;

namespace DiceRPG.Tests
{
    public class FrameworkServerTests
    {
        [Fact]
        public void ServerFilesDownloadThroughTheTemplateAndComeFromCacheWhileCurrent()
        {
            using var scene = new TestScene();
            TestScene.Settings.FileRetrievalUrlTemplate = scene.ServerTemplate();
            string server = Path.Combine(scene.Folder, "server");
            File.WriteAllText(Path.Combine(server, "data.txt"), "v1");
            WriteInformation(server, "data.txt", 1000);
            var framework = SoldalioUnityFramework.GetFramework();

            var information = Finish(framework.GetServerFileInformation("data.txt"));
            Assert.Equal((3, 2L, 7u, 1000L), (information.FileVersion, information.FileSize, information.FileCRC, information.Timestamp));
            Assert.Equal(new Uri(Path.Combine(server, "data.txt")).AbsoluteUri, information.URL);
            Assert.Null(information.FileData);

            Assert.Equal("v1", Text(Finish(framework.DownloadServerFile("data.txt"))));
            // The caller's copy is current: nothing is downloaded.
            Assert.Null(Finish(framework.DownloadServerFile("data.txt", 1000)).FileData);

            // The server's bytes change under the same timestamp: the cached copy is still current.
            File.WriteAllText(Path.Combine(server, "data.txt"), "v2");
            Assert.Equal("v1", Text(Finish(framework.DownloadServerFile("data.txt"))));
            framework.CacheFileData("data.txt", Encoding.UTF8.GetBytes("local"));
            Assert.Equal("local", Text(Finish(framework.DownloadServerFile("data.txt"))));

            // A newer server copy replaces the cache; with caching disabled the server is always asked.
            WriteInformation(server, "data.txt", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 60000);
            Assert.Equal("v2", Text(Finish(framework.DownloadServerFile("data.txt"))));
            File.WriteAllText(Path.Combine(server, "data.txt"), "v3");
            TestScene.Settings.DisableServerFileCaching = true;
            Assert.Equal("v3", Text(Finish(framework.DownloadServerFile("data.txt"))));

            var missing = framework.DownloadServerFile("missing.txt");
            Engine.RunUntil(() => !missing.IsRunning);
            Assert.Throws<IOException>(() => missing.Result);
        }

        [Fact]
        public void AssetBundlesScanDownloadCountFailuresAndLoadAssets()
        {
            using var scene = new TestScene();
            TestScene.Settings.FileRetrievalUrlTemplate = scene.ServerTemplate();
            TestScene.Settings.AndroidAssetBundleListName = "bundles.json";
            string server = Path.Combine(scene.Folder, "server");
            foreach (string name in new[] { "heroes", "badcrc" })
            {
                using var bundle = ZipFile.Open(Path.Combine(server, name), ZipArchiveMode.Create);
                Entry(bundle, "main.txt", "Heroes/Knight.txt\nHeroes/Mage.txt\n");
                Entry(bundle, "Heroes/Knight.txt", "knight");
                Entry(bundle, "Heroes/Mage.txt", "mage");
            }
            File.WriteAllText(Path.Combine(server, "junk"), "not a bundle");
            // The listed CRC must match the bundle's CRC-32; a bundle that fails it, or a file that is no bundle, fails.
            uint crc = Crc32.HashToUInt32(File.ReadAllBytes(Path.Combine(server, "heroes")));
            File.WriteAllText(Path.Combine(server, "bundles.json"), "[ { \"FileName\": \"heroes\", \"FileVersion\": 1, \"FileSize\": 100, \"CRC\": " + crc +
                " }, { \"FileName\": \"absent\", \"FileVersion\": 1, \"FileSize\": 50 }, { \"FileName\": \"junk\", \"FileVersion\": 1, \"FileSize\": 12 }," +
                " { \"FileName\": \"badcrc\", \"FileVersion\": 1, \"FileSize\": 100, \"CRC\": " + (crc + 1) + " } ]");
            var framework = SoldalioUnityFramework.GetFramework();
            framework.Initialize();
            var bundles = framework.AssetBundles;

            Assert.True(Engine.RunUntil(() => bundles.State == AssetBundleState.Loaded));
            Assert.Equal((4, 4, 3, 0L), (bundles.BundlesToDownload, bundles.BundlesDownloaded, bundles.FailedBundleDownloads, bundles.BytesToDownload));
            Assert.Contains("Heroes/Mage.txt", File.ReadAllText(Path.Combine(Application.persistentDataPath, "ABAssetMap")));

            var heroes = bundles.GetAssetBundleData("heroes");
            Assert.Same(heroes, bundles.GetAssetBundleData("Heroes/Knight.txt"));
            Assert.Null(bundles.GetAssetBundleData("Heroes/Archer.txt"));
            var loadedBundle = Finish(bundles.LoadBundle(heroes));
            Assert.Equal("knight", ((TextAsset)loadedBundle.Load("Heroes/Knight.txt", typeof(TextAsset))).text);
            Assert.Equal("mage", Finish(bundles.Load<TextAsset>(heroes, "Heroes/Mage.txt")).text);

            // A second pass finds the good bundle cached, and the failed ones missing again.
            bundles.LoadAssetBundles();
            Assert.True(Engine.RunUntil(() => bundles.State == AssetBundleState.Loaded));
            Assert.Equal((3, 3), (bundles.BundlesToDownload, bundles.FailedBundleDownloads));
        }

        [Fact]
        public void EditorServicesAnswerWithoutBundlesOrStore()
        {
            using var scene = new TestScene();
            Application.isEditor = true;
            var framework = SoldalioUnityFramework.GetFramework();
            framework.Initialize();
            var bundles = framework.AssetBundles;

            Assert.Equal(AssetBundleState.Loaded, bundles.State);
            var data = bundles.GetAssetBundleData("anything");
            Assert.Equal("EditorBundle.unity3d", data.FileName);
            Assert.Null(Finish(bundles.LoadBundle(data)).Load("Heroes/Knight.txt"));
            Assert.Null(Finish(bundles.Load<TextAsset>(data, "Heroes/Knight.txt")));

            PurchaseInfoEventArgs result = null;
            framework.Purchases.PurchaseComplete += (sender, args) => result = args;
            Assert.True(Engine.RunUntil(() => framework.Purchases.AvailablePurchases != null));
            framework.Purchases.InitiatePurchase("gems_pack_small");
            Assert.True(result.PurchaseSuccessful);
            Assert.Equal("EditorPurchase", result.Receipt);
        }

        private static T Finish<T>(PFCoroutine<T> coroutine)
        {
            Assert.True(Engine.RunUntil(() => !coroutine.IsRunning));
            return coroutine.Result;
        }

        private static string Text(PFServerFile file) => Encoding.UTF8.GetString(file.FileData);

        private static void WriteInformation(string server, string fileName, long timestamp)
        {
            File.WriteAllText(Path.Combine(server, fileName + ".info"), "{ \"FileVersion\": 3, \"FileSize\": 2, \"FileCRC\": 7, \"Timestamp\": " + timestamp + " }");
        }

        private static void Entry(ZipArchive archive, string name, string text)
        {
            using (var writer = new StreamWriter(archive.CreateEntry(name).Open()))
                writer.Write(text);
        }
    }
}
