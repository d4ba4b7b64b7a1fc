// The framework's Json names, served by Newtonsoft.Json (global aliases, per assembly).
global using JsonConvert = Newtonsoft.Json.JsonConvert;
global using JsonConverter = Newtonsoft.Json.JsonConverter;
global using JsonWriter = Newtonsoft.Json.JsonWriter;
global using JsonReader = Newtonsoft.Json.JsonReader;
global using JsonSerializer = Newtonsoft.Json.JsonSerializer;
global using JsonIgnoreAttribute = Newtonsoft.Json.JsonIgnoreAttribute;
global using JsonPropertyAttribute = Newtonsoft.Json.JsonPropertyAttribute;
global using JsonConstructorAttribute = Newtonsoft.Json.JsonConstructorAttribute;
