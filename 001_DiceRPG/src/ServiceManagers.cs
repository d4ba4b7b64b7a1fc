using System;
using Soldalio.Framework;
using Soldalio.Framework.AnalyticsSystem;
using UnityEngine;

/// <summary>
/// Reports the game's sessions through the framework's analytics service.
/// </summary>
public static class AnalyticsManager
{
    private static IAnalyticsService _analytics;

    public static void Initialize()
    {
        _analytics = SoldalioUnityFramework.GetFramework().Analytics;
    }

    public static void StartSession()
    {
        _analytics.ReportSessionStart("SessionStart");
    }
}

/// <summary>
/// The Facebook SDK is not part of this build: initializing completes at once.
/// </summary>
public static class FacebookManager
{
    public static void Initialize(Action onInitialized)
    {
        if (onInitialized != null) onInitialized();
    }
}

/// <summary>
/// The platform's social sign-in (leaderboards, achievements) is not part of this build.
/// </summary>
public class SocialController
{
    private static SocialController _instance;

    public static SocialController Instance
    {
        get { return _instance ?? (_instance = new SocialController()); }
    }

    public void Login(bool silent)
    {
        Debug.Log("Social sign-in is not available in this build.");
    }
}

/// <summary>
/// The player's social profile; nothing to set up in this build.
/// </summary>
public class ProfileManager
{
    private static ProfileManager _instance;

    public static ProfileManager Instance
    {
        get { return _instance ?? (_instance = new ProfileManager()); }
    }

    public void Initialize()
    {
    }
}

/// <summary>
/// Battle replays; nothing to set up in this build.
/// </summary>
public class ReplayManager
{
    private static ReplayManager _instance;

    public static ReplayManager Instance
    {
        get { return _instance ?? (_instance = new ReplayManager()); }
    }

    public void Init()
    {
    }
}

/// <summary>
/// The game's audio; the loader creates it early.
/// </summary>
public class AudioManager : PFBehaviour
{
    public static AudioManager GetManager()
    {
        return DRPGManagersContainer.GetContainer().GetContainerComponent<AudioManager>();
    }
}
