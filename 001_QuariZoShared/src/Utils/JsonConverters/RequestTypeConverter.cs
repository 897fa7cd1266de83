/*
 * Converts RequestTypes values to and from JSON strings. A member named A_B is written as 'A-B'.
 * Reading swaps '-' back to '_' before Enum.TryParse, which compares case-sensitively here.
 */
using QuariZo.Shared.Models.Request;
using Newtonsoft.Json;

namespace QuariZo.Shared.Utils.JsonConverters {
    public class RequestTypeConverter : JsonConverter {
        public override bool CanConvert(Type objectType) {
            return objectType.IsEnum &&
                   objectType.FullName == typeof(RequestTypes).FullName; //here we ignore versioning problems
        }

        public override object ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer) {
            string? val = reader?.Value as string;
            // A null, blank or non-string token, such as a JSON number, reads as
            // RequestTypes.None.
            if(!string.IsNullOrWhiteSpace(val)) {
                if(Enum.TryParse(val.Replace("-", "_"), out RequestTypes result)) {
                    return result;
                }
            }
            else {
                return RequestTypes.None; //nothing saved to config file
            }

            // This line is reached only for a non-blank string that names no member after the
            // swap.
            throw new JsonReaderException($"Deresialization of enum RequestTypes FAILED!!! - Not valid RequestTypes enum value (Path={reader.Path}");
        }

        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer) {
            writer.WriteValue(value?.ToString()?.Replace("_", "-"));
        }
    }
}
