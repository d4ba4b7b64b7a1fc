/*
 * Signs up a new anonymous Parse user by POSTing authData with a fresh GUID to the users endpoint
 * through ParseExtensions' reflection helpers. The session token from the raw response is then
 * passed to ParseUser.BecomeAsync on the main thread. A TaskCompletionSource joins both steps, so
 * the returned task ends with the user, or with the cancellation or exception of whichever step
 * stopped.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Parse;

namespace ParseUtils
{
    public class AnonymousUser
    {
        public AnonymousUser()
        {
        }
        
        public static Task<ParseUser> CreateAnonymousUser()
        {
            // Each call generates a new GUID as the anonymous id, so no two calls send the same
            // id.
            var authData = new Dictionary<string, object> { { "anonymous", new Dictionary<string, object> { { "id", Guid.NewGuid().ToString() } } } };

            var command = ParseExtensions.GetParseCommand("users/", method: "POST",
                data: new Dictionary<string, object> { { "authData", authData } });

            var tcs = new TaskCompletionSource<ParseUser>();

            var runTask = ParseExtensions.RunParseCommand(command, CancellationToken.None);

            runTask.ContinueWith(t =>
            {
                if (t.IsCanceled)
                {
                    tcs.SetCanceled();
                }
                else if (t.IsFaulted)
                {
                    tcs.SetException(t.Exception);
                }
                else
                {
                    // RunParseCommand returns a non-generic Task, so its Result, and then that
                    // result's Item2, are read by reflection to reach the response dictionary.
                    var commandResult = t.GetType().GetProperty("Result").GetValue(t, null);

                    var result = commandResult.GetType().GetProperty("Item2").GetValue(commandResult, null) as IDictionary<string, object>;

                    var sessionToken = (string)result["sessionToken"];

                    // BecomeAsync is queued onto the main thread rather than run on the thread
                    // executing this continuation.
                    Dispatcher.QueueOnMainThread(() =>
                        {
                            ParseUser.BecomeAsync(sessionToken).ContinueWith(task =>
                            {
                                if (task.IsCanceled)
                                {
                                    tcs.SetCanceled();
                                }
                                else if (task.IsFaulted)
                                {
                                    tcs.SetException(task.Exception);
                                }
                                else
                                {
                                    tcs.SetResult(task.Result);
                                }
                            });

                        });
                }
            });

            // Returned at once and completed only after both the request and BecomeAsync have
            // finished.
            return tcs.Task;
        }
    }
}
