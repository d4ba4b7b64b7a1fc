/*
 * Subscribes handlers on the shared EventManager and records each name and handler pair, so its
 * owner can later remove exactly the subscriptions it made.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Remembers the EventManager subscriptions made through it, so they can be dropped by name or all
/// at once.
/// </summary>
public class EventSubscriptions
{
    private readonly List<KeyValuePair<string, Action<object, Dictionary<string, object>>>> _subscriptions = new List<KeyValuePair<string, Action<object, Dictionary<string, object>>>>();

    public void Subscribe(string eventName, Action<object, Dictionary<string, object>> handler)
    {
        EventManager.Instance.Subscribe(eventName, handler);
        // Pairs are kept in order, duplicates included, so each handler is later unsubscribed once
        // for every time it was added.
        _subscriptions.Add(new KeyValuePair<string, Action<object, Dictionary<string, object>>>(eventName, handler));
    }

    public void Unsubscribe(string eventName)
    {
        // FindAll returns a copy, and the recorded pairs are only removed after the loop.
        foreach (var subscription in _subscriptions.FindAll(s => s.Key == eventName))
        {
            EventManager.Instance.Unsubscribe(subscription.Key, subscription.Value);
        }
        _subscriptions.RemoveAll(s => s.Key == eventName);
    }

    public void UnsubscribeAll()
    {
        foreach (var subscription in _subscriptions)
        {
            EventManager.Instance.Unsubscribe(subscription.Key, subscription.Value);
        }
        _subscriptions.Clear();
    }
}
