/*
 * Reads and writes RequestTypes the same way: hyphens in JSON text become underscores before
 * Enum.TryParse, underscores become hyphens on output, blank or non-string values read as
 * RequestTypes.None, and unmatched text throws JsonReaderException.
 */
using QuariZo.Shared.Models.Request;
using Newtonsoft.Json;

namespace QuariZo.Shared.Utils.JsonConverters;

public class RequestTypeConverter : JsonConverter
{
    public override bool CanConvert(Type objectType)
    {
        // Matching by full type name means only the RequestTypes enum is handled.
        return objectType.IsEnum && objectType.FullName == typeof(RequestTypes).FullName;
    }

    public override object ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        var valueAsString = reader?.Value as string;

        if (!string.IsNullOrWhiteSpace(valueAsString))
        {
            if (Enum.TryParse(valueAsString.Replace("-", "_"), out RequestTypes result))
            {
                return result;
            }
        }
        else
        {
            return RequestTypes.None;
        }

        throw new JsonReaderException($"Deresialization of enum RequestTypes FAILED!!! - Not valid RequestTypes enum value (Path={reader.Path}");
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        writer.WriteValue(value?.ToString()?.Replace("_", "-"));
    }
}
