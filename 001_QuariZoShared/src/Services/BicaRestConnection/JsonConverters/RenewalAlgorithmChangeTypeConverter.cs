/*
 * Maps RenewalAlgorithmChangeType to and from the text values used by the BICA API, such as "RSA
 * 4096", for Newtonsoft.Json.
 */
using System;
using QuariZo.Shared.Services.BicaRestConnection.CertHolder;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace QuariZo.Shared.Services.BicaRestConnection.JsonConverters;

public class RenewalAlgorithmChangeTypeConverter : JsonConverter<RenewalAlgorithmChangeType>
{
    private const string TYPE_CHOICE = "CHOICE";
    private const string TYPE_UNCHANGE = "UNCHANGE";
    private const string TYPE_RSA4096 = "RSA 4096";
    private const string TYPE_ECC384 = "ECC 384";

    public override RenewalAlgorithmChangeType ReadJson(JsonReader reader, Type objectType, RenewalAlgorithmChangeType existingValue,
        bool hasExistingValue, JsonSerializer serializer)
    {
        var type = reader.Value?.ToString();
        // Any unrecognised text, a null token, or "CHOICE" itself reads as Choice, so an unknown
        // value from the API does not fail deserialization.
        return type switch
        {
            TYPE_UNCHANGE => RenewalAlgorithmChangeType.Unchange,
            TYPE_RSA4096 => RenewalAlgorithmChangeType.Rsa4096,
            TYPE_ECC384 => RenewalAlgorithmChangeType.Ecc384,
            _ => RenewalAlgorithmChangeType.Choice
        };
    }

    public override void WriteJson(JsonWriter writer, RenewalAlgorithmChangeType value, JsonSerializer serializer)
    {
        // Choice and any undefined enum value are written as "CHOICE". The three named values
        // round-trip to the same strings that ReadJson accepts.
        var stringValue = value switch
        {
            RenewalAlgorithmChangeType.Unchange => TYPE_UNCHANGE,
            RenewalAlgorithmChangeType.Rsa4096 => TYPE_RSA4096,
            RenewalAlgorithmChangeType.Ecc384 => TYPE_ECC384,
            _ => TYPE_CHOICE
        };
        
        writer.WriteValue(stringValue);
    }
}
