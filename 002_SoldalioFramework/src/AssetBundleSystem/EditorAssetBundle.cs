using System;
using Soldalio.Framework.Logging;
using UnityEngine;
using Logger = Soldalio.Framework.Logging.Logger;
using Object = UnityEngine.Object;

namespace Soldalio.Framework.AssetBundleSystem
{
    /// <summary>
    /// Editor AssetBundle. Used from GetAssetBundle editor load result. Allows for direct project asset loading via Resources and abstracted AB IPFAssetBundle API.
    /// </summary>
    internal sealed class EditorAssetBundle : PFAssetBundle
    {
        #region Overrides

        /// <summary>
        /// Loads from Editor via UnityEditor.AssetDatabase
        /// </summary>
        /// <param name="name">Asset path relative to Resources folder.</param>
        public override Object Load(string name)
        {
            // Always returns null; no editor asset loading is done here.
            Logger.GetLogger().Error("Editor AssetBundle loading is not currently implemented for Unity 5 due to the removal of Resources.LoadAssetAtPath. The editor loading replace requires the use of the UnityEditor AssetDatabase class which cannot be done from the framework DLL. Will create a workaround when it becomes necessary... :(");

            return null;
        }

        /// <summary>
        /// Loads from Editor via UnityEditor.AssetDatabase
        /// </summary>
        /// <param name="name">Asset path relative to Resources folder without extension.</param>
        /// <param name="type">Asset type.</param>
        public override Object Load(string name, Type type)
        {
            Logger.GetLogger().Error("Editor AssetBundle loading is not currently implemented for Unity 5 due to the removal of Resources.LoadAssetAtPath. The editor loading replace requires the use of the UnityEditor AssetDatabase class which cannot be done from the framework DLL. Will create a workaround when it becomes necessary... :(");

            return null;
        }

        /// <summary>
        /// Editor assets are unloaded too quickly to cache.
        /// </summary>
        /// <param name="unloadAllLoadedObjects">Unused in Editor.</param>
        public override void Unload(bool unloadAllLoadedObjects)
        {
            //No-op
        }

        #endregion
    }
}
