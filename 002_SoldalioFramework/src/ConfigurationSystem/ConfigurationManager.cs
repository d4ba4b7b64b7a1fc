/*
 * Keeps one lazily built instance. Its constructor reads the SoldalioFrameworkSettings text asset
 * from Resources and deserializes it with Json.NET. A missing asset is logged as an error and
 * leaves Settings null, so every reader of Settings must expect null.
 */
using UnityEngine;

namespace Soldalio.Framework.ConfigurationSystem
{
    /// <summary>
    /// Holds the framework settings, read once from Resources.
    /// </summary>
    public sealed class ConfigurationManager
    {
        private static readonly string SettingsResourcePath = "SoldalioFrameworkSettings";

        private static ConfigurationManager _manager;

        private ConfigurationManager()
        {
            // Resources.Load takes the path without its extension, so this finds
            // SoldalioFrameworkSettings.json in any Resources folder.
            TextAsset settingsFile = Resources.Load<TextAsset>(SettingsResourcePath);

            if (settingsFile != null)
                Settings = JsonConvert.DeserializeObject<ConfigurationSettings>(settingsFile.text);
            else
                Logging.Logger.GetLogger().Error("Framework settings not found! Resource: {0}", SettingsResourcePath);
        }

        /// <summary>
        /// The settings; null when the settings file is missing.
        /// </summary>
        public ConfigurationSettings Settings { get; private set; }

        public static ConfigurationManager GetManager()
        {
            // The instance is built on the first call only; later calls return that same instance
            // and never retry a load that found no file.
            if (_manager == null)
                _manager = new ConfigurationManager();

            return _manager;
        }
    }
}
