using System;

namespace Soldalio.Framework.ConfigurationSystem
{
    /// <summary>
    /// The framework's settings, shipped in Resources as SoldalioFrameworkSettings.json.
    /// </summary>
    [Serializable]
    public class ConfigurationSettings
    {
        // Start-up and services
        public bool ManualInitialization;
        public bool UseAssetBundlesInEditor;
        public bool DisableAutoAssetBundleLoad;

        // Server files: URL templates hold "<filename>"
        public string FileRetrievalUrlTemplate;
        public string AssetBundleUrlTemplateOverride;
        public bool DisableServerFileCaching;
        public string iOSAssetBundleListName;
        public string AndroidAssetBundleListName;

        // Definitions: Resources paths without extension, or server file names when downloaded directly
        public string GameVariableDefinitionsPath;
        public bool GameVariableDefinitionsDirectDownload;
        public string PurchaseDefinitionsPath;
        public bool PurchaseDefinitionsDirectDownload;

        // Purchases
        public bool MakePurchasesFree;
        public bool UseGooglePlayTestPurchases;
        public string GooglePlayAPIKey;
    }
}
