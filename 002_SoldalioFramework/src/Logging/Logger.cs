using UnityEngine;

namespace Soldalio.Framework.Logging
{
    /// <summary>
    /// Logger for code that is not a LoggerBehaviour.
    /// </summary>
    public sealed class Logger
    {
        private static readonly Logger _logger = new Logger();

        private Logger()
        {
        }

        public static Logger GetLogger()
        {
            return _logger;
        }

        public void Error(string format, params object[] args)
        {
            Debug.LogError(Format(format, args));
        }

        /// <summary>
        /// Formats a message; without arguments the text is kept as written (it may hold braces).
        /// </summary>
        internal static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
