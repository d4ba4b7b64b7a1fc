using System;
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
        /// Formats a message; a format that does not match its arguments is kept as written, with the arguments appended.
        /// </summary>
        internal static string Format(string format, object[] args)
        {
            if (args == null || args.Length == 0)
                return format;

            try
            {
                return string.Format(format, args);
            }
            catch (FormatException)
            {
                return format + " " + string.Join(", ", args);
            }
        }
    }
}
