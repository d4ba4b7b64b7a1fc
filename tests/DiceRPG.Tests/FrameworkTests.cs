using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Soldalio.Framework;
using Soldalio.Framework.AnalyticsSystem;
using Soldalio.Framework.ConfigurationSystem;
using Soldalio.Framework.DefinitionsSystem;
using Soldalio.Framework.GameVariablesSystem;
using Soldalio.Framework.Plugins.Prime31;
using Soldalio.Framework.PurchasesSystem;
using UnityEngine;
using Xunit;

namespace DiceRPG.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void StartUpCreatesThenInitializesServicesInOrderAndStopsAtShutdown()
        {
            using var scene = new TestScene();
            Assert.Equal(SoldalioUnityFrameworkState.Unknown, SoldalioUnityFramework.State);

            var framework = SoldalioUnityFramework.GetFramework();
            var services = (IList)typeof(SoldalioUnityFramework).GetField("_services", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(framework);
            Assert.Equal(new[] { "LiveAssetBundleService", "AndroidPurchaseService", "GameVariablesService", "AnalyticsService" },
                services.Cast<object>().Select(service => service.GetType().Name));
            Assert.Same(framework, SoldalioUnityFramework.GetFramework());

            // The shipped settings ask for manual initialization: the wait lasts until Initialize.
            bool waited = false;
            framework.StartCoroutine(Then(framework.WaitForFrameworkInitialization(), () => waited = true));
            Engine.RunFrame();
            Engine.RunFrame();
            Assert.False(waited);
            Assert.Equal(SoldalioUnityFrameworkState.ServicesCreated, SoldalioUnityFramework.State);

            framework.Initialize();
            Assert.True(Engine.RunUntil(() => waited));
            Assert.Equal(new[] { "ServicesCreated", "ServicesInitialized", "Initialized" },
                scene.Logs.Where(log => log.StartsWith("State change") && log.EndsWith("Changed: True")).Select(log => log.Split("New: ")[1].Split(';')[0]));
            Assert.Equal(Soldalio.Framework.AssetBundleSystem.AssetBundleState.Loaded, framework.AssetBundles.State);
            Assert.True(Engine.RunUntil(() => framework.Purchases.AvailablePurchases != null && ((DefinitionManager<GameVariableDefinition>)framework.GameVariables).Loaded));

            Engine.Quit();
            Assert.Equal(SoldalioUnityFrameworkState.ShuttingDown, SoldalioUnityFramework.State);
            UnityEngine.Object.Destroy(framework.gameObject);
            Engine.RunFrame();
            Assert.True(SoldalioUnityFramework.GetFramework() == null);
            Assert.Null(GameObject.Find("SoldalioUnityFramework"));
        }

        [Fact]
        public void AServiceThatFailsToInitializeLeavesTheFrameworkFailed()
        {
            using var scene = new TestScene();
            var framework = SoldalioUnityFramework.GetFramework();
            typeof(ConfigurationManager).GetProperty("Settings").SetValue(ConfigurationManager.GetManager(), null);
            framework.Initialize();
            Assert.Equal(SoldalioUnityFrameworkState.ServicesInitializationFailed, SoldalioUnityFramework.State);
            Assert.Contains(scene.Errors, error => error.StartsWith("Service initialization failed!"));
        }

        [Fact]
        public void PFCoroutinesGiveResultsCancelAndHandBackExceptions()
        {
            using var scene = new TestScene();
            var framework = SoldalioUnityFramework.GetFramework();
            var steps = new List<int>();

            var plain = framework.StartPFCoroutine(Count(steps));
            var typed = framework.StartPFCoroutine<int>(Count(steps));
            var failing = framework.StartPFCoroutine<int>(Fail());
            var cancelled = framework.StartPFCoroutine<int>(Count(steps));
            cancelled.Cancel();

            Assert.True(plain.IsRunning);
            Assert.True(TestScene.Run(typed.WaitForCompletion()));
            Assert.True(Engine.RunUntil(() => !plain.IsRunning && !failing.IsRunning && !cancelled.IsRunning));
            Assert.Equal(3, typed.Result);
            Assert.Equal(1, cancelled.Result);
            Assert.Equal(new[] { 1, 1, 1, 2, 2, 3, 3 }, steps);
            Assert.Equal("thrown inside", Assert.Throws<InvalidOperationException>(() => failing.Result).Message);
        }

        [Fact]
        public void GameVariablesLoadFromTheConfiguredPathAndConvertValues()
        {
            using var scene = new TestScene();
            Assert.Equal("Definitions/GameVariables", TestScene.Settings.GameVariableDefinitionsPath);
            var framework = SoldalioUnityFramework.GetFramework();
            framework.Initialize();
            var variables = framework.GameVariables;
            Assert.True(Engine.RunUntil(() => ((DefinitionManager<GameVariableDefinition>)variables).Loaded));

            Assert.Equal(2, variables.GetValueOrDefault<int>(101, 0));
            Assert.Equal(0.8f, variables.GetValueOrDefault<float>(105, 0f));
            // An enum is read from the stored number: 2 is Consumable.
            Assert.Equal(PurchaseType.Consumable, variables.GetValueOrDefault(101, PurchaseType.Unknown));
            Assert.Equal(7, variables.GetValueOrDefault<int>(-1, 7));
            Assert.Contains(scene.Errors, error => error.StartsWith("No definition found for the requested ID. ID: -1"));
        }

        [Fact]
        public void PurchasesFailUnpaidUnlessApprovedAndReachTheStore()
        {
            using var scene = new TestScene();
            IAP.ProductPrices["gems_pack_small"] = "1.49";
            var framework = SoldalioUnityFramework.GetFramework();
            framework.Initialize();
            var purchases = framework.Purchases;
            // The store answers prices in a later frame, read the same on a device with a decimal comma; a product it does
            // not know keeps the defined price.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.True(Engine.RunUntil(() => purchases.AvailablePurchases != null && purchases.AvailablePurchases[0].Price == 1.49));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(new[] { "gems_pack_small", "gold_pack_small" }, purchases.AvailablePurchases.Select(purchase => purchase.ProductID));
            Assert.Equal(1.99, purchases.AvailablePurchases[1].Price);
            Assert.Equal(PurchaseType.CurrencyPack, purchases.GetPurchaseType("gold_pack_small"));
            Assert.Equal(PurchaseType.Unknown, purchases.GetPurchaseType("no_such_pack"));

            var results = new List<PurchaseInfoEventArgs>();
            purchases.PurchaseComplete += (sender, args) => results.Add(args);
            purchases.InitiatePurchase("no_such_pack");
            purchases.InitiatePurchase("gems_pack_small");
            IAP.ApprovePurchasesForTests = true;
            purchases.InitiatePurchase("gold_pack_small");
            Assert.True(purchases.PurchaseInProgress);
            Engine.RunFrame();

            Assert.Equal(new[] { false, false, true }, results.Select(result => result.PurchaseSuccessful));
            Assert.Null(results[0].PurchaseInfo);
            Assert.Equal("Invalid in-app purchase ID. ID: no_such_pack", results[0].Error);
            Assert.Equal("Purchase Failed with Error: unpaid", results[1].Error);
            var approved = Assert.IsType<AndroidPurchaseInfoEventArgs>(results[2]);
            Assert.Equal("gold_pack_small", approved.PurchaseInfo.ProductID);
            Assert.Equal(approved.GooglePurchase.orderId, approved.Receipt);
            Assert.False(string.IsNullOrEmpty(approved.Receipt) || string.IsNullOrEmpty(approved.PurchaseToken));
            Assert.False(purchases.PurchaseInProgress);

            purchases.RestorePurchases();
            purchases.FinalizeTransaction(approved.PurchaseInfo);
            Assert.Equal(1, IAP.RestoreRequests);
            Assert.Equal(new[] { "gold_pack_small" }, IAP.FinalizedProductIds);
        }

        [Fact]
        public void AnalyticsReportsReachEveryProviderInRegistrationOrder()
        {
            using var scene = new TestScene();
            var analytics = SoldalioUnityFramework.GetFramework().Analytics;
            var reports = new List<string>();
            analytics.ReportEvent("before any provider", null);
            analytics.RegisterProvider(new RecordingProvider("A", reports));
            analytics.RegisterProvider(null);
            analytics.RegisterProvider(new RecordingProvider("B", reports));

            analytics.ReportInstall();
            analytics.ReportSessionStart("start");
            analytics.ReportSessionStop("stop");
            analytics.ReportEvent("event", new Dictionary<string, string>());
            analytics.ReportTransaction("buy", null, null);

            Assert.Equal(new[] { "A Install", "B Install", "A SessionStart start", "B SessionStart start", "A SessionStop stop", "B SessionStop stop",
                "A Event event", "B Event event", "A Transaction buy", "B Transaction buy" }, reports);
        }

        [Fact]
        public void DefinitionManagerLoadsVersionedFileKeepsLastDuplicateAndWaitsForLoad()
        {
            using var scene = new TestScene();
            TestScene.Settings.FileRetrievalUrlTemplate = scene.ServerTemplate();
            File.WriteAllText(Path.Combine(scene.Folder, "server", "defs.json"),
                "{ \"DefinitionVersion\": 4, \"DefinitionData\": [ { \"ID\": 1, \"Name\": \"first\" }, { \"ID\": 2, \"Name\": \"two\" }, { \"ID\": 1, \"Name\": \"last\" } ] }");
            var manager = new GameObject("Definitions").AddComponent<TestDefinitions>();

            manager.Load("defs.json");
            Assert.False(manager.Loaded);
            bool loadedWhenWaitEnded = false;
            Assert.True(TestScene.Run(Then(manager.WaitForLoadComplete(), () => loadedWhenWaitEnded = manager.Loaded)));
            Assert.True(loadedWhenWaitEnded);
            Assert.Null(manager.WaitForLoadComplete());

            Assert.Equal(4, manager.DefinitionVersion);
            Assert.Equal(new[] { "first", "two" }, manager.Definitions.Select(definition => definition.Name));
            Assert.Equal("last", manager.GetDefinition(1).Name);
            Assert.Null(manager.GetDefinition(3));

            // Loaded again, the list holds each definition once.
            manager.Load("defs.json");
            Assert.True(Engine.RunUntil(() => manager.WaitForLoadComplete() == null));
            Assert.Equal(new[] { "first", "two" }, manager.Definitions.Select(definition => definition.Name));

            manager.Load("missing.json");
            Assert.True(Engine.RunUntil(() => manager.WaitForLoadComplete() == null));
            Assert.Contains(scene.Errors, error => error.StartsWith("Failed to load the definitions or definitions missing! Definitions: missing.json"));
        }

        private static IEnumerator Then(object wait, Action after)
        {
            yield return wait;
            after();
        }

        private static IEnumerator Count(List<int> steps)
        {
            for (int step = 1; step <= 3; step++)
            {
                steps.Add(step);
                yield return step == 2 ? Nested(step) : step;
            }
        }

        private static IEnumerator Nested(int step)
        {
            yield return null;
            yield return step;
        }

        private static IEnumerator Fail()
        {
            yield return 1;
            yield return Throwing();
        }

        private static IEnumerator Throwing()
        {
            yield return 2;
            throw new InvalidOperationException("thrown inside");
        }

        public class TestDefinition : Definition
        {
        }

        public class TestDefinitions : DefinitionManager<TestDefinition>
        {
            public void Load(string fileName)
            {
                LoadDefinitionsMap(fileName, true);
            }
        }

        private class RecordingProvider : IAnalyticsProvider
        {
            private readonly string _name;
            private readonly List<string> _reports;

            public RecordingProvider(string name, List<string> reports)
            {
                _name = name;
                _reports = reports;
            }

            public void ReportInstall(Dictionary<string, string> dimensions) => _reports.Add(_name + " Install");
            public void ReportSessionStart(string eventName, Dictionary<string, string> dimensions) => _reports.Add(_name + " SessionStart " + eventName);
            public void ReportSessionStop(string eventName, Dictionary<string, string> dimensions) => _reports.Add(_name + " SessionStop " + eventName);
            public void ReportEvent(string eventName, Dictionary<string, string> dimensions) => _reports.Add(_name + " Event " + eventName);
            public void ReportTransaction(string eventName, Dictionary<string, string> dimensions, IPurchaseInfo purchaseInfo) => _reports.Add(_name + " Transaction " + eventName);
        }
    }
}
