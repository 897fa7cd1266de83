/*
 * Converts ProfileTypes values to and from JSON strings in which member names use '-' in place of
 * '_'. On reading, an empty, whitespace or non-string token gives ProfileTypes.None. A string
 * naming a member after the swap gives that member, and any other string throws
 * JsonReaderException. Writing reverses the swap, and a null value is written as null.
 */
using QuariZo.Shared.Models.Request;
using Newtonsoft.Json;

namespace QuariZo.Shared.Utils.JsonConverters {
    public class ProfileTypeConverter : JsonConverter {
        public override bool CanConvert(Type objectType) {
            return objectType.IsEnum &&
                   objectType.FullName == typeof(ProfileTypes).FullName; //here we ignore versioning problems
        }

        public override object ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer) {
            string? val = reader.Value as string;
            if(!string.IsNullOrWhiteSpace(val)) {
                if(Enum.TryParse(val.Replace("-", "_"), out ProfileTypes result)) {
                    return result;
                }
            }
            else {
                return ProfileTypes.None; //nothing saved to config file
            }

            throw new JsonReaderException($"Deresialization of enum ProfileTypes FAILED - Not Valid ProfileTypes enum value (Path={reader.Path}");
        }

        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer) {
            writer.WriteValue(value?.ToString()?.Replace("_", "-"));
        }
    }
}
