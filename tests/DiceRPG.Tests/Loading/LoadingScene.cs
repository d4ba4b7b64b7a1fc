/*
 * Builds the loading scene the way the game hosts it, for tests of startup. The constructor resets
 * the loader's singletons and gives Parse a fresh data folder inside the test scene's folder.
 * Build assembles the components on an inactive object, injects their private fields by
 * reflection, then activates it, so the loader starts with short retry and timeout delays. Restart
 * lets a test run a second start against the same device and backend files, and LoadComplete turns
 * true when InitialLoadComplete is raised.
 */
using System;
using System.IO;
using System.Reflection;
using Parse;
using UnityEngine;
using UnityEngine.UI;

namespace DiceRPG.Tests.Loading
{
    /// <summary>
    /// A test scene with the loader's singletons reset and the Parse backend in its own temp folder; Build creates the
    /// loading scene as the host does, with short waits.
    /// </summary>
    public sealed class LoadingScene : IDisposable
    {
        public TestScene Scene { get; } = new TestScene();
        public string DataFolder { get; }
        /// <summary>
        /// The device cache the loader downloads data files into and may delete; it lies outside
        /// DataFolder.
        /// </summary>
        public string CacheFolder => Path.Combine(Application.persistentDataPath, "Cache");
        public GameLoader Loader { get; private set; }
        public Text LoadingText { get; private set; }
        public Slider LoadingProgress { get; private set; }
        public Text HeaderTitleText { get; private set; }
        public Text WarningText { get; private set; }
        public bool LoadComplete { get; private set; }

        public LoadingScene()
        {
            Reset();
            // Version 1.0.0 is the client version compared against a Config record's
            // minimumClientVersion.
            Application.version = "1.0.0";
            DataFolder = Path.Combine(Scene.Folder, "parse");
            Directory.CreateDirectory(DataFolder);
            // A global setting, so each scene must set it after the reset and before any Parse
            // call.
            ParseClient.DataFolder = DataFolder;
        }

        /// <summary>Ends this start as the program's exit does; the device's and the backend's folders stay.</summary>
        public void Restart()
        {
            // Reset follows, so the next Build starts from fresh singletons while the files on
            // disk stay.
            TestScene.Clear();
            Reset();
        }

        private void Reset()
        {
            // EventManager is among the reset types, so the subscription below must come after the
            // reset or it would attach to a discarded instance.
            TestScene.ResetStatics(typeof(PlayerController), typeof(EventManager), typeof(Dispatcher), typeof(DRPGManagersContainer),
                typeof(ParseUser), typeof(ParseInitializer));
            LoadComplete = false;
            EventManager.Instance.Subscribe("InitialLoadComplete", (sender, args) => LoadComplete = true);
        }

        /// <summary>Writes a backend class file (a JSON array of records).</summary>
        public void WriteClass(string className, string json) => File.WriteAllText(Path.Combine(DataFolder, className + ".json"), json);

        /// <summary>
        /// The object stays inactive while components are added and fields set; activating it last
        /// means the components start with their references and delays in place.
        /// </summary>
        public void Build(bool downloadDataFiles = false)
        {
            GameObject scene = new GameObject("LoadingScene");
            scene.SetActive(false);
            Add<ParseInitializer>(scene);
            Set(Add<SplashSequence>(scene), "_duration", 0.05f);
            LoadingText = Add<Text>(scene);
            LoadingProgress = Add<Slider>(scene);
            HeaderTitleText = Add<Text>(scene);
            // WarningText and the title are separate Text components; the title gets a Gradient
            // that a refused load turns off.
            HeaderTitleText.gameObject.AddComponent<Gradient>();
            WarningText = Add<Text>(scene);
            Loader = Add<GameLoader>(scene);
            Set(Loader, "_loadingText", LoadingText);
            Set(Loader, "_loadingProgress", LoadingProgress);
            Set(Loader, "_headerTitleText", HeaderTitleText);
            Set(Loader, "_warningText", WarningText);
            // The 0.05 s retry and 0.2 s timeout keep failed logins and downloads quick in tests.
            Set(Loader, "_retryDelay", 0.05f);
            Set(Loader, "_timeoutDelay", 0.2f);
            Set(Loader, "_downloadDataFiles", downloadDataFiles);
            scene.SetActive(true);
        }

        private static T Add<T>(GameObject scene) where T : Component
        {
            // Each component gets its own child object, so the two Text fields are distinct.
            GameObject gameObject = new GameObject(typeof(T).Name);
            gameObject.transform.SetParent(scene.transform);
            return gameObject.AddComponent<T>();
        }

        private static T Set<T>(T target, string name, object value)
        {
            // The private field is looked up by name; if it does not exist, GetField returns null
            // and this line throws.
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
            return target;
        }

        public void Dispose() => Scene.Dispose();
    }
}
