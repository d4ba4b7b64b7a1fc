// Engine stand-in: Unity's coroutines and yield instructions, AsyncOperation and SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        public float progress { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal bool _done;
        internal Func<bool> _waitUntil;
        internal int _lastFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> _running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            Coroutine coroutine = new Coroutine(owner, routine);
            Step(coroutine);
            if (!coroutine._done)
            {
                _running.Add(coroutine);
            }
            return coroutine;
        }

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in _running)
            {
                if (coroutine._owner == (object)owner)
                {
                    coroutine._done = true;
                }
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine coroutine in _running)
            {
                coroutine._done = true;
            }
            _running.Clear();
        }

        // Resumes every coroutine whose wait is over (one that already ran this frame waits for the next).
        internal static void RunFrame()
        {
            foreach (Coroutine coroutine in _running.ToArray())
            {
                if (!coroutine._done && coroutine._lastFrame != Engine.FrameCount && (coroutine._waitUntil == null || coroutine._waitUntil()))
                {
                    Step(coroutine);
                }
            }
            _running.RemoveAll(coroutine => coroutine._done);
        }

        // Runs the routine to its next yield and records what it waits for.
        private static void Step(Coroutine coroutine)
        {
            coroutine._lastFrame = Engine.FrameCount;
            coroutine._waitUntil = null;
            while (!coroutine._done)
            {
                IEnumerator routine = coroutine._stack.Peek();
                bool moved;
                try
                {
                    moved = routine.MoveNext();
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                    coroutine._done = true;
                    return;
                }
                if (!moved)
                {
                    coroutine._stack.Pop();
                    coroutine._done = coroutine._stack.Count == 0;
                    continue;
                }
                switch (routine.Current)
                {
                    case IEnumerator nested:
                        coroutine._stack.Push(nested);
                        continue;
                    case WaitForSeconds wait:
                        // The wait counts real time here, while Unity's WaitForSeconds counts
                        // scaled game time and stretches with Time.timeScale.
                        float until = Time.realtimeSinceStartup + wait._seconds;
                        coroutine._waitUntil = () => Time.realtimeSinceStartup >= until;
                        return;
                    case Coroutine other:
                        coroutine._waitUntil = () => other._done;
                        return;
                    case WWW www:
                        coroutine._waitUntil = () => www.isDone;
                        return;
                    case AsyncOperation operation:
                        coroutine._waitUntil = () => operation.isDone;
                        return;
                    default:
                        return;
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    // Scenes are not written: a load completes empty one frame after it is asked for.
    public static class SceneManager
    {
        private static readonly List<(AsyncOperation Operation, int Frame)> _loads = new List<(AsyncOperation, int)>();

        /// <summary>
        /// The scene name and mode are ignored here, while Unity's LoadSceneAsync loads that scene
        /// and, under Single, unloads the scenes already open.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation operation = new AsyncOperation();
            _loads.Add((operation, Engine.FrameCount + 1));
            return operation;
        }

        internal static void RunFrame()
        {
            foreach ((AsyncOperation operation, int frame) in _loads.ToArray())
            {
                if (frame <= Engine.FrameCount)
                {
                    operation.progress = 1f;
                    operation.isDone = true;
                    _loads.Remove((operation, frame));
                }
            }
        }

        internal static void Clear() => _loads.Clear();
    }
}
