/*
 * Declares an internal contract with one Initialize method for setting up an object.
 */
namespace Soldalio.Framework.ServicesSystem
{
    internal interface IService
    {
        void Initialize();
    }
}
