/*
 * Coroutine-driven base service that finds which remote asset bundles are missing from Unity's
 * cache, downloads them, and keeps two lookup tables: one finds a bundle's data by file name, the
 * other by the path of an asset inside the bundle. On initialize it fixes the on-disk path of the
 * asset map and, unless settings disable it, starts the bulk load. The bulk load fetches the
 * platform's bundle list and waits for Caching. It records every bundle by name and queues the
 * uncached ones. It then loads the saved asset map, downloads the queue while updating the
 * progress counters, and saves the map. Subclasses decide how a single bundle or asset is loaded,
 * and LoadBundle and Load wrap those coroutines in PFCoroutine handles. GetAssetBundleData only
 * finds entries after the bulk load has filled the maps.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Soldalio.Framework.ConfigurationSystem;
using Soldalio.Framework.Json;
using Soldalio.Framework.Logging;
using Soldalio.Framework.ServicesSystem;
using UnityEngine;

namespace Soldalio.Framework.AssetBundleSystem
{
    /// <summary>
    /// Asset Bundle Service
    /// </summary>
    internal abstract class AssetBundleService : BaseService, IAssetBundleService
    {
        #region Data

        /// <summary>
        /// File name of the saved asset-path-to-bundle map, stored under
        /// Application.persistentDataPath.
        /// </summary>
        protected static readonly string AssetBundleAssetMapFileName = "ABAssetMap";

        /// <summary>
        /// Set in OnInitialize; both loading and saving the asset map read it.
        /// </summary>
        protected string _abAssetMapPath;
        /// <summary>
        /// Maps bundle file name to bundle data and is rebuilt from the downloaded list on each
        /// bulk load. A later list entry with the same file name overwrites an earlier one.
        /// </summary>
        protected Dictionary<string, AssetBundleData> _abDataNameMap;
        /// <summary>
        /// Maps asset path to its owning bundle's data. It is loaded from disk before downloads,
        /// extended from each downloaded bundle's main text asset, then written back.
        /// </summary>
        protected Dictionary<string, AssetBundleData> _abDataAssetMap;

        #endregion

        #region IAssetBundleService Implementation

        /// <summary>
        /// During a bulk load it moves from Scanning, to Downloading if anything is missing, to
        /// Loaded at the end. It ends at Loaded even when the list name is empty or the list fails
        /// to load.
        /// </summary>
        public AssetBundleState State { get; protected set; }
        public int BundlesToDownload { get; protected set; }
        /// <summary>
        /// Sum of FileSize over uncached bundles. Each finished download attempt, successful or
        /// not, subtracts its bundle's size, so the value counts down to zero.
        /// </summary>
        public long BytesToDownload { get; protected set; }
        /// <summary>
        /// Stays at -1 through scanning and becomes 0 when downloads start, so -1 after a load
        /// means no download phase ran. Each bundle attempted then adds 1.
        /// </summary>
        public int BundlesDownloaded { get; protected set; }
        /// <summary>
        /// Used for two phases: first the fraction of the list scanned, then the current download's
        /// own progress. During downloads it restarts for every bundle instead of spanning the
        /// whole batch.
        /// </summary>
        public float Progress { get; protected set; }
        /// <summary>
        /// Counts three things: a failed list fetch, listed bundles left with no URL, and downloads
        /// that yield no bundle.
        /// </summary>
        public int FailedBundleDownloads { get; protected set; }

        #endregion

        #region Overrides

        protected override void OnInitialize()
        {
            // Must be set before any map load or save, since both read this path.
            this._abAssetMapPath = Path.Combine(Application.persistentDataPath, AssetBundleAssetMapFileName);

            // When settings turn auto-load off, LoadAssetBundles starts the same coroutine on
            // demand.
            if (!ConfigurationManager.GetManager().Settings.DisableAutoAssetBundleLoad)
            {
                this.StartCoroutine(this.PerformAssetBundleLoad());
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Loads asset bundle and downloads if not already cached. Live vs Editor behavior is handled within.
        /// </summary>
        /// <param name="assetBundleData">Asset bundle data.</param>
        /// <returns></returns>
        protected abstract IEnumerator PerformAssetBundleLoad(IAssetBundleData assetBundleData);

        /// <summary>
        /// Performs asset (within asset bundle) load using the provided IAssetBundleData and asset path.
        /// </summary>
        /// <param name="assetBundleData">Asset bundle data.</param>
        /// <param name="assetPath">Asset path relative to Resources folder.</param>
        /// <typeparam name="T">Any Unity3D UnityEngine.Object subclass.</typeparam>
        /// <returns></returns>
        protected abstract IEnumerator PerformBundledAssetLoad<T>(IAssetBundleData assetBundleData, string assetPath) where T : class;

        /// <summary>
        /// Gets the asset bundle loader for a give IAssetBundleData instance. Checks cache or downloads asset bundle.
        /// </summary>
        /// <returns>WWW Load Operation.</returns>
        /// <param name="assetBundleData">IAssetBundleData implementation instance.</param>
        protected WWW GetAssetBundleLoader(IAssetBundleData assetBundleData)
        {
            WWW assetBundleLoader = null;

            if (assetBundleData != null)
            {
                // Unity serves the cached copy when the URL and version match and downloads
                // otherwise. The CRC is passed along for Unity's integrity check.
                assetBundleLoader = WWW.LoadFromCacheOrDownload(assetBundleData.URL, assetBundleData.FileVersion, assetBundleData.CRC);
            }
            else
            {
                // Callers treat the null loader as a failed download.
                this.LogError("Null AssetBundle data instance provided for loader retrieval!");
            }

            return assetBundleLoader;
        }

        /// <summary>
        /// Returns the AssetBundle handle if it loaded properly.
        /// </summary>
        /// <returns>The asset bundle handle; null if the load failed.</returns>
        /// <param name="assetBundleLoader">Asset Bundle load operation.</param>
        protected AssetBundle GetAssetBundle(WWW assetBundleLoader)
        {
            AssetBundle assetBundle = null;

            try
            {
                if (string.IsNullOrEmpty(assetBundleLoader.error))
                {
                    string lContentType;

                    // A response with an HTML content type is treated as a failed download even
                    // though the loader reports no error, and the response text is logged.
                    if (assetBundleLoader.responseHeaders.TryGetValue("CONTENT-TYPE", out lContentType) && lContentType.ToLower().Contains("text/html"))
                    {
                        this.LogError("AssetBundle download failed! URL: {0}; Response: {1}", assetBundleLoader.url, assetBundleLoader.text);
                    }
                    else
                    {
                        assetBundle = assetBundleLoader.assetBundle;

                        if (assetBundle == null)
                        {
                            this.LogError("AssetBundle download failed! Asset Bundle NULL! URL: {0}", assetBundleLoader.url);
                        }
                    }
                }
                else
                {
                    this.LogError("AssetBundle download failed! Error: {0}; URL: {1}", assetBundleLoader.error, assetBundleLoader.url);
                }
            }
            catch (System.Exception e)
            {
                // Any exception while reading the loader is logged, and the method returns null.
                this.LogError("AssetBundle load failed. URL: {0}; Exception: {1}", assetBundleLoader.url, e);
            }

            return assetBundle;
        }

        #endregion

        #region IAssetBundleService Implementation

        /// <summary>
        /// Starts asset bundle loading. 
        /// </summary>
        public virtual void LoadAssetBundles()
        {
            // Starts a new bulk load; the coroutine resets the progress counters itself at its
            // start.
            this.StartCoroutine(this.PerformAssetBundleLoad());
        }

        /// <summary>
        /// Requests and obtains the asset bundle list. Then checks the cache status of each asset bundle. Uncached bundles are downloaded and cached.
        /// </summary>
        /// <returns>Coroutine enumerator.</returns>
        protected virtual IEnumerator PerformAssetBundleLoad()
        {
            // -1 marks that no download phase has started yet.
            this.BundlesDownloaded = -1;
            this.Progress = 0.0f;
            this.FailedBundleDownloads = 0;
            this.BytesToDownload = 0;

            this.State = AssetBundleState.Scanning;

            string assetBundleListName;

            // The OS X editor uses the iOS list name; every other platform uses the Android one.
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
            {
                assetBundleListName = ConfigurationManager.GetManager().Settings.iOSAssetBundleListName;
            }
            else
            {
                assetBundleListName = ConfigurationManager.GetManager().Settings.AndroidAssetBundleListName;
            }

            // With no list name configured, scanning is skipped and the state goes straight to
            // Loaded.
            if (!string.IsNullOrEmpty(assetBundleListName))
            {
                // The list URL comes from the same template as bundle URLs, with the list name in
                // the file name slot.
                PFCoroutine<List<AssetBundleData>> assetBundleListLoader = this.LoadDefinitions<List<AssetBundleData>>(assetBundleListName, this.BuildAssetBundleURL(assetBundleListName));

                yield return assetBundleListLoader.WaitForCompletion();

                List<AssetBundleData> assetBundleList = null;

                try
                {
                    // An exception from reading Result is logged and counted as one failed
                    // download, and the list stays null.
                    assetBundleList = assetBundleListLoader.Result;
                }
                catch (System.Exception e)
                {
                    this.LogError("AssetBundle list retrieval failed! Exception: {0}", e);
                    assetBundleList = null;
                    this.FailedBundleDownloads++;
                }

                if(assetBundleList != null && assetBundleList.Count > 0)
                {
                    var assetBundlesToScan = assetBundleList.Count;
                    var assetBundlesScanned = 0.0f;
                    var missingAssetBundles = new List<AssetBundleData>();

                    // Caching.IsVersionCached is used below, so this polls once per frame until
                    // Unity's cache reports ready.
                    while(!Caching.ready)
                    {
                        yield return null;
                    }

                    this.LogDebug("Caching Ready!");

                    this._abDataNameMap = new Dictionary<string, AssetBundleData>();

                    foreach (var lAssetBundleData in assetBundleList)
                    {
                        // Every listed bundle is registered by name, whether it is cached or not.
                        this._abDataNameMap[lAssetBundleData.FileName] = lAssetBundleData;

                        // An empty URL falls back to the configured template. BuildAssetBundleURL
                        // returns an empty string when no template exists, and the next check
                        // counts that as a failed download.
                        if(string.IsNullOrEmpty(lAssetBundleData.URL))
                        {
                            lAssetBundleData.URL = this.BuildAssetBundleURL(lAssetBundleData.FileName);
                        }

                        if (!string.IsNullOrEmpty(lAssetBundleData.URL))
                        {
                            if (!Caching.IsVersionCached(lAssetBundleData.URL, lAssetBundleData.FileVersion))
                            {
                                missingAssetBundles.Add(lAssetBundleData);
                                this.BytesToDownload += lAssetBundleData.FileSize;
                            }
                            else
                            {
                                this.LogDebug("AssetBundle {0} already cached.", lAssetBundleData.FileName);
                            }
                        }
                        else
                        {
                            this.FailedBundleDownloads++;
                        }

                        // The post-increment reports the count before this bundle. With 4 bundles,
                        // progress goes 0, 0.25, 0.5, 0.75. Division is floating point because the
                        // counter is a float.
                        this.Progress = assetBundlesScanned++ / assetBundlesToScan;
                    }

                    //Load AssetBundle asset map
                    this.LoadAssetBundleAssetMap();

                    //Do we have any missing asset bundles?
                    if (missingAssetBundles.Count > 0)
                    {
                        //Prepare for AssetBundle download
                        this.BundlesToDownload = missingAssetBundles.Count;
                        // Moving from -1 to 0 marks the start of the download phase.
                        this.BundlesDownloaded = 0;

                        this.State = AssetBundleState.Downloading;

                        foreach (var lAssetBundleData in missingAssetBundles)
                        {
                            // The using block disposes each WWW once its bundle has been handled,
                            // whether it succeeded or failed.
                            using (var lWWW = this.GetAssetBundleLoader(lAssetBundleData))
                            {
                                if (lWWW != null)
                                {
                                    while (!lWWW.isDone)
                                    {
                                        // This is per-bundle progress, so it restarts near 0 for
                                        // each download.
                                        this.Progress = lWWW.progress;
                                        yield return null;
                                    }

                                    //Get AssetBundle
                                    AssetBundle lAB = this.GetAssetBundle(lWWW);

                                    //Did we get an AssetBundle?
                                    if (lAB != null)
                                    {
                                        //See if we have a text asset with an AB asset map inside
                                        TextAsset lAssetMap = lAB.mainAsset as TextAsset;

                                        this.LogDebug("Cached AssetBundle {0}.", lAssetBundleData.FileName);

                                        // Only a main asset that is a TextAsset is read. Each line
                                        // names an asset path owned by this bundle. Reading stops
                                        // at the first empty line, so any lines after a blank one
                                        // are ignored.
                                        if (lAssetMap != null)
                                        {
                                            //We have an AB URL to AB content map so ensure our data knows what's in the AB
                                            using (var lReader = new StringReader(lAssetMap.text))
                                            {
                                                var lLine = lReader.ReadLine();

                                                while(!string.IsNullOrEmpty(lLine))
                                                {
                                                    // The indexer overwrites entries, so a path listed
                                                    // by a later bundle replaces its earlier owner.
                                                    this._abDataAssetMap[lLine] = lAssetBundleData;

                                                    lLine = lReader.ReadLine();
                                                }
                                            }
                                        }

                                        // The bundle was only needed to fill the cache and the
                                        // map, so it and its loaded objects are released right
                                        // away.
                                        lAB.Unload(true);
                                    }
                                    else
                                    {
                                        this.FailedBundleDownloads++;
                                    }
                                }
                                else
                                {
                                    this.FailedBundleDownloads++;
                                }
                            }

                            // This also runs after failed attempts, which is why BytesToDownload
                            // ends at zero once every queued bundle has been tried.
                            this.BytesToDownload -= lAssetBundleData.FileSize;
                            this.BundlesDownloaded++;
                        }

                        // Saving only happens after a download phase; when nothing was missing,
                        // the map read from disk is not written back.
                        this.SaveAssetBundleAssetMap();
                    }
                }
            }

            this.State = AssetBundleState.Loaded;
        }

        /// <summary>
        /// Builds an asset bundle retrieval URL.
        /// </summary>
        /// <returns>Asset bundle retrieval URL.</returns>
        /// <param name="assetBundleName">Asset bundle name.</param>
        protected virtual string BuildAssetBundleURL(string assetBundleName)
        {
            // Stays empty when neither template is configured, and callers treat an empty result
            // as no URL.
            string lAssetBundleURL = string.Empty;
            var lGameSettings = ConfigurationManager.GetManager().Settings;
            var lURLTemplate = lGameSettings.AssetBundleUrlTemplateOverride;

            // The bundle-specific override takes precedence over the general file retrieval
            // template.
            if (string.IsNullOrEmpty(lURLTemplate))
            {
                lURLTemplate = lGameSettings.FileRetrievalUrlTemplate;
            }

            if (!string.IsNullOrEmpty(lURLTemplate))
            {
                var lStringBuilder = new StringBuilder(lURLTemplate);

                // Every <filename> token is replaced. For example, the template
                // "files/<filename>.bin" with the name "ui" gives "files/ui.bin".
                lStringBuilder.Replace("<filename>", assetBundleName);

                lAssetBundleURL = lStringBuilder.ToString();

                this.LogDebug("{0} - AssetBundle retrieval URL: {1}", assetBundleName, lAssetBundleURL);
            }
            else
            {
                this.LogError("{0} - AssetBundle retrieval URL template not configured! AssetBundle retrieval aborted!", assetBundleName);
            }

            return lAssetBundleURL;
        }

        /// <summary>
        /// Requests and deserializes the AssetBundle asset map.
        /// </summary>
        protected virtual void LoadAssetBundleAssetMap()
        {
            if (File.Exists(this._abAssetMapPath))
            {
                try
                {
                    // If reading or parsing throws, the error is logged and whatever map is
                    // already held stays in place.
                    this._abDataAssetMap = JsonConvert.DeserializeObject<Dictionary<string, AssetBundleData>>(File.ReadAllText(this._abAssetMapPath));
                }
                catch(System.Exception e)
                {
                    this.LogError("AssetBundle asset map load failed! Exception: {0}", e);
                }
            }

            // Ensures a non-null map before the download loop writes into it.
            if (this._abDataAssetMap == null)
            {
                this._abDataAssetMap = new Dictionary<string, AssetBundleData>();
            }
        }

        /// <summary>
        /// Saves the AssetBundle asset map.
        /// </summary>
        protected virtual void SaveAssetBundleAssetMap()
        {
            if (this._abDataAssetMap != null && !string.IsNullOrEmpty(this._abAssetMapPath))
            {
                try
                {
                    System.IO.File.WriteAllText(this._abAssetMapPath, JsonConvert.SerializeObject(this._abDataAssetMap));
                }
                catch (System.Exception e)
                {
                    this.LogError("AssetBundle asset map save failed! Exception: {0}", e);
                }
            }
        }

        /// <summary>
        /// Returns an IAssetBundleData instance for a given identifier. Identifier is either an
        /// AB filename or asset's exact path (full path with extension) within the Resources folder.
        /// </summary>
        /// <returns>IAssetBundleData instance.</returns>
        /// <param name="identifier">Identifier.</param>
        public virtual IAssetBundleData GetAssetBundleData(string identifier)
        {
            AssetBundleData lData = null;

            if(this._abDataNameMap != null)
            {
                // File name lookup comes first; asset paths are only searched when no bundle has
                // that name.
                this._abDataNameMap.TryGetValue(identifier, out lData);
            }

            if(lData == null && this._abDataAssetMap != null)
            {
                this._abDataAssetMap.TryGetValue(identifier, out lData);
            }

            // Null when neither map has the identifier, including before the bulk load has filled
            // the maps.
            return lData;
        }

        /// <summary>
        /// Starts asset bundle load rrocess.
        /// </summary>
        /// <param name="assetBundleData">Asset bundle data.</param>
        public virtual PFCoroutine<IPFAssetBundle> LoadBundle(IAssetBundleData assetBundleData)
        {
            return this.StartPFCoroutine<IPFAssetBundle>(this.PerformAssetBundleLoad(assetBundleData));
        }

        /// <summary>
        /// Starts asset load process.
        /// </summary>
        /// <param name="assetBundleData">Asset bundle data.</param>
        /// <param name="asset">Asset path.</param>
        /// <typeparam name="T">Any Unity3D UnityEngine.Object subclass.</typeparam>
        public virtual PFCoroutine<T> Load<T>(IAssetBundleData assetBundleData, string asset) where T : class
        {
            return this.StartPFCoroutine<T>(this.PerformBundledAssetLoad<T>(assetBundleData, asset));
        }

        #endregion
    }
}
