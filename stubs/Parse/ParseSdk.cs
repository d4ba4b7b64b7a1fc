// Stand-in for the Parse Unity SDK (the client surface the game calls), served by the in-process ParseBackend.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Parse
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ParseClassNameAttribute : Attribute
    {
        public ParseClassNameAttribute(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ParseFieldNameAttribute : Attribute
    {
        public ParseFieldNameAttribute(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; private set; }
    }

    public class ParseObject
    {
        // Backend class name -> registered subclass; the SDK knows _User itself.
        private static readonly ConcurrentDictionary<string, Type> Subclasses = new ConcurrentDictionary<string, Type>(
            new[] { new KeyValuePair<string, Type>("_User", typeof(ParseUser)) });

        internal string ClassName;
        // The stored record: objectId and the fields by their backend names.
        internal JObject Record = new JObject();

        public ParseObject()
        {
            ClassName = GetClassName(GetType());
        }

        public string ObjectId
        {
            get { return (string)Record["objectId"]; }
        }

        public static void RegisterSubclass<T>() where T : ParseObject, new()
        {
            Subclasses[GetClassName(typeof(T))] = typeof(T);
        }

        internal static string GetClassName(Type type)
        {
            var attribute = type.GetCustomAttribute<ParseClassNameAttribute>();
            return attribute != null ? attribute.ClassName : null;
        }

        // A record of an unregistered class becomes a plain ParseObject, as in the SDK, so asking for it as a subclass fails.
        internal static T FromRecord<T>(string className, JObject record) where T : ParseObject
        {
            Type type;
            var parseObject = (ParseObject)Activator.CreateInstance(Subclasses.TryGetValue(className, out type) ? type : typeof(ParseObject), true);
            parseObject.ClassName = className;
            parseObject.Record = record;
            return (T)parseObject;
        }

        protected T GetProperty<T>([CallerMemberName] string propertyName = null)
        {
            var token = Record[GetFieldName(propertyName)];
            return token == null || token.Type == JTokenType.Null ? default(T) : token.ToObject<T>();
        }

        protected void SetProperty<T>(T value, [CallerMemberName] string propertyName = null)
        {
            Record[GetFieldName(propertyName)] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        }

        // The backend name of a property is the one its [ParseFieldName] gives, else the property name.
        private string GetFieldName(string propertyName)
        {
            var property = GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var attribute = property != null ? property.GetCustomAttribute<ParseFieldNameAttribute>() : null;
            return attribute != null ? attribute.FieldName : propertyName;
        }
    }

    public class ParseQuery<T> where T : ParseObject
    {
        private readonly List<KeyValuePair<string, object>> _constraints = new List<KeyValuePair<string, object>>();

        public ParseQuery()
        {
        }

        // Queries are immutable, as in the SDK: each constraint gives a new query.
        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            var query = new ParseQuery<T>();
            query._constraints.AddRange(_constraints);
            query._constraints.Add(new KeyValuePair<string, object>(key, value));
            return query;
        }

        public Task<IEnumerable<T>> FindAsync()
        {
            var className = ParseObject.GetClassName(typeof(T));
            return Task.Run(() => (IEnumerable<T>)ParseBackend.Find(className, _constraints)
                .Select(record => ParseObject.FromRecord<T>(className, record)).ToList());
        }
    }

    [ParseClassName("_User")]
    public class ParseUser : ParseObject
    {
        private static ParseUser _currentUser;

        // The signed-in user; on a new start, the user whose session token the device keeps, if the backend knows it.
        public static ParseUser CurrentUser
        {
            get
            {
                if (_currentUser == null && File.Exists(SessionFile))
                {
                    var record = FindBySessionToken(File.ReadAllText(SessionFile));
                    _currentUser = record != null ? FromRecord<ParseUser>("_User", record) : null;
                }
                return _currentUser;
            }
        }

        private static string SessionFile
        {
            get { return Path.Combine(UnityEngine.Application.persistentDataPath, "ParseSessionToken"); }
        }

        [ParseFieldName("sessionToken")]
        internal string SessionToken
        {
            get { return GetProperty<string>("SessionToken"); }
        }

        public static Task<ParseUser> BecomeAsync(string sessionToken)
        {
            return Task.Run(() =>
            {
                var record = FindBySessionToken(sessionToken);
                if (record == null)
                {
                    // An unknown token throws InvalidOperationException here, while the SDK's
                    // BecomeAsync fails with a ParseException built from the server's
                    // invalid-session reply.
                    throw new InvalidOperationException("invalid session token");
                }
                Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
                File.WriteAllText(SessionFile, sessionToken);
                _currentUser = FromRecord<ParseUser>("_User", record);
                return _currentUser;
            });
        }

        private static JObject FindBySessionToken(string sessionToken)
        {
            return ParseBackend.Find("_User", new[] { new KeyValuePair<string, object>("sessionToken", sessionToken) }).FirstOrDefault();
        }
    }

    public static class ParseCloud
    {
        public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
        {
            return Task.Run(() =>
            {
                var result = ParseBackend.CallFunction(name, parameters ?? new Dictionary<string, object>());
                return result == null ? default(T) : JToken.FromObject(result).ToObject<T>();
            });
        }
    }

    public static class ParseClient
    {
        // Folder of the backend's class files (<ClassName>.json).
        public static string DataFolder { get; set; } =
            Environment.GetEnvironmentVariable("DICERPG_PARSE_DATA") ?? Path.Combine(AppContext.BaseDirectory, "ParseData");

        internal static Internal.ParseCommandRunner ParseCommandRunner { get; } = new Internal.ParseCommandRunner();
    }

    /// <summary>
    /// Empty here; the SDK's progress event args carry a Progress value.
    /// </summary>
    public class ParseUploadProgressEventArgs : EventArgs
    {
    }

    public class ParseDownloadProgressEventArgs : EventArgs
    {
    }
}

namespace Parse.Internal
{
    public class ParseCommand
    {
        // The one command the game sends (anonymous sign-up) needs no session token or headers.
        public ParseCommand(string relativeUri, string method, string sessionToken, IList<KeyValuePair<string, string>> headers, IDictionary<string, object> data)
        {
            // The session token and headers are dropped here and the command has no Headers
            // property, whereas the SDK's command keeps them and sends them with the request.
            RelativeUri = relativeUri;
            Method = method;
            Data = data;
        }

        public string RelativeUri { get; private set; }
        public string Method { get; private set; }
        public IDictionary<string, object> Data { get; private set; }
    }

    internal class ParseCommandRunner
    {
        public Task<Tuple<HttpStatusCode, IDictionary<string, object>>> RunCommandAsync(ParseCommand command,
            IProgress<ParseUploadProgressEventArgs> uploadProgress = null,
            IProgress<ParseDownloadProgressEventArgs> downloadProgress = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The progress reporters are never called here, while the SDK reports upload and
            // download progress through them; the cancellation token only reaches Task.Run, so a
            // command that has already started is not stopped.
            return Task.Run(() => ParseBackend.RunCommand(command), cancellationToken);
        }
    }
}
