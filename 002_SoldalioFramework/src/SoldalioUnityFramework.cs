using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Soldalio.Framework.Logging;
using Soldalio.Framework.Extensions;
using Soldalio.Framework.ServicesSystem;
using Soldalio.Framework.AssetBundleSystem;
using Soldalio.Framework.GameVariablesSystem;
using Soldalio.Framework.PurchasesSystem;
using Soldalio.Framework.AnalyticsSystem;
using Soldalio.Framework.PlatformSystem;
using Soldalio.Framework.ConfigurationSystem;


namespace Soldalio.Framework
{
	/// <summary>
	/// A Framework object that that manages loading asset bundles, downloading files from a server, fetching game variables and more
	/// </summary>
	public sealed class SoldalioUnityFramework : LoggerBehaviour
	{
		#region Static Fields
		//The framework's Unity GameObject's name
		private static readonly String FrameworkGameObjectName = "SoldalioUnityFramework";

		//Framework GameObject that contains all the framework MonoBehaviour objects
		private static GameObject _frameworkGameObject;

		//The framework state
		public static SoldalioUnityFrameworkState State {get; private set;}

		//Internal dictionary with all the loaded framework components
		private static Dictionary<Type, MonoBehaviour> _frameworkComponents = new Dictionary<Type, MonoBehaviour>();

		//The Soldalio framework singleton object
		private static SoldalioUnityFramework _instance;

		#endregion
		#region Instanced Fields

		//A list of all the services that have been instantiated
		private List<IService> _services = new List<IService>();

		#endregion
		#region Access

		//Private constructor, as the instance is a singleton
		private SoldalioUnityFramework() 
		{
		}

		/// <summary>
		/// Gets the active framework singleton, creating it if necessary.
		/// </summary>
		/// <returns>The framework instance.</returns>
		public static SoldalioUnityFramework GetFramework()
		{
			// Returns null once the application is quitting, so callers must null-check the
			// result.
			if(State != SoldalioUnityFrameworkState.ShuttingDown && _instance == null)
			{
				GameObject go = GetFrameworkGameObject();
				if(go != null)
				{
					// Unity runs Awake, and therefore CreateServices, inside AddComponent, before
					// _instance is assigned here.
					_instance = go.AddComponent<SoldalioUnityFramework>();
					if(_instance == null)
					{
						Logger.GetLogger().Error("SoldalioUnityFramework singleton instance creation failed!");
					}
				}
			}

			return _instance;
		}

		/// <summary>
		/// Gets the Framework GameObject.
		/// </summary>
		public GameObject FrameworkGameObject
		{
			get { return GetFrameworkGameObject(); }
		}

		/// <summary>
		/// Gets the instance of the AssetBundleService for loading Unity asset bundles
		/// </summary>
		public IAssetBundleService AssetBundles {get; private set;}


		/// <summary>
		/// Gets the instance of the GameVariableService for fetching server-side game variables.
		/// </summary>
		public IGameVariablesService GameVariables {get; private set;}


		/// <summary>
		/// Gets the instance of the PurchaseService for handling in-app purchases.
		/// </summary>
		public IPurchaseService Purchases {get; private set;}


		/// <summary>
		/// Gets the instance of the AnalyticsService for tracking anallytics values.
		/// </summary>
		public IAnalyticsService Analytics {get; private set;}


		/// <summary>
		/// Override for the LoggerBehaviour OnAwake method that creates the framework services.
		/// </summary>
		protected override void OnAwake()
		{
		    CreateServices();

		    LogDebug("Framework Initialized!");
		}


		/// <summary>
		/// Override for the LoggerBehaviour OnStart method to ensure framework values are set up.
		/// </summary>
		protected override void OnStart()
		{
		    // With ManualInitialization set, nothing initializes until a script calls Initialize,
		    // and WaitForFrameworkInitialization keeps waiting until then.
		    if(!ConfigurationManager.GetManager().Settings.ManualInitialization)
		    {
		        Initialize();
		    }
		}

		/// <summary>
		/// Destroys the GameObjects of all the framework components
		/// </summary>
		private void OnDestroy()
		{
		    try
		    {
		        if(_frameworkComponents != null)
		        {
		            foreach (var kvp in _frameworkComponents)
		            {
		                if(kvp.Value != null)
		                {
		                    // Destroys each component's own child GameObject.
		                    Destroy(kvp.Value.gameObject);
		                }
		            }
		            // Emptied, so a framework created later makes its components anew.
		            _frameworkComponents.Clear();
		        }
		    }
		    catch(Exception ex)
		    {
		        LogError("Framework component destruction failed! Exception: {0}", ex);
		    }
		}

