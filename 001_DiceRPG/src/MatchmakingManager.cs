/*
 * Asks cloud functions for a PvP opponent, found either by Elo rating or by owner id, or for a
 * player's guardian encounter, and hands the outcome to a callback the caller supplies. Each
 * public method checks its callback, builds a one-entry argument dictionary and starts
 * ParseCloud.CallFunctionAsync typed as GuardianEncounter. A continuation then passes the finished
 * task to one of two private handlers. The handlers log failures, convert the result to the
 * callback's type and queue the callback through Dispatcher, so callers receive null rather than
 * an exception when the call fails, is cancelled or finds nothing.
 */
using DiceRPG.ServiceModel.Services;
using Soldalio.Framework.Service;
using Soldalio.Framework.Json;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Services.Types.Battle;
using DiceRPG.ServiceModel.Services.Types.TeamShareData;
using DiceRPG.ServiceModel.Services.Types.ShopItems;
using System.Collections.Generic;
using System.Threading.Tasks;
using DiceRPG.ServiceModel.Requests.Quests;
using DiceRPG.ServiceModel.Responses;

using Parse;
using System;
using Soldalio.Framework.Logging;

public class MatchmakingManager
{
	public MatchmakingManager()
	{
	}

	/// <summary>
	/// Sends the rating under the key elo to findEloMatch. The callback receives a PvPEncounter
	/// built from the returned guardian, or null. The method returns at once, before the query
	/// completes.
	/// </summary>
	public static void FindMatch(int playerElo, Action<PvPEncounter> matchCallback)
	{
        // Checked before the query starts so the caller sees the error immediately; otherwise the
        // handler's own null check would quietly drop the result.
        if (matchCallback == null)
            throw new ArgumentNullException("matchCallback");

        // submit the query
        string query = "findEloMatch";
        var request = new Dictionary<string, object>();
        request.Add("elo", playerElo);

        ParseCloud.CallFunctionAsync<GuardianEncounter>(query, request)
        .ContinueWith(t =>
        {
            ProcessMatchQueryResult(t, matchCallback);
        });
	}

    /// <summary>
    /// Same flow as the Elo overload, but looks up the opponent by owner id through
    /// findGuardianMatch.
    /// </summary>
    public static void FindMatch(string playerID, Action<PvPEncounter> matchCallback)
    {
        if (matchCallback == null)
            throw new ArgumentNullException("matchCallback");

        // submit the query
        string query = "findGuardianMatch";
        var request = new Dictionary<string, object>();
        request.Add("ownerId", playerID);

        ParseCloud.CallFunctionAsync<GuardianEncounter>(query, request)
        .ContinueWith(t =>
        {
            ProcessMatchQueryResult(t, matchCallback);
        });
    }

    /// <summary>
    /// Fetches the guardian encounter stored for an owner id. Unlike FindMatch, the callback gets
    /// the GuardianEncounter itself, not a PvPEncounter.
    /// </summary>
    public static void GetGuardianEncounterInfo(string playerID, Action<GuardianEncounter> encounterCallback)
    {
        if (encounterCallback == null)
            throw new ArgumentNullException("encounterCallback");

        // submit the query
        string query = "retrieveGuardianInfo";
        var request = new Dictionary<string, object>();
        request.Add("ownerId", playerID);

        ParseCloud.CallFunctionAsync<GuardianEncounter>(query, request)
        .ContinueWith(t =>
        {
            ProcessInfoQuery(t, encounterCallback);
        });
    }

    /// <summary>
    /// Does nothing if either argument is null. Otherwise the callback runs exactly once, receiving
    /// the encounter, or null when the task faulted, was cancelled or returned no result.
    /// </summary>
    private static void ProcessInfoQuery(Task<GuardianEncounter> queryTask, Action<GuardianEncounter> encounterCallback)
    {
        if (queryTask != null && encounterCallback != null)
        {
            GuardianEncounter encounter = null;
            // Result is read only after this check, because reading Result on a faulted or
            // cancelled task throws instead of returning a value.
            if (queryTask.IsFaulted || queryTask.IsCanceled)
            {
                Logger.GetLogger().Error("MatchmakingManager - Guardian encounter retrieval failed! Error: {0}", queryTask.Exception);
            }
            else
            {
                if (queryTask.Result == null)
                {
                    Logger.GetLogger().Error("MatchmakingManager - Guardian encounter retrieval failed! No match found. Error?: {0}", queryTask.Exception);
                }
                else
                {
                    if (queryTask.Result != null)
                    {
                        encounter = queryTask.Result;
                    }
                }
            }

            // run the callback on the main thread
            Dispatcher.QueueOnMainThread(() =>
            {
                encounterCallback(encounter);
            });
        }
    }

	/// <summary>
	/// Mirrors ProcessInfoQuery but wraps a non-null result in a new PvPEncounter, so both
	/// FindMatch overloads deliver the same type.
	/// </summary>
	private static void ProcessMatchQueryResult(Task<GuardianEncounter> queryTask, Action<PvPEncounter> matchCallback)
	{
        if (queryTask != null && matchCallback != null)
        {
            PvPEncounter encounter = null;
            if (queryTask.IsFaulted || queryTask.IsCanceled)
            {
                Logger.GetLogger().Error("MatchmakingManager - Guardian encounter retrieval failed! Error: {0}", queryTask.Exception);
            }
            else
            {
                if (queryTask.Result == null)
                {
                    Logger.GetLogger().Error("MatchmakingManager - Guardian encounter retrieval failed! No match found. Error?: {0}", queryTask.Exception);
                }
                else
                {
                    if (queryTask.Result != null)
                    {
                        encounter = new PvPEncounter(queryTask.Result);
                    }
                }
            }

            // run the callback on the main thread
            Dispatcher.QueueOnMainThread(() =>
            {
                matchCallback(encounter);
            });
        }
	}
}
