using UnityEngine;

namespace Soldalio.Framework.AssetBundleSystem {
    /// <summary>
    /// Abstracts AssetBundle state.
    /// </summary>
    public enum AssetBundleState { Scanning, Downloading, Loaded, Failed }
    
    /// <summary>
    /// Service responsible for asynchronously loading Asset Bundles, listing its assets,
    /// and allowing for any asset load via fully qualified project path or Resources folder path.
    /// </summary>
    public interface IAssetBundleService {
        #region Properties

        /// <summary>
        /// Reaches Loaded even after failures; Failed is never set by the shown services.
        /// </summary>
        AssetBundleState State { get; }

        int BundlesToDownload { get; }
        long BytesToDownload { get; }
        int BundlesDownloaded { get; }
        /// <summary>
        /// Fraction scanned while Scanning; the current bundle's fraction while Downloading.
        /// </summary>
        float Progress { get; }
        int FailedBundleDownloads { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Starts a fresh scan and download pass; totals from an earlier pass are not cleared.
        /// </summary>
        void LoadAssetBundles();

        IAssetBundleData GetAssetBundleData(string identifier);

        PFCoroutine<IPFAssetBundle> LoadBundle(IAssetBundleData assetBundleData);

        PFCoroutine<T> Load<T>(IAssetBundleData assetBundleData, string assetPath) where T : class;

        #endregion
    }
}
