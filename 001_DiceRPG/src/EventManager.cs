/*
 * Maps event names to handler lists in one lazily created shared instance: Subscribe appends,
 * Unsubscribe removes, and RaiseEvent calls the name's handlers with the caller's sender and args.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Routes named game events to their subscribers, synchronously and in subscription order.
/// </summary>
public class EventManager
{
    private static EventManager _instance;
    private readonly Dictionary<string, List<Action<object, Dictionary<string, object>>>> _handlers = new Dictionary<string, List<Action<object, Dictionary<string, object>>>>();

    public static EventManager Instance
    {
        get { return _instance ?? (_instance = new EventManager()); }
    }

    public void Subscribe(string eventName, Action<object, Dictionary<string, object>> handler)
    {
        List<Action<object, Dictionary<string, object>>> handlers;
        // The first subscription to a name creates its list.
        if (!_handlers.TryGetValue(eventName, out handlers))
        {
            handlers = new List<Action<object, Dictionary<string, object>>>();
            _handlers.Add(eventName, handlers);
        }
        // Nothing checks for duplicates, so a handler subscribed twice runs twice per raise.
        handlers.Add(handler);
    }

    public void Unsubscribe(string eventName, Action<object, Dictionary<string, object>> handler)
    {
        List<Action<object, Dictionary<string, object>>> handlers;
        // List.Remove drops only the first match; unknown names are ignored, and an emptied list
        // stays in the dictionary.
        if (_handlers.TryGetValue(eventName, out handlers)) handlers.Remove(handler);
    }

    public void RaiseEvent(string eventName, object sender, Dictionary<string, object> args = null)
    {
        List<Action<object, Dictionary<string, object>>> handlers;
        // An event nobody subscribed to raises nothing.
        if (!_handlers.TryGetValue(eventName, out handlers)) return;
        // A copy, so a handler may subscribe or unsubscribe while the event runs.
        foreach (Action<object, Dictionary<string, object>> handler in handlers.ToArray())
        {
            // args is null unless the caller passed one; a handler that throws stops the remaining
            // ones.
            handler(sender, args);
        }
    }
}
