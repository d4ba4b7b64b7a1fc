/*
 * Loads game variable definitions from the path in the configuration settings when the service
 * starts, then answers raw value lookups by ID, falling back to a value the caller supplies when
 * no definition exists.
 */
using Soldalio.Framework.ConfigurationSystem;
using Soldalio.Framework.ServicesSystem;

namespace Soldalio.Framework.GameVariablesSystem
{
    internal class GameVariablesService : BaseDefinitionsService<GameVariableDefinition>, IGameVariablesService
    {
        protected override void OnInitialize()
        {
            string gameVariablesDefinitionsPath = ConfigurationManager.GetManager().Settings.GameVariableDefinitionsPath;

            // With no path configured nothing is loaded, so every later GetDefinition call logs an
            // error and returns null.
            if (!string.IsNullOrEmpty(gameVariablesDefinitionsPath))
                LoadDefinitionsMap(gameVariablesDefinitionsPath, ConfigurationManager.GetManager().Settings.GameVariableDefinitionsDirectDownload);
            else
                LogError("No game variables definition path configured! Game variables will be unavailable!");
        }

        public object GetRawValue(int id, object defaultValue)
        {
            GameVariableDefinition gameVariableDefinition = GetDefinition(id);
            object gameVariableValue = defaultValue;

            // A found definition's Value is returned even when that Value is null; the caller's
            // default is used only when no definition exists.
            if (gameVariableDefinition != null)
                gameVariableValue = gameVariableDefinition.Value;

            return gameVariableValue;
        }
    }
}
