/*
 * Converts DateTime values to and from JSON integers counting milliseconds since 1970-01-01, and
 * maps default(DateTime) to 0 in both directions.
 */
using System;
using Soldalio.Framework.Json;

public class DateTimeConverter : JsonConverter
{
    public DateTimeConverter()
    {
    }

    public override bool CanRead
    {
        get { return true; }
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(DateTime);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        long dateAsLong = 0;
        var date = (DateTime)value;
        if (date != default(DateTime))
            dateAsLong = (long)date.Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds;
        writer.WriteValue(dateAsLong);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        DateTime deserializedValue;
        // The unboxing cast needs the token value boxed as a long, so a string or floating-point
        // token throws InvalidCastException.
        var readValue = (long)reader.Value;
        if (readValue != 0)
        {
            deserializedValue = new DateTime(1970, 1, 1);
            deserializedValue = deserializedValue.AddMilliseconds(readValue);
        }
        else
            deserializedValue = default(DateTime);

        return deserializedValue;
    }
}
