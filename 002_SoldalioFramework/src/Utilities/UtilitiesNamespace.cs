namespace Soldalio.Framework.Utilities
{
    // The purchase services import this namespace; nothing is used from it yet.
    internal static class UtilitiesNamespace
    {
    }
}
