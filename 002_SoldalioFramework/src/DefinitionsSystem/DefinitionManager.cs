using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using UnityEngine;

namespace Soldalio.Framework.DefinitionsSystem
{
    /// <summary>
    /// A static data manager
    /// </summary>
    public abstract class DefinitionManager<TDefinition> : PFBehaviour where TDefinition : Definition
    {
        /// <summary>
        /// The flag indicating if we automatically load the definitions
        /// </summary>
        protected bool _autoLoadDefinitions;

        /// <summary>
        /// The path to the definitions file.
        /// </summary>
        protected string _definitionsPath;

        /// <summary>
        /// The definitions list
        /// </summary>
        protected List<TDefinition> _definitions;

        /// <summary>
        /// The definitions map
        /// </summary>
        protected Dictionary<int, TDefinition> _definitionsMap;

        /// <summary>
        /// The running load. A new load cancels it, and WaitForLoadComplete polls it.
        /// </summary>
        protected PFCoroutine _loaderRoutine;

        /// <summary>
        /// Gets a value indicating whether the definitions have loaded.
        /// </summary>
        /// <value>
        /// <c>true</c> if loaded; otherwise, <c>false</c>.
        /// </value>
        public virtual bool Loaded
        { 
            get 
            {
                // False after a successful load of an empty list, because at least one entry is
                // required.
                return (_definitionsMap != null) && (_definitionsMap.Count > 0);
            }
        }

        /// <summary>
        /// Gets a version value of the Definitions set
        /// </summary>
        /// <value>The version.</value>
        public int DefinitionVersion { get; private set; }

        /// <summary>
        /// Gets the Definitions list
        /// </summary>
        public ReadOnlyCollection<TDefinition> Definitions { get; private set; }

        /// <summary>
        /// Initialize an empty instance of a DefinitionManager.
        /// </summary>
        protected DefinitionManager()
        {
            // Definitions wraps the live list, so entries added later show through without
            // re-wrapping.
            _definitions = new List<TDefinition>();
            Definitions = new ReadOnlyCollection<TDefinition>(_definitions);
        }

        /// <summary>
        /// Create an instance of a DefinitionsManager with the supplied definitions path
        /// </summary>
        /// <param name="definitionsPath">The definitions path.</param>
        /// <param name="autoLoadDefinitions">If set to <c>true</c> automatically loads defined definitions. Defaults to True.</param>
        protected DefinitionManager(string definitionsPath, bool autoLoadDefinitions = true) : this()
        {
            _autoLoadDefinitions = autoLoadDefinitions;
            _definitionsPath = definitionsPath;
        }

        protected override void OnAwake()
        {
            // The default constructor leaves the flag false, so only the path constructor can
            // auto-load.
            if (_autoLoadDefinitions && !string.IsNullOrEmpty(_definitionsPath))
            {
                LoadDefinitionsMap(_definitionsPath);
            }
        }

        protected void LoadDefinitionsMap(string definitionsPath, bool directFileDownload = false)
        {
            _definitionsPath = definitionsPath;

            // Cancels a running load so that an older file cannot finish after a newer request and
            // overwrite it.
            if ((_loaderRoutine != null) && (_loaderRoutine.IsRunning))
            {
                _loaderRoutine.Cancel();
            }

            _loaderRoutine = StartPFCoroutine(PerformDefinitionsMap(directFileDownload));
        }

        protected virtual IEnumerator PerformDefinitionsMap(bool directFileDownload)
        {

            if (!string.IsNullOrEmpty(_definitionsPath))
            {
                PFCoroutine<VersionedDefinitionData<List<TDefinition>>> definitionLoader =
                            this.LoadVersionedDefinitions<List<TDefinition>>(_definitionsPath, directFileDownload);

                yield return definitionLoader.WaitForCompletion();

                // Exceptions from reading the result, or thrown by LoadDefinitions and its hook,
                // are logged here and not rethrown.
                try
                {
                    var versionedDefinitions = definitionLoader.Result;
                    // The version is set before LoadDefinitions so that OnDefinitionsLoaded
                    // overrides can read it.
                    DefinitionVersion = versionedDefinitions.DefinitionVersion;

                    LoadDefinitions(versionedDefinitions.DefinitionData);
                }
                catch (Exception ex)
                {
                    LogError("Failed to load the definitions or definitions missing! Definitions: {0}; Exception: {1}", _definitionsPath, ex);
                }
            }
        }

        public virtual void LoadDefinitions(List<TDefinition> definitionData)
        {
            if (definitionData != null)
            {
                // The list and the map are replaced on every non-null load.
                _definitionsMap = new Dictionary<int, TDefinition>();
                _definitions.Clear();

                for (int index = 0; index < definitionData.Count; index++)
                {
                    var definition = definitionData[index];

                    if (definition == null)
                        continue;

                    // Example: IDs 5, 7, 5 give a list holding the first 5 and 7, while the map
                    // holds the second 5.
                    if (_definitionsMap.ContainsKey(definition.ID))
                        LogError("Duplicate ID encountered during defintions load; last entry taken! Definition: {0}; ID: {1}", _definitionsPath, definition.ID);
                    else
                        _definitions.Add(definition);
                    
                    _definitionsMap[definition.ID] = definition;
                }

                Definitions = new ReadOnlyCollection<TDefinition>(this._definitions);
                // Runs only for non-null data, after the map and list are filled. Null data only
                // logs an error.
                OnDefinitionsLoaded();
            }
            else
                LogError("Failed to load the definitions or definitions missing. Definitions: {0}", _definitionsPath);
        }

        protected virtual void OnDefinitionsLoaded()
        {
        }

        /// <summary>
        /// Gets an Enumeration for waiting until loading is complete in a coroutine.
        /// Note this returns null if no load is in progress.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public Coroutine WaitForLoadComplete()
        {
            // Returns null when no load is running, and yielding null in a Unity coroutine waits
            // just one frame.
            if ((_loaderRoutine != null) && (_loaderRoutine.IsRunning))
            {
                return StartCoroutine(InternalWaitForLoadComplete());
            }
            else
                return null;
        }

        protected virtual IEnumerator InternalWaitForLoadComplete()
        {
            while ((_loaderRoutine != null) && (_loaderRoutine.IsRunning))
            {
                // Checks once per frame until the load coroutine stops.
                yield return null;
            }
        }

        /// <summary>
        /// Gets the definition.
        /// </summary>
        /// <returns>The definition.</returns>
        /// <param name="id">Identifier.</param>
        public TDefinition GetDefinition(int id)
        {
            var result = default(TDefinition);

            // Returns null and logs an error when data is unloaded or the ID is unknown, so
            // callers must handle null.
            if (_definitionsMap == null)
                LogError("Definitions data not loaded!");
            else if (!_definitionsMap.TryGetValue(id, out result))
            {
                LogError("No definition found for the requested ID. ID: {0}; Definitions: {1}", id, _definitionsPath);
            }

            return result;
        }
    }

    /// <summary>
    /// Pairs loaded definition data with the version number reported for it.
    /// </summary>
    public class VersionedDefinitionData<TDefinition>
    {
        public TDefinition DefinitionData { get; private set; }
        public int DefinitionVersion { get; private set; }

        public VersionedDefinitionData(TDefinition definitionData, int definitionVersion)
        {
            DefinitionData = definitionData;
            DefinitionVersion = definitionVersion;
        }
    }
}
