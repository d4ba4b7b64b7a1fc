using UnityEngine;

namespace Soldalio.Framework.AssetBundleSystem
{
    /// <summary>
    /// Base implementation of IPFAssetBundle. Offers more functionality without having to right more boilerplate.
    /// </summary>
    internal abstract class PFAssetBundle : IPFAssetBundle
    {
        #region IPFAssetBundle Implementation

        /// <summary>
        /// Set by subclasses; the editor bundle leaves it null.
        /// </summary>
        public Object MainAsset { get; protected set; }
        public abstract Object Load(string name);
        public abstract Object Load(string name, System.Type type);
        public abstract void Unload(bool unloadAllLoadedObjects);

        #endregion
    }
}
