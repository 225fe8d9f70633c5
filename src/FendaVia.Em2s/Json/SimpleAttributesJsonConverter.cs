using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace FendaVia.Em2s.Json
{
    /// <summary>
    /// Writes <see cref="SimpleAttributes"/> as a JSON object and reads it back.
    /// </summary>
    public sealed class SimpleAttributesJsonConverter : JsonConverter<SimpleAttributes>
    {
        /// <summary>
        /// Reads the attributes from a JSON object.
        /// </summary>
        public override SimpleAttributes Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            SimpleAttributes attributes = new SimpleAttributes();

            while (reader.Read() && reader.TokenType == JsonTokenType.PropertyName)
            {
                string name = reader.GetString();
                reader.Read();
                attributes[name] = reader.TokenType switch
                {
                    JsonTokenType.String => reader.GetString(),
                    JsonTokenType.Number => reader.GetDouble(),
                    JsonTokenType.True or JsonTokenType.False => reader.GetBoolean(),
                    _ => null,
                };
            }

            return attributes;
        }

        /// <summary>
        /// Writes the attributes as a JSON object.
        /// </summary>
        public override void Write(Utf8JsonWriter writer, SimpleAttributes value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();

            foreach (var attribute in value)
            {
                writer.WritePropertyName(attribute.Key);
                JsonSerializer.Serialize(writer, attribute.Value, options);
            }

            writer.WriteEndObject();
        }
    }
}
