using Soldalio.Framework.DefinitionsSystem;

namespace Soldalio.Framework.ServicesSystem
{
    /// <summary>
    /// A framework service that serves definitions: a DefinitionManager that the framework initializes once through OnInitialize.
    /// </summary>
    public abstract class BaseDefinitionsService<TDefinition> : DefinitionManager<TDefinition>, IService where TDefinition : Definition
    {
        void IService.Initialize()
        {
            OnInitialize();
        }

        protected abstract void OnInitialize();
    }
}
