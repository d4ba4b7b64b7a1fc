/*
 * Drives the startup sequence before the main scene appears. On wake it subscribes to the
 * splash-finished event and starts CheckForNewDataFiles. That coroutine waits for Parse, then
 * either syncs a local Cache directory against server file records or deletes it, and initializes
 * framework services. It then starts WaitForServerLogin, which runs the version check, the ban
 * check, a server-time fetch and the player load, retrying the whole login on failure. On success
 * LoadGame loads the next scene additively, waits for the splash flag, raises InitialLoadComplete
 * and destroys this object, so each stage depends on the one before it having run.
 */
using Parse;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Soldalio.Framework;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Threading.Tasks;

/// <summary>
/// A loader object that exists only until startup finishes; LoadGame destroys its GameObject at the
/// end.
/// </summary>
public class GameLoader : PFBehaviour
{
    [SerializeField]
    private Text _loadingText = null;
    [SerializeField]
    private Slider _loadingProgress = null;
    [SerializeField]
    private Text _headerTitleText;
    [SerializeField]
    private Text _warningText;
    [SerializeField]
    private string _nextSceneName = "Main";
    [SerializeField]
    private float _retryDelay = 5f;
    [SerializeField]
    private float _timeoutDelay = 30f;

    /// <summary>
    /// Set only by the SplashSequenceComplete event; LoadGame will not finish until it is true, so
    /// the splash and the scene load can end in either order.
    /// </summary>
    private bool _splashSequenceComplete = false;
    /// <summary>
    /// WaitForServerLogin increments the count before checking it, so at most three login attempts
    /// run: counts 1 and 2 retry, and a failure at count 3 aborts.
    /// </summary>
    private const int _retryLimit = 3;
    private int _retryCount = 0;

    /// <summary>
    /// Written on the main thread through the Dispatcher once the checkVersion call resolves; the
    /// login coroutine polls the confirmation flag and then reads the result.
    /// </summary>
    private bool _versionConfirmation = false;
    private bool _versionOk = false;

    private bool _banConfirmation = false;
    /// <summary>
    /// Starts true, and OnBanChecked also reports banned when the call faults or is cancelled, so
    /// the player only gets through when the server actually answers false.
    /// </summary>
    private bool _isBanned = true;

    /// <summary>
    /// Download bookkeeping shared by all DownloadDataFile coroutines; CheckForNewDataFiles waits
    /// until downloaded equals started, or stops at the first failure.
    /// </summary>
    private int _downloadingCount;
    private int _downloadedCount;
    private int _downloadFailedCount;

    [SerializeField]
    private bool _downloadDataFiles = false;

    protected override void OnAwake()
    {
        base.OnAwake();

        Input.multiTouchEnabled = false;

        EventManager.Instance.Subscribe("SplashSequenceComplete", OnSplashSequenceComplete);

        // Initialized before any coroutine or task continuation queues work through the
        // Dispatcher.
        Dispatcher.Initialize();

        // Entry point of the whole chain; the login and scene load start only from the end of this
        // coroutine.
        StartCoroutine(CheckForNewDataFiles());
    }

    protected override void OnStart()
    {
        base.OnStart();
    }

    private void OnDestroy()
    {
        EventManager.Instance.Unsubscribe("SplashSequenceComplete", OnSplashSequenceComplete);
    }

