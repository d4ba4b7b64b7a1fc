using UnityEngine;

namespace Soldalio.Framework.AssetBundleSystem
{
    /// <summary>
    /// Abstracts handles or access to Unity AssetBundle (asset collection) files. Intended to abstract asset loading patterns during development versus production (release) builds.
    /// Editor - IPFAssetBundles will also be used by the Editor when AssetBundle::LoadFromFile is used to establish Editor "Fake" AssetBundles for asset loading.
    /// </summary>
    public interface IPFAssetBundle
    {
        /// <summary>
        /// Set only when the wrapped bundle was non-null at construction; null otherwise.
        /// </summary>
        Object MainAsset { get; }

        /// <summary>
        /// Loads from AB and may load assets and sub assets. May be more expensive memory-wise than Load with asset Path as a parameter.Loads via asset name (filename without satexension). Assets will be cached.
        /// </summary>
        /// <param name="name">Asset name (file name without extension).</param>
        Object Load(string name);

        /// <summary>
        /// Loads via asset path. Helps avoid having to load sub assets. Assets will be cached.
        /// </summary>
        /// <param name="name">Asset path relative to Resources folder.</param>
        /// <param name="type">Asset type.</param>
        Object Load(string name, System.Type type);

        /// <summary>
        /// Unloads AB and associated assets. This will destroy all loaded asset in the PFAssetBundle.
        /// </summary>
        /// <param name="unloadAllLoadedObjects">False will destroy the AB and allow for later load in the future; asset remain in memory.. True will destroy the AB and remove the assets from memory.</param>
        void Unload(bool unloadAllLoadedObjects);
    }
}
