using System;
using System.Collections.Generic;
using Parse;

/// <summary>
/// The backend's clock, asked through the cloud function getServerTime.
/// </summary>
public static class ServerTime
{
    /// <summary>
    /// The callback runs on the main thread; a failed request is logged and does not call it.
    /// </summary>
    public static void Get(Action<DateTime> callback)
    {
        ParseCloud.CallFunctionAsync<DateTime>("getServerTime", new Dictionary<string, object>())
            .ContinueWith(task => ParseUtils.Task.OnSuccess(task, () => callback(task.Result)));
    }
}
