global using JsonConvert = Newtonsoft.Json.JsonConvert;
global using JsonConstructorAttribute = Newtonsoft.Json.JsonConstructorAttribute;

namespace Soldalio.Framework.Json
{
    // The framework's files import this namespace; Json.NET serves its names through the aliases above.
    internal static class JsonNamespace
    {
    }
}
