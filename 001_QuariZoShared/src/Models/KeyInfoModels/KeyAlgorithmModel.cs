/*
 * Describes one key choice: its algorithm, length, display text, card use and signing algorithm;
 * only the signing algorithm is written to JSON as its enum name rather than a number.
 */
using ICA.NET.ICAPKI2.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuariZo.Shared.Models.KeyInfoModels;

public class KeyAlgorithmModel
{
    /// <summary>
    /// Gives the None algorithm, zero length and empty text; CanBeUsedOnCard stays false.
    /// </summary>
    public KeyAlgorithmModel()
    {
        KeyAlgorithm = KeyAlgorithms.None;
        KeyLength = 0;
        UiText = string.Empty;
    }
        
    /// <summary>
    /// CanBeUsedOnCard and SigningAlgorithm are not set here and keep their defaults.
    /// </summary>
    public KeyAlgorithmModel(KeyAlgorithms keyAlgorithm, int keyLegth, string uiText)
    {
        KeyAlgorithm = keyAlgorithm;
        KeyLength = keyLegth;
        UiText = uiText;
    }
        
    public KeyAlgorithms KeyAlgorithm { get; set; }
    public int KeyLength { get; set; }
    public string UiText { get; set; }
    public bool CanBeUsedOnCard { get; set; }
        
    [JsonProperty]
    [JsonConverter(typeof(StringEnumConverter))]
    public SignatureAlgorithmOid SigningAlgorithm { get; set; }
}
