namespace Soldalio.Framework.ServicesSystem
{
    /// <summary>
    /// A framework service: a behaviour that the framework initializes once through OnInitialize.
    /// </summary>
    public abstract class BaseService : PFBehaviour, IService
    {
        void IService.Initialize()
        {
            OnInitialize();
        }

        protected abstract void OnInitialize();
    }
}
