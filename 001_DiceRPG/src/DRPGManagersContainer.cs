/*
 * Keeps one manager component per type, each on its own child GameObject under a single root
 * object that survives scene loads. GetContainer creates the singleton on that root, and
 * GetContainerComponent finds or creates a manager on demand. The manager is either a new empty
 * GameObject or an instance of a prefab loaded from Resources. All state is static and shared: the
 * root object, a type-to-component cache and a shutting-down flag. Once OnDestroy sets that flag,
 * no further managers or root objects are created.
 */
using Soldalio.Framework;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DRPGManagersContainer : PFBehaviour
{
    private static readonly string ContainerGameObjectName = "DRPGManagersContainer";
    /// <summary>
    /// Set only in OnDestroy and never cleared, so it stays true for the rest of the process.
    /// </summary>
    private static bool _shuttingDown = false;
    private static GameObject _containerGameObject = null;
    /// <summary>
    /// Caches one component per exact TComponent type; lookups never search the scene or match base
    /// types.
    /// </summary>
    private static Dictionary<Type, MonoBehaviour> _containerComponentsMap = new Dictionary<Type, MonoBehaviour>();
    private static DRPGManagersContainer _instance = null;

    private DRPGManagersContainer()
    {
    }

    public static DRPGManagersContainer GetContainer()
    {
        // Once shutting down, this skips creation and returns whatever _instance already holds,
        // which may be null.
        if (!_shuttingDown && _instance == null)
        {
            GameObject containerGameObject = GetContainerGameObject();
            if (containerGameObject != null)
            {
                _instance = containerGameObject.AddComponent<DRPGManagersContainer>();
                if (_instance == null) Soldalio.Framework.Logging.Logger.GetLogger().Error("DRPGManagersContainer singleton instance creation failed!");
            }
        }
        return _instance;
    }

    private void OnDestroy()
    {
        // This blocks later lazy creation while Unity tears objects down, which would otherwise
        // spawn new objects during shutdown.
        _shuttingDown = true;
    }

    internal TComponent GetContainerComponent<TComponent>() where TComponent : MonoBehaviour
    {
        TComponent theComponent = null;
        if (!_shuttingDown)
        {
            Type componentType = typeof(TComponent);
            MonoBehaviour value = null;
            try
            {
                // On a cache miss, a new GameObject is built; on a hit, the cached component is
                // returned without checking whether Unity has destroyed it.
                if (!_containerComponentsMap.TryGetValue(componentType, out value))
                {
                    GameObject containerGameObject = GetContainerGameObject();

                    string typeName = componentType.ToString();
                    int nsDotPosition = typeName.LastIndexOf('.');
                    // This strips the namespace so the child object gets the short name, e.g.
                    // "Game.Audio.SoundManager" becomes "SoundManager"; a name without a dot or
                    // ending in a dot is kept whole.
                    if (nsDotPosition > -1 && nsDotPosition + 1 < typeName.Length)
                    {
                        typeName = typeName.Substring(nsDotPosition + 1);
                    }

                    GameObject managerGameObject = new GameObject(typeName);

                    theComponent = managerGameObject.AddComponent<TComponent>();

                    // Parenting under the root object lets the manager survive scene loads through
                    // the root's DontDestroyOnLoad.
                    managerGameObject.transform.parent = containerGameObject.transform;

                    _containerComponentsMap.Add(componentType, theComponent);
                }
                else
                {
                    theComponent = value as TComponent;
                }
            }
            catch (Exception exception)
            {
                // Any exception is only logged, and the method returns null or the component if it
                // was already assigned before the throw.
                LogError("DRPGManagersContainer component retrieval/creation failed! Exception: {0}", exception);
            }
        }

        return theComponent;
    }

    internal TComponent GetContainerComponent<TComponent>(string resourcesPath) where TComponent : MonoBehaviour
    {
        TComponent theComponent = null;
        if (!_shuttingDown)
        {
            Type componentType = typeof(TComponent);
            MonoBehaviour value = null;
            try
            {
                if (!_containerComponentsMap.TryGetValue(componentType, out value))
                {
                    GameObject containerGameObject = GetContainerGameObject();

                    string typeName = componentType.ToString();
                    int nsDotPosition = typeName.LastIndexOf('.');
                    if (nsDotPosition > -1 && nsDotPosition + 1 < typeName.Length)
                    {
                        typeName = typeName.Substring(nsDotPosition + 1);
                    }

                    // If loading, instantiating or finding the component fails, nothing is cached
                    // and null is returned, so a later call tries again.
                    UnityEngine.Object managerPrefab = Resources.Load(resourcesPath);
                    if (managerPrefab != null)
                    {
                        GameObject instantiatedManagerPrefab = Instantiate(managerPrefab) as GameObject;
                        if (instantiatedManagerPrefab != null)
                        {
                            theComponent = instantiatedManagerPrefab.GetComponent<TComponent>();
                            if (theComponent != null)
                            {
                                instantiatedManagerPrefab.name = typeName;

                                Transform managerTransform = instantiatedManagerPrefab.transform;
                                managerTransform.parent = containerGameObject.transform;
                                // This resets the offset so the manager sits at the root object's
                                // origin, whatever position the prefab was saved with.
                                managerTransform.localPosition = Vector3.zero;

                                _containerComponentsMap.Add(componentType, theComponent);
                            }
                            else
                            {
                                Destroy(instantiatedManagerPrefab);
                                Destroy(managerPrefab);

                                LogError("{0} component not found on instantiated manager prefab!", typeName);
                            }
                        }
                        else
                        {
                            LogError("Failed to instantiate manager prefab. Type: {0}; Resource Path: {1}", typeName, resourcesPath);
                        }
                    }
                    else
                    {
                        LogError("Failed to load manager prefab from resources. Type: {0}; Resource Path: {1}", typeName, resourcesPath);
                    }
                }
                else
                {
                    theComponent = value as TComponent;
                }
            }
            catch (Exception exception)
            {
                LogError("DRPGManagersContainer component retrieval/creation failed! Exception: {0}", exception);
            }
        }

        return theComponent;
    }

    internal void RemoveContainerComponent<TComponent>() where TComponent : MonoBehaviour
    {
        Type compType = typeof(TComponent);
        MonoBehaviour value = null;

        try
        {
            // The entry is removed before destroying, so the next GetContainerComponent call
            // builds a fresh manager.
            if (_containerComponentsMap != null && _containerComponentsMap.TryGetValue(compType, out value))
            {
                _containerComponentsMap.Remove(compType);
                // This destroys the manager's whole child GameObject, not just the component;
                // Unity's null check skips components that are already destroyed.
                if (value != null) Destroy(value.gameObject);
            }
        }
        catch (Exception exception)
        {
            LogError("DRPGManagersContainer component removal failed! Exception: {0}", exception);
        }
    }

    private static GameObject GetContainerGameObject()
    {
        // The reference is re-resolved if Unity has destroyed the cached object, because Unity's
        // equality check treats a destroyed object as null.
        if (!_shuttingDown && _containerGameObject == null)
        {
            // An existing object with this name, for example one placed in a scene, is reused
            // instead of creating a second root.
            _containerGameObject = GameObject.Find(ContainerGameObjectName);
            if (_containerGameObject == null)
            {
                _containerGameObject = new GameObject(ContainerGameObjectName);
                DontDestroyOnLoad(_containerGameObject);
            }
        }
        return _containerGameObject;
    }
}
