using System.Threading.Tasks;

public static class TaskExtensions
{
    /// <summary>
    /// True when the task ran to completion; a failure is logged.
    /// </summary>
    public static bool Succeeded(this Task task)
    {
        return ParseUtils.Task.Succeeded(task);
    }
}
