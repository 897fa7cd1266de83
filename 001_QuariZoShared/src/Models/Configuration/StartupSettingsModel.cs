/*
 * Startup options deserialized from JSON. Each member is nullable and starts null, so null marks
 * an option as absent. Request types go through RequestTypeConverter and the profile type through
 * ProfileTypeConverter. The Slave-prefixed members mirror the plain key usage and request type
 * members.
 */
using ICA.NET.ICAPKI2.Enums;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Utils.JsonConverters;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace QuariZo.Shared.Models.Configuration
{
    /// <summary>
    /// Holder for named string constants; IOM is the only one declared.
    /// </summary>
    public class SpecialProjectNames
    {
        public const string IOM = "IOM";
    }

    public class StartupSettingsModel
    {
        [JsonProperty]
        [JsonConverter(typeof(RequestTypeConverter))]
        public RequestTypes? TargetReqType { get; set; } = null;

        [JsonProperty]
        [JsonConverter(typeof(RequestTypeConverter))]
        public RequestTypes? TargetSlaveReqType { get; set; } = null;

        /// <summary>
        /// Null when the JSON contains no profile object at all.
        /// </summary>
        [JsonProperty]
        public StartupProfileTypeModel TargetProfile { get; set; } = null;

        [JsonProperty]
        public string SpecialProjectName { get; set; } = null;

        [JsonProperty]
        public string ProviderName { get; set; } = null;

        [JsonProperty]
        public string RegSaveFileName { get; set; } = null;

        [JsonProperty]
        public string CardReader { get; set; } = null;

        [JsonProperty]
        public List<KeyUsage> KeyUsages { get; set; } = null;

        [JsonProperty]
        public List<ExtendedKeyUsages> ExtendedKeyUsages { get; set; } = null;

        [JsonProperty]
        public List<KeyUsage> SlaveKeyUsages { get; set; } = null;

        [JsonProperty]
        public List<ExtendedKeyUsages> SlaveExtendedKeyUsages { get; set; } = null;

        [JsonProperty]
        public MandateReqSettingsModel MandateReqSettings { get; set; } = null;

        [JsonProperty]
        public bool? EnableReaderIntegratedPinCache { get; set; } = null;
    }

    /// <summary>
    /// ProfileType is not nullable, so a profile object that omits it keeps ProfileTypes.None,
    /// value 0. SkipSelectProfilePage stays null when omitted.
    /// </summary>
    public class StartupProfileTypeModel
    {
        [JsonProperty]
        [JsonConverter(typeof(ProfileTypeConverter))]
        public ProfileTypes ProfileType { get; set; }

        [JsonProperty]
        public bool? SkipSelectProfilePage { get; set; } = null;
    }
}
