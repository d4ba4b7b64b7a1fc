using System.Collections;
using Soldalio.Framework.GameVariablesSystem;
using Soldalio.Framework.Logging;

namespace Soldalio.Framework
{
    /// <summary>
    /// Base behaviour of the framework's and the game's components: exception-safe coroutines and game variables.
    /// </summary>
    public class PFBehaviour : LoggerBehaviour
    {
        /// <summary>
        /// The framework's game variables.
        /// </summary>
        protected IGameVariablesService GameVariables
        {
            get { return SoldalioUnityFramework.GetFramework().GameVariables; }
        }

        /// <summary>
        /// Runs a routine on this behaviour; an exception ends it and is kept in the returned PFCoroutine.
        /// </summary>
        public PFCoroutine StartPFCoroutine(IEnumerator routine)
        {
            PFCoroutine coroutine = new PFCoroutine(routine);
            coroutine.Coroutine = StartCoroutine(coroutine.Run());
            return coroutine;
        }

        /// <summary>
        /// Runs a routine on this behaviour; its Result is the last value of type T that the routine yields.
        /// </summary>
        public PFCoroutine<T> StartPFCoroutine<T>(IEnumerator routine)
        {
            PFCoroutine<T> coroutine = new PFCoroutine<T>(routine);
            coroutine.Coroutine = StartCoroutine(coroutine.Run());
            return coroutine;
        }
    }
}