    IEnumerator WaitForServerLogin()
    {
        // Counted at the start of each attempt, including retries started from the end of this
        // coroutine.
        ++_retryCount;
        
        if (_loadingText != null)
        {
            _loadingText.text = I2.Loc.ScriptLocalization.TEXT_LOGGING_IN;
        }

        // Login stage leaves the bar at 0.25; LoadGame uses this value as its starting point.
        _loadingProgress.value = 0.25f;
        yield return null;

        var scriptTask = ParseCloud.CallFunctionAsync<bool>("checkVersion", new Dictionary<string, object> { { "version", Application.version } });
        scriptTask.ContinueWith(task => OnVersionChecked(task));
        // Polls each frame until the Dispatcher has run the flag update queued by
        // OnVersionChecked.
        while (_versionConfirmation == false)
        {
            yield return null;
        }

        if (_versionOk == false)
        {
            string incorrectVersionText = I2.Loc.ScriptLocalization.Get("INCORRECT_VERSION_TEXT");
            string versionWarningText = I2.Loc.ScriptLocalization.Get("VERSION_WARNING_TEXT");

            // A failed check leaves _versionOk false, so the reachability status decides whether
            // the player sees the update message or the no-connection message.
            if (InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified)
            {
                incorrectVersionText = I2.Loc.ScriptLocalization.Get("INCORRECT_VERSION_TEXT");
                versionWarningText = I2.Loc.ScriptLocalization.Get("VERSION_WARNING_TEXT");
                if (string.IsNullOrEmpty(incorrectVersionText))
                {
                    incorrectVersionText = "Incorrect Version";
                }
                if (string.IsNullOrEmpty(versionWarningText))
                {
                    versionWarningText = "Please download the latest update for the game to continue playing!";
                }
                Debug.LogError("Client version " + Application.version + " out of date.");
            }
            else
            {
                incorrectVersionText = I2.Loc.ScriptLocalization.Get("TEXT_NO_INTERNET");
                versionWarningText = I2.Loc.ScriptLocalization.TEXT_NO_SERVER_CHECK_CONNECT;
            }

            _headerTitleText.text = incorrectVersionText;
            _warningText.text = versionWarningText;

            Gradient gradient = _headerTitleText.GetComponent<Gradient>();

            if (gradient != null)
            {
                gradient.enabled = false;
            }

            _headerTitleText.color = Color.red;

            yield break;
        }
        
        // The ban check runs only for a user that has an ObjectId; without one, login goes
        // straight to the server-time fetch.
        if (ParseUser.CurrentUser != null && !string.IsNullOrEmpty(ParseUser.CurrentUser.ObjectId))
        {
            scriptTask = ParseCloud.CallFunctionAsync<bool>("checkBanned", new Dictionary<string, object> { { "matchID", ParseUser.CurrentUser.ObjectId } });
            scriptTask.ContinueWith(task => OnBanChecked(task));
            while (_banConfirmation == false)
            {
                yield return null;
            }

            if (_isBanned == true)
            {
                string bannedHeaderText = I2.Loc.ScriptLocalization.Get("USER_BANNED_TEXT");
                string bannedWarningText = I2.Loc.ScriptLocalization.Get("BANNED_WARNING_TEXT");
                if (string.IsNullOrEmpty(bannedHeaderText))
                {
                    bannedHeaderText = "You Are Banned";
                }
                if (string.IsNullOrEmpty(bannedWarningText))
                {
                    bannedWarningText = "You have been banned! Try again later.";
                }

                // The ban texts are replaced by the connection texts when the network is not
                // verified, because a failed call also counts as banned.
                if (InternetReachabilityVerifier.Instance.status != InternetReachabilityVerifier.Status.NetVerified)
                {
                    bannedHeaderText = I2.Loc.ScriptLocalization.Get("TEXT_NO_INTERNET");
                    bannedWarningText = I2.Loc.ScriptLocalization.TEXT_NO_SERVER_CHECK_CONNECT;
                }

                _headerTitleText.text = bannedHeaderText;
                _warningText.text = bannedWarningText;

                Gradient gradient = _headerTitleText.GetComponent<Gradient>();

                if (gradient != null)
                {
                    gradient.enabled = false;
                }

                _headerTitleText.color = Color.red;

                yield break;
            }
        }        

        bool retrievalComplete = false;

        // Blocks the login until the server-time callback fires; there is no timeout on this wait.
        ServerTime.Get((DateTime serverTime) =>
        {
            retrievalComplete = true;
        });

        while (retrievalComplete == false)
            yield return null;

        PlayerController.Instance.LoadPlayerData();

        // Measured with realtimeSinceStartup, so time scale does not affect the timeout.
        float requestStart = Time.realtimeSinceStartup, requestDuration = 0.0f;

        while (PlayerController.Instance.Player == null && requestDuration <= _timeoutDelay)
        {
            yield return null;
            requestDuration = Time.realtimeSinceStartup - requestStart;
        }

        // The loop exits once the elapsed time passes _timeoutDelay (30 seconds by default); the
        // player is checked again afterwards, after a 3-second message pause.
        if (requestDuration >= _timeoutDelay)
        {
            LogError("Failed to sign in before timeout delay expired.");
            if (_loadingText != null)
            {
                _loadingText.text = "Login Timed Out!";
            }

            yield return new WaitForSeconds(3.0f);
        }

        if (PlayerController.Instance.Player == null)
        {
            // Retries after _retryDelay seconds by starting a fresh copy of this coroutine; this
            // copy then ends.
            if (_retryCount < _retryLimit)
            {
                LogError("Failed to retrieve Player.  Trying again.");

                if (_loadingText != null)
                {
                    _loadingText.text = I2.Loc.ScriptLocalization.TEXT_FAILED_LOGIN_RETRY;
                }

                yield return new WaitForSeconds(_retryDelay);

                PlayerController.Instance.LoadPlayerData();

                StartCoroutine(WaitForServerLogin());
            }
            else
            {
                LogError("Failed to retrieve Player, aborting login.");

                if (_loadingText != null)
                {
                    _loadingText.text = I2.Loc.ScriptLocalization.TEXT_NO_SERVER_CHECK_CONNECT;
                }
            }
        }
        else
        {
            yield return null;

            StartCoroutine(LoadGame());
        }
    }

