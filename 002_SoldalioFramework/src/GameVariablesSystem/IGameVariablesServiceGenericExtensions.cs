/*
 * Turns a raw game variable value into the caller's type, returning the default whenever the value
 * is missing or cannot be converted.
 */
using System;

namespace Soldalio.Framework.GameVariablesSystem
{
    /// <summary>
    /// Variables Service Generic leveraging Extension Methods
    /// </summary>
    public static class IGameVariablesServiceGenericExtensions
    {
        public static T GetValueOrDefault<T>(this IGameVariablesService service, int id)
        {
            return service.GetValueOrDefault<T>(id, default(T));
        }

        public static T GetValueOrDefault<T>(this IGameVariablesService service, int id, T defaultValue)
        {
            object rawValue = service.GetRawValue(id, defaultValue);
            T realized = defaultValue;

            try
            {
                if (rawValue != null)
                {
                    // Nullable targets convert to their underlying type, and enums convert through
                    // their underlying integral type first; for example a stored 2L read as int
                    // becomes 2 through Convert.ChangeType.
                    Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);

                    if (type.IsEnum)
                        realized = (T)Convert.ChangeType(rawValue, Enum.GetUnderlyingType(type));
                    else if (rawValue is IConvertible)
                        realized = (T)Convert.ChangeType(rawValue, type);
                    else
                        realized = (T)rawValue;
                }
            } 
            catch
            {
                // A failed conversion, such as the string "abc" read as int, throws inside the try
                // and yields defaultValue instead.
                realized = defaultValue;
            }

            return realized;
        }
    }
}
