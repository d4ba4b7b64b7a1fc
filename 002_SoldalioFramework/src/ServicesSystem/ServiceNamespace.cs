namespace Soldalio.Framework.Service
{
    // The game imports this namespace; nothing is used from it yet.
    internal static class ServiceNamespace
    {
    }
}