    private void HandleDataDownloadFailed()
    {
        if (_loadingText != null)
        {
            _loadingText.text = I2.Loc.ScriptLocalization.TEXT_DATA_DOWNLOAD_FAILED;
        }
    }

    /// <summary>
    /// Each call adds to _downloadingCount before its first yield, so a call from StartCoroutine
    /// has counted itself by the time the caller reaches its wait loop.
    /// </summary>
    private IEnumerator DownloadDataFile(string desiredDirectory, DataFileInfo fileInfo)
    {
        _downloadingCount++;
        LogInfo("download file {0} to directory {1}", fileInfo.Filename, desiredDirectory);
        WWW www = new WWW(fileInfo.DownloadURL);
        // Stops polling early as soon as the request reports an error, instead of waiting for
        // isDone.
        while (www != null && !www.isDone)
        {
            if (www.error != null)
            {
                break;
            }

            yield return null;
        }

        // Only a completed, error-free request writes its bytes, overwriting any cached file with
        // the same name.
        if (www != null &&
            www.isDone &&
            www.error == null)
        {
            File.WriteAllBytes(Path.Combine(desiredDirectory, fileInfo.Filename), www.bytes);
            www.Dispose();
            _downloadedCount++;
        }
        else
        {
            // The failure count, not the downloaded count, is what lets the caller's wait loop end
            // when a file fails.
            _downloadFailedCount++;
            HandleDataDownloadFailed();

            Debug.LogErrorFormat("Failed to download '{0}', error: {1}", fileInfo.Filename, string.IsNullOrEmpty(www.error) ? "none" : www.error);
            www.Dispose();
            yield break;
        }
    }

