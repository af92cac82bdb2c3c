using Newtonsoft.Json;
using System;

namespace com.quasato.sdk4csharp.util
{
    /// <summary>
    /// Reads and writes dates as microseconds since 1970-01-01 UTC (1000000 is one second);
    /// dates read are local times.
    /// </summary>
    public class MicrosecondEpochConverter : JsonConverter
    {
        /// <summary>
        /// Marked Utc so that ToLocalTime and the subtraction in WriteJson treat it as UTC.
        /// </summary>
        private static readonly DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime) || objectType == typeof(DateTime?);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Null:
                    return null;
                case JsonToken.Integer:
                    // A DateTime tick is 100 ns, so microseconds times 10 gives ticks. For
                    // example, 1500000 becomes 15000000 ticks, 1.5 s after the epoch, then
                    // converted to local time.
                    return EPOCH.AddTicks(Convert.ToInt64(reader.Value) * 10).ToLocalTime();
                case JsonToken.Date:
                    // A token the reader has already parsed as a date is returned as it is,
                    // keeping its own kind.
                    return (DateTime)reader.Value;
                default:
                    // Any other token, such as a date string the reader left as text, goes through
                    // DateTime.Parse with the current culture.
                    return DateTime.Parse(reader.Value.ToString());
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Local and Unspecified values are turned to UTC first. Dividing ticks by 10 drops
            // anything below a microsecond, so 1.5 s after the epoch writes 1500000.
            writer.WriteValue((((DateTime)value).ToUniversalTime() - EPOCH).Ticks / 10);
        }
    }
}
