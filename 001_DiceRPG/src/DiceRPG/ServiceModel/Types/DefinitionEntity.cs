/*
 * Looks up a definition of type T by DefinitionId through DefinitionManager on first access and
 * keeps the result. A null result is not cached, so the lookup is tried again on the next access.
 */
using DiceRPG.ServiceModel.Types.Definition;
using Soldalio.Framework.Json;

namespace DiceRPG.ServiceModel.Types
{
    public abstract class DefinitionEntity<T> where T : class
    {
        protected T _definition;

        public DefinitionEntity(string definitionId)
        { DefinitionId = definitionId; }

        public string DefinitionId { get; protected set; }

        [JsonIgnore]
        public virtual T Definition
        {
            get
            {
                if (_definition == null)
                    _definition = DefinitionManager.GetDefinition<T>(DefinitionId);

                return _definition;
            }
        }
    }
}