		/// <summary>
		/// Marks the framework as shutting down when the application quits.
		/// </summary>
		private void OnApplicationQuit()
		{
		    // After this, GetFramework, GetFrameworkGameObject and GetFrameworkComponent return
		    // null or the existing objects instead of creating new ones during teardown.
		    UpdateFrameworkState(SoldalioUnityFrameworkState.ShuttingDown);
		}
		#endregion
		#region Methods

		/// <summary>
		/// Helper method to create the services
		/// </summary>
		private void CreateServices()
		{
		    try
		    {
		        // In the editor, the configuration picks editor or live asset bundles, and
		        // purchases always use the editor service. On devices the live and Android
		        // services are used.
		        if(Application.isEditor)
		        {
		            if(!ConfigurationManager.GetManager().Settings.UseAssetBundlesInEditor)
		            {
		                AssetBundles = AddService<EditorAssetBundleService>();
		            }
		            else
		            {
		                AssetBundles = AddService<LiveAssetBundleService>();
		            }
		            Purchases = AddService<EditorPurchaseService>();
		        }
		        else
		        {
		            AssetBundles = AddService<LiveAssetBundleService>();
		            Purchases = AddService<AndroidPurchaseService>();
		        }

		        // Registration order here sets initialization order, so asset bundles and
		        // purchases initialize before game variables and analytics.
		        GameVariables = AddService<GameVariablesService>();
		        Analytics = AddService<AnalyticsService>();

		        UpdateFrameworkState(SoldalioUnityFrameworkState.ServicesCreated);
		    }
		    catch(Exception ex)
		    {
		        // Services added before the exception stay registered and are still initialized by
		        // a later Initialize call.
		        UpdateFrameworkState(SoldalioUnityFrameworkState.ServicesCreationFailed);
		        LogError("Services creation failed! Exception: {0}", ex);
		    }
		}

		/// <summary>
		/// Helper method to initialize all the services in this framework
		/// </summary>
		private void InitializeServices()
		{
		    // A second Initialize call skips the services once State has reached
		    // ServicesInitialized or a later value.
		    if(State < SoldalioUnityFrameworkState.ServicesInitialized)
		    {
		        try
		        {
		            // Services initialize in the order AddService registered them. An exception
		            // stops the loop, and later services stay uninitialized.
		            foreach(var service in _services)
		            {
		                service.Initialize();
		            }

		            UpdateFrameworkState(SoldalioUnityFrameworkState.ServicesInitialized);
		            LogDebug("Services initialized!");
		        }
		        catch(Exception ex)
		        {
		            UpdateFrameworkState(SoldalioUnityFrameworkState.ServicesInitializationFailed);
		            LogError("Service initialization failed! Exception: {0}", ex);
		        }
		    }
		}

		/// <summary>
		/// Helper method to create a given type of service and add it to our service list.
		/// </summary>
		private T AddService<T>() where T : MonoBehaviour, IService
		{
		    // Null while shutting down or when creation failed. In that case the service is not
		    // registered, and the property assigned from it is null.
		    T service = GetFrameworkComponent<T>();
		    if(service != null)
		    {
		        _services.Add(service);
		    }

		    return service;
		}

		/// <summary>
		/// Allow for manually initializing the framework
		/// </summary>
		public void Initialize()
		{
		    InitializeServices();

		    UpdateFrameworkState(SoldalioUnityFrameworkState.Initialized);
		}

