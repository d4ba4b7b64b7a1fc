using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Soldalio.Framework.AssetBundleSystem
{
    /// <summary>
    /// Thin wrapper of Unity's AssetBundle API to provide IPFAssetBundle implementation
    /// to ensure data loaded from Debug or Release builds are dealt with the same way via
    /// </summary>
    internal sealed class LiveAssetBundle : PFAssetBundle
    {
        #region Data

        private AssetBundle _assetBundle;

        #endregion

        #region Lifecycle

        public LiveAssetBundle(AssetBundle assetBundle)
        {
            // A null bundle is accepted; every Load then returns null and Unload does nothing.
            this._assetBundle = assetBundle;

            if(this._assetBundle != null)
            {
                this.MainAsset = this._assetBundle.mainAsset;
            }
        }

        #endregion

        #region Public API

        /// <summary>
        /// Loads from live AB and may load assets and sub assets. Loads via asset name (filename without satexension). Assets will be cached.
        /// </summary>
        /// <param name="name">Asset name (file name without extension).</param>
        public override Object Load(string name)
        {
            Object lAssetObject = null;

            if(this._assetBundle != null)
            {
                // Only the file name without extension is used, so assets with the same name in
                // different folders collide.
                lAssetObject = this._assetBundle.LoadAsset(Path.GetFileNameWithoutExtension(name));
            }

            return lAssetObject;
        }

        /// <summary>
        /// Loads via asset path. Helps avoid having to load sub assets. Assets will be cached.
        /// </summary>
        /// <param name="name">Asset path relative to Resources folder.</param>
        /// <param name="type">Asset type.</param>
		public override Object Load(string name, Type type)
        {
            Object lAssetObject = null;

            if(this._assetBundle != null)
            {
                // Same name reduction as the single-argument Load; the type narrows the match.
                lAssetObject = this._assetBundle.LoadAsset(Path.GetFileNameWithoutExtension(name), type);
            }

            return lAssetObject;
        }

        /// <summary>
        /// Unloads live AB and associated assets.
        /// </summary>
        /// <param name="unloadAllLoadedObjects">False will destroy the AB and allow for later load in the future; asset remain in memory.. True will destroy the AB and remove the assets from memory.</param>
        public override void Unload(bool unloadAllLoadedObjects)
        {
            if (this._assetBundle != null)
            {
                this._assetBundle.Unload(unloadAllLoadedObjects);
            }
        }

        #endregion
    }
}
