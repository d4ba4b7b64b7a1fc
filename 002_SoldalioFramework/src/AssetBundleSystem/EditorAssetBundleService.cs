/*
 * Editor variant of the asset bundle service that skips scanning and downloading. Initialize marks
 * the state Loaded and builds one fixed bundle data record and one EditorAssetBundle, which every
 * data lookup and bundle load hands back. Bundled asset loads log an error and yield null, just as
 * EditorAssetBundle's own Load methods do.
 */
using System.Collections;
using Soldalio.Framework.Logging;
using UnityEngine;
using Logger = Soldalio.Framework.Logging.Logger;

namespace Soldalio.Framework.AssetBundleSystem
{
    /// <summary>
    /// Editor AssetBundle service to provide consistent IAssetBundleService communication between editor and device builds.
    /// Currently always returns null IPFAssetBundle, but an alternative AssetBundle like implementation could be done for the editor.
    /// </summary>
    internal sealed class EditorAssetBundleService : AssetBundleService
    {
        private AssetBundleData _editorABData;
        private EditorAssetBundle _editorAssetBundle;

        /// <summary>
        /// Replaces the base OnInitialize without calling it, so no asset map path is set and no
        /// bulk load starts.
        /// </summary>
        protected override void OnInitialize()
        {
            this.State = AssetBundleState.Loaded;
            this._editorABData = new AssetBundleData("EditorBundle.unity3d", "http://www.TestAssetBundleServer42.com/EditorBundle.unity3d", 42, 42, 42);
            this._editorAssetBundle = new EditorAssetBundle();
        }

        public override void LoadAssetBundles()
        {
            //No-op
        }

        /// <summary>
        /// Every identifier, known or not, returns the same single record.
        /// </summary>
        public override IAssetBundleData GetAssetBundleData(string identifier)
        {
            return this._editorABData;
        }

        protected override IEnumerator PerformAssetBundleLoad(IAssetBundleData assetBundleData)
        {
            // Yields the shared bundle object at once; nothing is loaded.
            yield return this._editorAssetBundle;
        }

        protected override IEnumerator PerformBundledAssetLoad<T>(IAssetBundleData assetBundleData, string assetPath)
        {
            Logger.GetLogger().Error("Editor AssetBundle loading is not currently implemented for Unity 5 due to the removal of Resources.LoadAssetAtPath. The editor loading replace requires the use of the UnityEditor AssetDatabase class which cannot be done from the framework DLL. Will create a workaround when it becomes necessary... :(");

            yield return null as T;
        }
    }
}
