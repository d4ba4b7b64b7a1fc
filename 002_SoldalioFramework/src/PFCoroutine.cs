using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace Soldalio.Framework
{
    /// <summary>
    /// A coroutine whose exceptions are caught: a throwing routine ends, and the exception is kept.
    /// </summary>
    public class PFCoroutine
    {
        private readonly IEnumerator _routine;
        private bool _cancelled;
        private Exception _exception;

        public PFCoroutine(IEnumerator routine)
        {
            _routine = routine;
        }

        /// <summary>
        /// The Unity coroutine that runs Run().
        /// </summary>
        public Coroutine Coroutine { get; set; }

        public bool IsRunning { get; private set; }

        /// <summary>
        /// Stops the routine before its next step.
        /// </summary>
        public void Cancel()
        {
            _cancelled = true;
        }

        /// <summary>
        /// Steps the routine, and the routines it yields, by hand so that their exceptions are caught; other yielded values go to Unity.
        /// </summary>
        public IEnumerator Run()
        {
            IsRunning = true;
            var routines = new Stack<IEnumerator>();
            routines.Push(_routine);

            while (routines.Count > 0 && !_cancelled)
            {
                IEnumerator routine = routines.Peek();
                bool stepped;

                try
                {
                    stepped = routine.MoveNext();
                }
                catch (Exception ex)
                {
                    _exception = ex;
                    Logging.Logger.GetLogger().Error("Coroutine failed! Exception: {0}", ex);
                    break;
                }

                if (!stepped)
                {
                    routines.Pop();
                    continue;
                }

                object current = routine.Current;
                if (current is IEnumerator nested)
                {
                    routines.Push(nested);
                    continue;
                }

                OnYield(current);
                yield return current;
            }

            IsRunning = false;
        }

        /// <summary>
        /// Yieldable wait that ends when the routine ends.
        /// </summary>
        public IEnumerator WaitForCompletion()
        {
            while (IsRunning)
                yield return null;
        }

        protected virtual void OnYield(object value)
        {
        }

        /// <summary>
        /// Rethrows the exception that ended the routine, if any.
        /// </summary>
        protected void ThrowIfFailed()
        {
            if (_exception != null)
                ExceptionDispatchInfo.Capture(_exception).Throw();
        }
    }

    /// <summary>
    /// A PFCoroutine with a result: the last value of type T that the routine yields.
    /// </summary>
    public class PFCoroutine<T> : PFCoroutine
    {
        private T _result;

        public PFCoroutine(IEnumerator routine) : base(routine)
        {
        }

        /// <summary>
        /// The result; reading it rethrows the exception that ended the routine.
        /// </summary>
        public T Result
        {
            get
            {
                ThrowIfFailed();
                return _result;
            }
        }

        protected override void OnYield(object value)
        {
            if (value is T result)
                _result = result;
        }
    }
}