		/// <summary>
		/// Helper method to access a framework MonoBehaviour defined in its own class
		/// </summary>
		internal TComponent GetFrameworkComponent<TComponent>() where TComponent : MonoBehaviour
		{
		    TComponent component = default(TComponent);

		    if(State != SoldalioUnityFrameworkState.ShuttingDown)
		    {
		        Type type = typeof(TComponent);
		        MonoBehaviour mb = null;

		        try
		        {
		            // Components are cached per exact type, so each type gets one GameObject for
		            // the framework's lifetime.
		            if(!_frameworkComponents.TryGetValue(type, out mb))
		            {
		                GameObject go = GetFrameworkGameObject();

		                var name = type.ToString();
		                // Strips the namespace for the child's name, e.g.
		                // "Soldalio.Framework.AssetBundleSystem.LiveAssetBundleService" becomes
		                // "LiveAssetBundleService". The i + 1 check keeps a trailing dot from
		                // producing an empty name.
		                int i = name.LastIndexOf('.');
		                if(i > -1 && i + 1 < name.Length)
		                {
		                    name = name.Substring(i+1);
		                }

		                GameObject child = new GameObject(name);
		                component = child.AddComponent<TComponent>();

		                // The child hangs under the framework object, so OnDestroy and
		                // RemoveFrameworkComponent can destroy it as a unit.
		                child.transform.parent = go.transform;
		                DontDestroyOnLoad(child);

		                _frameworkComponents.Add(type, component);
		            }
		            else
		            {
		                // Keyed by typeof(TComponent), so this cast matches the stored entry.
		                component = mb as TComponent;
		            }
		        }
		        catch(Exception ex)
		        {
		            LogError("Framework component retrieval/creation failed! Exception: {0}", ex);
		        }
		    }

		    return component;
		}

		/// <summary>
		/// Helper method to remove a framework MonoBehaviour, the destroy its Unity GameObject
		/// </summary>
		internal void RemoveFrameworkComponent<TComponent>() where TComponent : MonoBehaviour
		{
		    Type type = typeof(TComponent);
		    MonoBehaviour component = null;

		    try
		    {
		        if(_frameworkComponents != null && _frameworkComponents.TryGetValue(type, out component))
		        {
		            // The entry is removed first so the next GetFrameworkComponent for this type
		            // creates a fresh component rather than returning a destroyed one.
		            _frameworkComponents.Remove(type);

		            if (component != null)
		            {
		                Destroy(component.gameObject);
		            }
		        }
		    }
		    catch(Exception ex)
		    {
		        LogError("Framework component removal failed! Exception: {0}", ex);
		    }
		}

		private static GameObject GetFrameworkGameObject()
		{
		    if(State != SoldalioUnityFrameworkState.ShuttingDown && _frameworkGameObject == null)
		    {
		        // A scene object with this name is reused before a new one is created.
		        _frameworkGameObject = GameObject.Find(FrameworkGameObjectName);
		        if(_frameworkGameObject == null)
		        {
		            _frameworkGameObject = new GameObject(FrameworkGameObjectName);
		        }
		        DontDestroyOnLoad(_frameworkGameObject);
		    }
		    return _frameworkGameObject;
		}

		/// <summary>
		/// Helper method to set the framework state
		/// </summary>
		private bool UpdateFrameworkState(SoldalioUnityFrameworkState newState)
		{
		    SoldalioUnityFrameworkState oldState = State;

		    // The states after NonOverwritable (the failures and ShuttingDown) are kept: only
		    // ShuttingDown replaces a failure. Otherwise the method only logs and returns false.
		    if(State < SoldalioUnityFrameworkState.NonOverwritable || newState == SoldalioUnityFrameworkState.ShuttingDown)
		    {
		        State = newState;
		    }

		    LogDebug("State change requested. Old: {0}; New: {1}; Changed: {2}", oldState, newState, (oldState != State));

		    return (oldState != State);
		}


		/// <summary>
		/// Provide a coroutine that can be used to determine if the Framework is ready. yield script until Framework GameObject is ready to interract
		/// </summary>
		public Coroutine WaitForFrameworkInitialization() 
		{ 
			return StartCoroutine(InternalWaitForFrameworkInitialization()); 
		}

		private IEnumerator InternalWaitForFrameworkInitialization()
		{
		    // Relies on the enum's declared order: the wait ends once State is Initialized or any
		    // value at or above ServicesCreationFailed, so a creation or initialization failure
		    // also releases waiting scripts.
		    while(State < SoldalioUnityFrameworkState.ServicesCreationFailed && State != SoldalioUnityFrameworkState.Initialized)
		    {
		        yield return null;
		    }
		}

