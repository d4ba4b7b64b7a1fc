namespace Soldalio.Framework.GameVariablesSystem
{
    /// <summary>
    /// Lookup of tuning values by numeric id.
    /// </summary>
    public interface IGameVariablesService
    {
        /// <summary>
        /// Gets a variable that has no defined upper and lower bounds.
        /// </summary>
        /// <returns>The variable.</returns>
        /// <param name="id">The ID of the variable to get.</param>
        /// <param name="defaultValue">Default value to return if the variable does not exist.</param>
        object GetRawValue(int id, object defaultValue);
    }
}
