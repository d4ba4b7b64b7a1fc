/*
 * Device implementation of single bundle and single asset loads. Each request gets a
 * cache-or-download WWW for the bundle, waits for it, then turns the result into either a
 * LiveAssetBundle wrapper or one typed asset. Both coroutines end by yielding their result, or
 * null on any failure, after the WWW has been disposed.
 */
using System.Collections;
using System.IO;
using Soldalio.Framework.Logging;
using UnityEngine;

using Object = UnityEngine.Object;

namespace Soldalio.Framework.AssetBundleSystem
{
    /// <summary>
    /// Live (production) AssetBundle service. Handles asynchronous asset loading, caching,
    /// and provides mechanism for access to cached asset via path. 
    /// </summary>
    internal sealed class LiveAssetBundleService : AssetBundleService
    {
        #region Load

        protected override IEnumerator PerformAssetBundleLoad(IAssetBundleData assetBundleData)
        {
            LiveAssetBundle lLiveAssetBundle = null;

            using (var lWWW = this.GetAssetBundleLoader(assetBundleData))
            {
                if (lWWW != null)
                {
                    // Yielding the WWW suspends the coroutine until the request completes.
                    yield return lWWW;

                    AssetBundle lAB = this.GetAssetBundle(lWWW);

                    if (lAB != null)
                    {
                        // The wrapper keeps the bundle loaded; unloading is left to whoever
                        // receives it.
                        lLiveAssetBundle = new LiveAssetBundle(lAB);
                    }
                }
            }

            yield return lLiveAssetBundle;
        }

        protected override IEnumerator PerformBundledAssetLoad<T>(IAssetBundleData assetBundleData, string assetPath)
        {
            T lAssetObject = null;

            // An empty or null path skips the download and yields null.
            if (!string.IsNullOrEmpty(assetPath))
            {
                using (var lWWW = this.GetAssetBundleLoader(assetBundleData))
                {
                    if(lWWW != null)
                    {
                        yield return lWWW;

                        // Errors while extracting the asset are logged, and the coroutine still
                        // yields null.
                        try
                        {
                            AssetBundle lAB = this.GetAssetBundle(lWWW);

                            if (lAB != null)
                            {
                                // Only the file name without extension is used as the asset name;
                                // for example, "UI/Icons/coin.png" loads "coin".
                                lAssetObject = lAB.LoadAsset(Path.GetFileNameWithoutExtension(assetPath), typeof(T)) as T;
                                // Unloading with false releases the bundle but keeps the asset
                                // just loaded usable.
                                lAB.Unload(false);
                            }
                        }
                        catch (System.Exception e)
                        {
                            this.LogError("Bundle asset load failed. URL: {0}; Exception: {1}", assetBundleData.URL, e);
                        }
                    }
                }
            }
            else
            {
                this.LogError("Empty or null asset name provided for bundle asset load. Load aborted!");
            }

            yield return lAssetObject;
        }

        #endregion
    }
}
