// Stand-in for the game's Parse backend (its server, stored classes and cloud code), run in process.
//
// Data: one file per class in ParseClient.DataFolder, <ClassName>.json, a JSON array of records, each with "objectId"
// and the fields by their backend names. The cloud functions read:
//   Config.json            one record: "minimumClientVersion" (dotted, e.g. "1.0.0"), "bannedUserIds" (array of user ids)
//   GuardianEncounter.json "OwnerID" (user id), "OwnerName", "Rating" (int), "Level" (int), "EnemyIDs" (enemy ids)
//   _User.json             "objectId", "authData" {"anonymous": {"id"}}, "sessionToken"
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Parse.Internal;

namespace Parse
{
    internal static class ParseBackend
    {
        private const int EloMatchRange = 500;
        private static readonly object FileLock = new object();

        private static string ClassFile(string className)
        {
            return Path.Combine(ParseClient.DataFolder, className + ".json");
        }

        private static List<JObject> Load(string className)
        {
            var path = ClassFile(className);
            return File.Exists(path) ? JArray.Parse(File.ReadAllText(path)).Cast<JObject>().ToList() : new List<JObject>();
        }

        private static void Write(string className, List<JObject> records)
        {
            Directory.CreateDirectory(ParseClient.DataFolder);
            File.WriteAllText(ClassFile(className), new JArray(records).ToString(Formatting.Indented));
        }

        internal static List<JObject> Find(string className, IEnumerable<KeyValuePair<string, object>> constraints)
        {
            lock (FileLock)
            {
                return Load(className).Where(record => constraints.All(constraint =>
                    JToken.DeepEquals(record[constraint.Key], constraint.Value == null ? JValue.CreateNull() : JToken.FromObject(constraint.Value)))).ToList();
            }
        }

        private static string NewObjectId()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        // Serves "users" POST with authData {anonymous: {id}}: signs up that anonymous user, or logs in the one it already is.
        internal static Tuple<HttpStatusCode, IDictionary<string, object>> RunCommand(ParseCommand command)
        {
            var authData = command.Data != null && command.Data.ContainsKey("authData") ? JToken.FromObject(command.Data["authData"]) : null;
            var anonymousId = authData != null ? (string)authData.SelectToken("anonymous.id") : null;
            // Only an anonymous sign-up or log-in is served, and every other command gets 404
            // here. A Parse server also serves class queries, saves and username sign-ups.
            if (command.RelativeUri.Trim('/') != "users" || command.Method != "POST" || anonymousId == null)
            {
                return Tuple.Create(HttpStatusCode.NotFound, (IDictionary<string, object>)new Dictionary<string, object> { { "error", "unknown command" } });
            }

            lock (FileLock)
            {
                var users = Load("_User");
                var user = users.FirstOrDefault(record => (string)record.SelectToken("authData.anonymous.id") == anonymousId);
                var status = HttpStatusCode.OK;
                if (user == null)
                {
                    user = new JObject
                    {
                        { "objectId", NewObjectId() },
                        { "authData", new JObject { { "anonymous", new JObject { { "id", anonymousId } } } } },
                        { "sessionToken", "r:" + Guid.NewGuid().ToString("N") }
                    };
                    users.Add(user);
                    Write("_User", users);
                    status = HttpStatusCode.Created;
                }
                // The reply holds just objectId and sessionToken, whereas a Parse server's sign-up
                // reply also carries createdAt.
                return Tuple.Create(status, (IDictionary<string, object>)new Dictionary<string, object>
                {
                    { "objectId", (string)user["objectId"] },
                    { "sessionToken", (string)user["sessionToken"] }
                });
            }
        }

        internal static object CallFunction(string name, IDictionary<string, object> parameters)
        {
            switch (name)
            {
                case "checkVersion":
                    var minimumVersion = (string)Config()["minimumClientVersion"] ?? "0";
                    return CompareVersions((string)parameters["version"], minimumVersion) >= 0;
                case "checkBanned":
                    var banned = Config()["bannedUserIds"];
                    return banned != null && banned.Values<string>().Contains((string)parameters["matchID"]);
                case "getServerTime":
                    return DateTime.UtcNow;
                case "findEloMatch":
                    var elo = Convert.ToInt32(parameters["elo"]);
                    var currentUser = ParseUser.CurrentUser;
                    var callerId = currentUser != null ? currentUser.ObjectId : null;
                    return Find("GuardianEncounter", new KeyValuePair<string, object>[0])
                        .Where(guardian => (string)guardian["OwnerID"] != callerId && Math.Abs((int)guardian["Rating"] - elo) <= EloMatchRange)
                        .OrderBy(guardian => Math.Abs((int)guardian["Rating"] - elo))
                        .FirstOrDefault();
                case "findGuardianMatch":
                case "retrieveGuardianInfo":
                    return Find("GuardianEncounter", new[] { new KeyValuePair<string, object>("OwnerID", parameters["ownerId"]) }).FirstOrDefault();
                default:
                    throw new InvalidOperationException("Invalid function: " + name);
            }
        }

        private static JObject Config()
        {
            return Find("Config", new KeyValuePair<string, object>[0]).FirstOrDefault() ?? new JObject();
        }

        // Dotted versions compare part by part as numbers; a missing part counts as 0.
        private static int CompareVersions(string left, string right)
        {
            var leftParts = left.Split('.').Select(int.Parse).ToArray();
            var rightParts = right.Split('.').Select(int.Parse).ToArray();
            for (int i = 0; i < Math.Max(leftParts.Length, rightParts.Length); i++)
            {
                var difference = (i < leftParts.Length ? leftParts[i] : 0).CompareTo(i < rightParts.Length ? rightParts[i] : 0);
                if (difference != 0)
                {
                    return difference;
                }
            }
            return 0;
        }
    }
}