		/// <summary>
		/// Provides a helper method to create a coroutine that handles exception handling. Pertains to the IEnumerator usage.
		///
		/// e.g
		///
		/// private IEnumerator Start() 
		/// {
		///   //Using Framework's coroutine for exceptions
		///   mCoroutine = SoldalioUnityFramework.GetFramework().StartPFCoroutine(MyCoroutine_Enumerator());
		///
		///   //Optional, use when you need to wait until the coroutine is stopped
		///   yield return mCoroutine.Coroutine;
		/// }
		///
		/// private IEnumerator MyCoroutine_Enumerator()
		/// {
		///     //do something here
		///     yield return someCallTaking1Frame;
		///     yield return AnotherCoroutineMethod();
		/// }
		///
		/// </summary>
		/// <param name="routine">The method that contains the IEnumerator coroutine</param>
		/// <returns>The coroutine that inherits from the Framework's Coroutine entity</returns>
		public PFCoroutine StartPFCoroutine (IEnumerator routine)
		{
			PFCoroutine coroutine = new PFCoroutine(routine);

			// StartCoroutine runs the routine up to its first yield before returning, so Coroutine
			// is still null during that first step.
			coroutine.Coroutine = StartCoroutine(coroutine.Run());

			return coroutine;
		}

		/// <summary>
		/// Provides a helper method for handling type-safe coroutines, as well as exception handling. See StartPFCoroutine (without <T> overload,
		/// to see an example of how to use this.
		/// </summary>
		/// <typeparam name="T">The type that the coroutine will result in, accessed via the PFCoroutine's Result value</typeparam>
		/// <param name="routine">The IEnumerator for the coroutine itself</param>
		/// <returns>The coroutine that inherits from the Framework's Coroutine entity</returns>
		public PFCoroutine<T> StartPFCoroutine<T>(IEnumerator routine)
		{
			PFCoroutine<T> coroutine = new PFCoroutine<T>(routine);

			// Same as the non-generic overload: Coroutine is assigned only after the first step
			// has run.
			coroutine.Coroutine = StartCoroutine(coroutine.Run());

			return coroutine;
		}

		/// <summary>
		/// Get information about a file on the server. Will be a
		/// single read/request per call to the method.
		/// </summary>
		/// <param name="filePath">The file path on the server to check information about</param>
		/// <returns>The PFCoroutine object that represents this method coroutine</returns>
		public PFCoroutine<PFServerFile> GetServerFileInformation(String filePath)
		{
			PFServerFile file = new PFServerFile();
			
			PFCoroutine<PFServerFile> coroutine = new PFCoroutine<PFServerFile>(file.GetFileInformation(filePath));

			coroutine.Coroutine = StartCoroutine(coroutine.Run());

			return coroutine;
		}

		/// <summary>
		/// Download a file from the server based on its path. Will be a single read/request per call
		/// to the method.
		/// </summary>
		/// <param name="filePath">The file path on the server to download</param>
		/// <returns>The PFCoroutine object that represents this method's coroutine</returns>
		public PFCoroutine<PFServerFile> DownloadServerFile(String filePath)
		{
			// Passes -1 as the timestamp instead of a locally cached one.
			return DownloadServerFile(filePath, -1L);
		}

		/// <summary>
		/// Download a file from the server based on its path. Will be a single read/request per call
		/// to the method.
		/// </summary>
		/// <param name="filePath">The file path on the server to download</param>
		/// <param name="currentVersionTimestamp">The local cached timestamp (milliseconds since UNIX epoch) for a file. Used for caching to avoid downloading the same file on update</param>
		/// <returns>The PFCoroutine object that represents this method's coroutine</returns>
		public PFCoroutine<PFServerFile> DownloadServerFile(String filePath, long currentVersionTimestamp)
		{
			// Caching is on unless the configuration sets DisableServerFileCaching.
			PFServerFile file = new PFServerFile(!ConfigurationManager.GetManager().Settings.DisableServerFileCaching);
			
			PFCoroutine<PFServerFile> coroutine = new PFCoroutine<PFServerFile>(file.DownloadFile(filePath, currentVersionTimestamp, false, null, false));

			coroutine.Coroutine = StartCoroutine(coroutine.Run());

			return coroutine;
		}

		/// <summary>
		/// Cache a file in the Framework file cache so that it does not need to be downloaded later.
		/// The fileData should be the file bytes that would normally be downloaded from
		/// the server.
		/// </summary>
		/// <param name="filePath">The file path on the server to cache this fileData under</param>
		/// <param name="fileData">The file bytes that would normally be returned from downloading this file from the server</param>
		public void CacheFileData(String filePath, Byte[] fileData)
		{
			PFServerFile.CacheFileData(filePath, fileData);
		}
		#endregion
	}
}
