// Stand-in for the InternetReachabilityVerifier plugin: reports the engine stand-in's Application.internetReachability.
using UnityEngine;

public class InternetReachabilityVerifier
{
    public enum Status
    {
        NetVerified,
        NetLost
    }

    private static readonly InternetReachabilityVerifier _instance = new InternetReachabilityVerifier();

    private InternetReachabilityVerifier()
    {
    }

    public static InternetReachabilityVerifier Instance
    {
        get { return _instance; }
    }

    public Status status
    {
        // The plugin confirms with a test download; this reports reachability only.
        get { return Application.internetReachability != NetworkReachability.NotReachable ? Status.NetVerified : Status.NetLost; }
    }
}
