using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;
using Parse;

namespace ParseUtils
{
	/// <summary>
	/// Provides helper for Parse SDK
	/// It plays with the non-public API of the Parse Unity SDK
	/// </summary>
	public static class ParseExtensions
    {
        // Parse.ParseClient.ParseCommandRunner.RunCommandAsync(
        //      Parse.Internal.ParseCommand command,
        //      IProgress<ParseUploadProgressEventArgs> uploadProgress = null,
        //      IProgress<ParseDownloadProgressEventArgs> downloadProgress = null,
        //      CancellationToken cancellationToken = default(CancellationToken))
        public static System.Threading.Tasks.Task RunParseCommand(object command, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Getting Parse.ParseClient.ParseCommandRunner
            var commandRunnerProperty = typeof(Parse.ParseClient).GetProperty("ParseCommandRunner", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
            // Static property, so the target is null. If the SDK member name differs, GetProperty
            // returns null and this line throws.
            var commandRunner = commandRunnerProperty.GetValue(null, null);

            // Getting RunCommandAsync
            var runAsyncMethod = commandRunner.GetType().GetMethod(
                "RunCommandAsync"
            );

            // Invoking RunCommandAsync
            return (System.Threading.Tasks.Task)runAsyncMethod.Invoke(commandRunner, new object[] { command, null, null, cancellationToken });
        }

        // new ParseCommand(
        //      relativeUri,
        //      method,
        //      sessionToken,
        //      headers,
        //      data);
        public static object GetParseCommand(
            string relativeUri,
            string method,
            string sessionToken = null,
            IList<KeyValuePair<string, string>> headers = null,
            IDictionary<string, object> data = null)
        {
            // Assembly-qualified name because the type lives in Parse.Unity. Type.GetType returns
            // null when it is not found, and the next line then throws.
            var targetType = Type.GetType("Parse.Internal.ParseCommand, Parse.Unity");

            // Argument order must match the constructor: relativeUri, method, sessionToken,
            // headers, data.
            return Activator.CreateInstance(targetType, new object[] { relativeUri, method, sessionToken, headers, data });
        }

        //
        // Getting private property in C#
        //
        // https://msdn.microsoft.com/en-us/library/ms366786.aspx
        public static string GetSessionToken(this ParseUser user)
        {
            // SessionToken is non-public on ParseUser, hence the NonPublic binding flag.
            var sessionTokenProperty = typeof(ParseUser).GetProperty("SessionToken", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField);

            return (string)sessionTokenProperty.GetValue(user, null);
        }
    }
}