    private IEnumerator CheckForNewDataFiles()
    {
        LogInfo("checking for new data files");

        //Wait until Parse is initialized before trying to download any data files
        while (!ParseInitializer.IsInitialized)
        {
            yield return null;
        }

        // When downloading is on, the Cache directory is made to match the server's file list;
        // when it is off, the directory is removed.
        if (_downloadDataFiles)
        {
            bool queriedFiles = false;
            bool success = false;
            List<DataFileInfo> newestFiles = null;
            // The query result is handed to the main thread before the flags are set, so this
            // coroutine reads newestFiles only after queriedFiles turns true.
            DataFileInfo.Query.FindAsync().ContinueWith(t =>
                                                {
                                                    Dispatcher.QueueOnMainThread(() =>
                                                                                 {
                                                                                     queriedFiles = true;
                                                                                     if (t.Succeeded())
                                                                                     {
                                                                                         newestFiles = t.Result.ToList();
                                                                                         success = true;
                                                                                     }
                                                                                 });
                                                });

            while (!queriedFiles)
                yield return null;

            // A failed query stops the chain here: neither the services nor the login below are
            // started.
            if (!success)
            {
                HandleDataDownloadFailed();
                yield break;
            }

            string desiredDirectory = Path.Combine(Application.persistentDataPath, "Cache");
            DirectoryInfo cacheInfo = new DirectoryInfo(desiredDirectory);
            if (!cacheInfo.Exists)
            {
                LogInfo("creating directory: " + desiredDirectory);
                cacheInfo.Create();
            }

            HashSet<string> knownFiles = new HashSet<string>();
            FileInfo[] existingFilesList = cacheInfo.GetFiles("*");
            Dictionary<string, FileInfo> existingFiles = new Dictionary<string, FileInfo>();

            for (int i = 0; i < existingFilesList.Length; ++i)
            {
                FileInfo fi = existingFilesList[i];
                // Keyed by file name only, so the comparison below matches server records to
                // cached files by name.
                existingFiles.Add(fi.Name, fi);
            }
            
            SHA256Managed sha = new SHA256Managed();

            for (int i = 0; i < newestFiles.Count; ++i)
            {
                DataFileInfo fileInfo = newestFiles[i];
                knownFiles.Add(fileInfo.Filename);

                // Missing files are downloaded; present files are hashed and downloaded again only
                // when their hash differs.
                if (!existingFiles.ContainsKey(fileInfo.Filename))
                {
                    StartCoroutine(DownloadDataFile(desiredDirectory, fileInfo));
                }
                else
                {
                    using (FileStream fs = File.OpenRead(Path.Combine(desiredDirectory, fileInfo.Filename)))
                    {
                        byte[] hash = sha.ComputeHash(fs);
                        // The hash becomes lowercase hex with no separators; bytes AB 01 become
                        // "AB-01", then "AB01", then "ab01", which is compared to fileInfo.Hash.
                        string hashString = BitConverter.ToString(hash).Replace("-", string.Empty);
                        hashString = hashString.ToLower();
                        if (hashString != fileInfo.Hash)
                        {
                            StartCoroutine(DownloadDataFile(desiredDirectory, fileInfo));
                        }
                    }
                }
            }

            // With no downloads started both counts are zero and the loop is skipped; any failure
            // ends the coroutine without starting the login.
            while (_downloadedCount != _downloadingCount)
            {
                if (_downloadFailedCount > 0)
                {
                    HandleDataDownloadFailed();
                    yield break;
                }

                yield return null;
            }

            // Cached files missing from the server list are only logged; they stay on disk.
            for (int i = 0; i < existingFilesList.Length; ++i)
            {
                var fileInfo = existingFilesList[i];
                if (!knownFiles.Contains(fileInfo.Name))
                {
                    LogWarning("unknown data file present: {0}", fileInfo.Name);
                }
            }
            
            LogInfo("finished data file check");
        }
        else
        {
            // Recursive delete, so everything under Cache is removed when downloading is off.
            string desiredDirectory = Path.Combine(Application.persistentDataPath, "Cache");
            DirectoryInfo cacheInfo = new DirectoryInfo(desiredDirectory);
            if (cacheInfo.Exists)
            {
                LogInfo("deleting directory: " + desiredDirectory);
                cacheInfo.Delete(true);
            }

            LogInfo("data file download is turned off, skipping");
        }

        yield return null;

        // Services start only after the data file step has finished, and before the login uses the
        // player and profile systems.
        SoldalioUnityFramework.GetFramework().Initialize();
        AnalyticsManager.Initialize();
        FacebookManager.Initialize(null);
        ProfileManager.Instance.Initialize();

        StartCoroutine(WaitForServerLogin());
    }

