using System.Threading.Tasks;
using Soldalio.Framework.Logging;

namespace ParseUtils
{
    public class Task
    {
        public Task()
        {
        }
        
        /// <summary>
        /// If the task succeeded, do an Action on the Unity thread.
        /// Returns true if the task succeeded
        /// </summary>
        public static bool OnSuccess(System.Threading.Tasks.Task task, System.Action onSuccess)
        {
            if (Task.Succeeded(task))
            {
                Dispatcher.QueueOnMainThread(() => onSuccess());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks whether a task succeded without throwing an exception
        /// If it did not, logs an error
        /// </summary>
        public static bool Succeeded(System.Threading.Tasks.Task task)
        {
            if (task.IsCanceled || task.IsFaulted)
            {
                Logger.GetLogger().Error("Parse task failed! Exception: {0}", task.Exception);
                return false;
            }

            return true;
        }
    }
}
