using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Soldalio.Framework;
using Soldalio.Framework.ConfigurationSystem;
using Soldalio.Framework.Plugins.Prime31;
using UnityEngine;

namespace DiceRPG.Tests
{
    /// <summary>
    /// A fresh engine and framework for one test: an empty scene, static singletons reset, the billing stand-in unpaid,
    /// and a temp folder holding persistentDataPath. Errors logged meanwhile are collected.
    /// </summary>
    public sealed class TestScene : IDisposable
    {
        public string Folder { get; }
        public List<string> Logs { get; } = new List<string>();
        public List<string> Errors { get; } = new List<string>();

        public TestScene()
        {
            Clear();
            Folder = Path.Combine(Path.GetTempPath(), "DiceRPG.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Application.persistentDataPath = Path.Combine(Folder, "persistent");
            Debug.Logged += OnLogged;
        }

        public static ConfigurationSettings Settings => ConfigurationManager.GetManager().Settings;

        /// <summary>A file:// URL template for server files kept in a subfolder of the temp folder (created).</summary>
        public string ServerTemplate(string subfolder = "server")
        {
            string server = Path.Combine(Folder, subfolder);
            Directory.CreateDirectory(server);
            return new Uri(server).AbsoluteUri + "/<filename>";
        }

        /// <summary>Runs a routine on a new behaviour until it ends; false when it times out.</summary>
        public static bool Run(IEnumerator routine, float timeoutSeconds = 10f)
        {
            bool done = false;
            new GameObject("TestRoutine").AddComponent<MonoBehaviour>().StartCoroutine(Then(routine, () => done = true));
            return Engine.RunUntil(() => done, timeoutSeconds);
        }

        private static IEnumerator Then(IEnumerator routine, Action after)
        {
            yield return routine;
            after();
        }

        /// <summary>Resets static fields: collections are cleared, other writable fields set to their default.</summary>
        public static void ResetStatics(params Type[] types)
        {
            foreach (Type type in types)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.IsLiteral)
                        continue;
                    object value = field.GetValue(null);
                    if (value is IDictionary dictionary)
                        dictionary.Clear();
                    else if (value is IList list && !list.IsFixedSize)
                        list.Clear();
                    else if (!field.IsInitOnly)
                        field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
        }

        public void Dispose()
        {
            Debug.Logged -= OnLogged;
            Clear();
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }

        private void OnLogged(string level, string message)
        {
            Logs.Add(message);
            if (level == "Error")
                Errors.Add(message);
        }

        /// <summary>Resets the engine and the framework's singletons, as a new start of the program does.</summary>
        public static void Clear()
        {
            Engine.Reset();
            ResetStatics(typeof(SoldalioUnityFramework), typeof(ConfigurationManager), typeof(IAP));
            Application.isEditor = false;
            Application.platform = RuntimePlatform.Android;
            Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        }
    }
}
