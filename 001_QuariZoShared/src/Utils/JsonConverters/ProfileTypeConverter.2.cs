/*
 * Lets Newtonsoft.Json read and write ProfileTypes values whose JSON text uses hyphens where the
 * member names use underscores. Reading maps '-' to '_' before parsing and writing maps '_' back
 * to '-', so a member a_b round-trips as "a-b".
 */
using QuariZo.Shared.Models.Request;
using Newtonsoft.Json;

namespace QuariZo.Shared.Utils.JsonConverters;

// ProfileTypes has value -signingcoldregcard&tcs-ctf6cardiso, but has Enum Value "signing_cold_reg_card_and_tcs_ctf6_card_iso,"
// Need to convert "signing_cold_reg_card_and_tcs_ctf6_card_iso" -> ProfileTypes.signing_cold_reg_card_and_tcs_ctf6_card_iso
// because reqgroup.json has all ProfileTypes EnumValues in format "signing_cold_reg_card_and_tcs_ctf6_card_iso,"
public class ProfileTypeConverter : JsonConverter
{
    public override bool CanConvert(Type objectType)
    {
        return objectType.IsEnum && objectType.FullName == typeof(ProfileTypes).FullName;
    }

    public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        // A token that is not a string, such as a number, gives null here and so reads as
        // ProfileTypes.None, as do null, empty and whitespace strings.
        var valueAsString = reader.Value as string;

        if (!string.IsNullOrWhiteSpace(valueAsString))
        {
            // This Enum.TryParse overload is case-sensitive; text that still matches no member
            // falls through to the exception below.
            if (Enum.TryParse(valueAsString.Replace("-", "_"), out ProfileTypes result))
            {
                return result;
            }
        }
        else
        {
            return ProfileTypes.None;
        }

        throw new JsonReaderException($"Deresialization of enum ProfileTypes FAILED - Not Valid ProfileTypes enum value (Path={reader.Path}");
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        writer.WriteValue(value?.ToString()?.Replace("_", "-"));
    }
}
