/*
 * Passes Unity's Awake and Start messages on to virtual hooks, and wraps Debug logging in four
 * level helpers that share Logger.Format with the plain Logger.
 */
using UnityEngine;

namespace Soldalio.Framework.Logging
{
    /// <summary>
    /// A MonoBehaviour with logging helpers; Unity's Awake and Start reach subclasses as OnAwake and OnStart.
    /// </summary>
    public class LoggerBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Unity calls this private method by its name; subclasses override OnAwake and OnStart
        /// instead.
        /// </summary>
        private void Awake()
        {
            OnAwake();
        }

        private void Start()
        {
            OnStart();
        }

        protected virtual void OnAwake()
        {
        }

        protected virtual void OnStart()
        {
        }

        protected void LogDebug(string format, params object[] args)
        {
            // LogDebug and LogInfo both write through Debug.Log, so the console shows them at the
            // same level.
            Debug.Log(Logger.Format(format, args));
        }

        protected void LogInfo(string format, params object[] args)
        {
            Debug.Log(Logger.Format(format, args));
        }

        protected void LogWarning(string format, params object[] args)
        {
            Debug.LogWarning(Logger.Format(format, args));
        }

        protected void LogError(string format, params object[] args)
        {
            Debug.LogError(Logger.Format(format, args));
        }
    }
}