    IEnumerator LoadGame()
    {
        AnalyticsManager.StartSession();

        // Without a progress bar, startingProgress stays 1, so the text shows 100%.
        float remainingProgress = 0.0f;
        float startingProgress = 1.0f;
        float currentProgress = 0.0f;

        if (_loadingProgress != null)
        {
            startingProgress = _loadingProgress.value;
            // The scene load fills only what the bar has left: from 0.25 the remaining span is
            // 0.75.
            remainingProgress = Mathf.Clamp01(1.0f - startingProgress);
        }

        if (_loadingText != null)
        {
            _loadingText.text = I2.Loc.ScriptLocalization.TEXT_LOADING_GAME_COLON + (startingProgress * 100.0f).ToString("0") + "%";
        }

        // Loaded additively, so this loader scene stays loaded while the next scene comes in.
        AsyncOperation loadOperation = SceneManager.LoadSceneAsync(_nextSceneName, LoadSceneMode.Additive);

        while (!loadOperation.isDone)
        {
            if (_loadingText != null && _loadingProgress != null)
            {
                // With load progress 0.4 and a start of 0.25, the bar shows 0.25 + 0.75 × 0.4 =
                // 0.55, shown as 55%.
                currentProgress = startingProgress + (remainingProgress * loadOperation.progress);
                _loadingProgress.value = currentProgress;
                _loadingText.text = "Loading Game: " + (currentProgress * 100.0f).ToString("0") + "%";
            }

            yield return null;
        }

        //DO NOT REMOVE; DOES NEEDED INITIALIZATION
        AudioManager.GetManager();
        QuestCharacterManager.GetManager();
        QuestCollectManager.GetManager();
        QuestMasteryManager.GetManager();
        QuestsManager.GetManager();       
        AchievementsManager.GetManager();
        ReplayManager.Instance.Init();

        // Runs after the manager calls above, once the scene load has completed.
        SocialController.Instance.Login(true);

        if (_loadingText != null && _loadingProgress != null)
        {
            _loadingProgress.value = 1.0f;
            _loadingText.text = "Loading Game: 100%";
        }

        // The splash event may already have fired during loading, in which case this loop is
        // skipped.
        while (!_splashSequenceComplete)    //  wait here until the splash sequence has finished playing
        {
            yield return null;
        }

        // Raised only once both the scene load and the splash are done; after a short wait this
        // loader removes itself.
        EventManager.Instance.RaiseEvent("InitialLoadComplete", null);

        yield return new WaitForSeconds(0.1f);

        Destroy(this.gameObject);
    }

    void OnVersionChecked(Task<bool> queryTask)
    {
        bool ok = false;

        // Only a task that completed normally supplies a result; otherwise ok stays false and the
        // version counts as not confirmed.
        if (queryTask.IsCanceled == false && queryTask.IsFaulted == false)
        {
            ok = queryTask.Result;
        }
        else
        {
            // Fault details are logged through the Dispatcher; the result flags below are queued
            // in either case.
            Dispatcher.QueueOnMainThread(() =>
                                         {
                                             if (queryTask.Exception != null)
                                             {
                                                 UnityEngine.Debug.Log("Exception: " + queryTask.Exception.Message);
                                                 for (int i = 0; i < queryTask.Exception.InnerExceptions.Count; i++)
                                                     UnityEngine.Debug.LogError(queryTask.Exception.InnerExceptions[i].ToString());
                                             }
                                         });
        }

        // Both fields are set in one queued action, so the polling loop never sees confirmation
        // without the result.
        Dispatcher.QueueOnMainThread(() =>
                                     {
                                         _versionOk = ok;
                                         _versionConfirmation = true;
                                     });
    }

    private void OnBanChecked(Task<bool> queryTask)
    {
        // Defaults to banned, so a cancelled or faulted call blocks the login.
        bool banned = true;

        if (queryTask.IsCanceled == false && queryTask.IsFaulted == false)
        {
            banned = queryTask.Result;
        }

        Dispatcher.QueueOnMainThread(() =>
                                     {
                                         _isBanned = banned;
                                         _banConfirmation = true;
                                     });
    }

    private void OnSplashSequenceComplete(object sender, Dictionary<string, object> args)
    {
        // Only sets the flag; LoadGame polls it after its own loading work.
        _splashSequenceComplete = true;        
    }
}
