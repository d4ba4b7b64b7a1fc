using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs work queued from other threads on the main thread, in the frame loop. Initialize must run
/// on the main thread first (the loader does it on waking).
/// </summary>
public class Dispatcher : MonoBehaviour
{
    private static readonly object _lock = new object();
    private static readonly Queue<Action> _queue = new Queue<Action>();
    private static Dispatcher _instance;

    public static void Initialize()
    {
        if (_instance != null) return;
        GameObject gameObject = new GameObject("Dispatcher");
        DontDestroyOnLoad(gameObject);
        _instance = gameObject.AddComponent<Dispatcher>();
    }

    public static void QueueOnMainThread(Action action)
    {
        lock (_lock)
        {
            _queue.Enqueue(action);
        }
    }

    private void Update()
    {
        while (true)
        {
            Action action;
            lock (_lock)
            {
                if (_queue.Count == 0) return;
                action = _queue.Dequeue();
            }
            action();
        }
    }
}
