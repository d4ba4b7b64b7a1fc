namespace Soldalio.Framework.PlatformSystem
{
    // SoldalioUnityFramework imports this namespace; nothing is used from it yet.
    internal static class PlatformSystemNamespace
    {
    }
}
