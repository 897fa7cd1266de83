/*
 * Key-settings configuration read from JSON, where every member is nullable or a reference and
 * null means "not specified". LoadConfig overlays one instance onto another: it walks the public
 * properties by reflection and copies each non-null value from loadedConfig. A later file can
 * therefore override only the keys it actually sets.
 */
using System.Collections.Generic;
using System.ComponentModel;
using QuariZo.Shared.Models.KeyInfoModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using QuariZo.Shared.Models.Request;

namespace QuariZo.Shared.Models.Configuration
{
    public class SetKeyInfoConfigModel
    {
        [JsonProperty]
        public bool? RsaEnabled { get; set; }

        [JsonProperty]
        public bool? EccEnabled { get; set; }

        [JsonProperty]
        public string CertChallengePwd { get; set; } = null;

        /// <summary>
        /// StringEnumConverter reads and writes SetKeyInfoMode by member name rather than by
        /// number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty]
        public SetKeyInfoModes? SetKeyInfoMode { get; set; }

        [JsonProperty]
        public bool? SendCertInZipIsVisible { get; set; } = null;
        /// <summary>
        /// DefaultValue does not initialize the property; it stays null unless the serializer's
        /// DefaultValueHandling applies defaults.
        /// </summary>
        [JsonProperty]
        [DefaultValue(true)]
        public bool? SendCertInZip { get; set; }

        [JsonProperty]
        public bool? ShowSignatureAlgorithm { get; set; } = null;

        [JsonProperty]
        public bool? CopyEmailToUpn { get; set; } = null;

        [JsonProperty]
        public string UpnValue { get; set; } = null;

        /// <summary>
        /// Import/Export Allow
        /// </summary>
        [JsonProperty]
        [DefaultValue(true)]
        public bool? WsAllowExport { get; set; } = null;

        /// <summary>
        /// Strong Key Protection
        /// </summary>
        [JsonProperty]
        [DefaultValue(true)]
        public bool? WsStrongKeyProtection { get; set; } = null;

        /// <summary>
        /// The JSON names differ from the property names: KeyUsageSettings,
        /// ExtendedKeyUsageSettings and their Slave variants map onto these Additional lists.
        /// </summary>
        [JsonProperty("KeyUsageSettings")]
        public List<KeyUsageModel> AdditionalKUSettings { get; set; } = null;

        [JsonProperty("ExtendedKeyUsageSettings")]
        public List<ExtendedKeyUsageModel> AdditionalEKUSettings { get; set; } = null;

        [JsonProperty("SlaveKeyUsageSettings")]
        public List<KeyUsageModel> AdditionalSlaveKUSettings { get; set; } = null;

        [JsonProperty("SlaveExtendedKeyUsageSettings")]
        public List<ExtendedKeyUsageModel> AdditionalSlaveEKUSettings { get; set; } = null;

        [JsonProperty]
        public string ProviderName { get; set; } = null;

        /// <summary>
        /// Example: if this instance has RsaEnabled true and loadedConfig has RsaEnabled false and
        /// EccEnabled null, the result is RsaEnabled false with EccEnabled unchanged. An explicit
        /// false overrides, and lists are assigned by reference.
        /// </summary>
        public void LoadConfig(SetKeyInfoConfigModel loadedConfig)
        {
            foreach (var property in GetType().GetProperties())
            {
                var temp = property.GetValue(loadedConfig);
                if (temp != null)
                    property.SetValue(this, temp);
            }
        }
    }
}
