/*
 * JSON shape of one config file, also used as the live merged config held by NCConfigManager. Most
 * members are nullable or reference types, so a missing key stays null. That is how the manager
 * tells "not set" from a real value when overlaying files. The Environment setter raises
 * EnvironmentChanged. UpdateLanguage pushes one language into the multi-language titles and
 * user-data texts.
 */
using System;
using System.Collections.Generic;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Models.UserData;
using QuariZo.Shared.Services.Other;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Certificate = QuariZo.Shared.Models.Configuration.Restrictions.Certificate;

namespace QuariZo.Shared.Models.Configuration
{
    public class NCConfigModel
    {
        private AppEnvironment? _environment;

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty]
        public AppEnvironment? Environment
        {
            get => _environment;
            set
            {
                _environment = value;

                // Fires on every assignment, including unchanged values and the setter call during
                // deserialization.
                EnvironmentChanged?.Invoke(this, value);
            }
        }

        public event EventHandler<AppEnvironment?> EnvironmentChanged;

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty]
        public AppLanguage? Language { get; set; }

        /// <summary>
        /// Null means the key was absent, which UpdateConfig relies on to keep the base value.
        /// </summary>
        [JsonProperty]
        public bool? WindowIsMaximized { get; set; }

        [JsonProperty]
        public bool? AllowDarkTheme { get; set; }

        [JsonProperty]
        public HelpDesk HelpDesk { get; set; }

        [JsonProperty]
        public Renewal RenewalSettings { get; set; }

        [JsonProperty]
        public Icapki2Config Icapki2 { get; set; }

        [JsonProperty]
        public List<Certificate> CertificateRestrictions { get; set; }

        [JsonProperty]
        public StartupSettingsModel StartupSettings { get; set; }

        [JsonProperty]
        public List<MasterReqModel> MasterReqTypes { get; set; }

        [JsonProperty]
        public List<ReqTypeModel> SupportedReqTypes { get; set; }

        /// <summary>
        /// Read from the JSON key "FieldSettings". The manager fills it only through
        /// InitUserDataSettings, never in InitConfig or UpdateConfig.
        /// </summary>
        [JsonProperty("FieldSettings")]
        public UserDataSettingsModel UserDataSettings { get; set; }

        [JsonProperty]
        public List<Condition> SpecificConditions { get; set; }

        [JsonProperty]
        public FieldRulesModel FieldRules { get; set; }

        [JsonProperty]
        public SetKeyInfoConfigModel KeyInfoSettings { get; set; }

        [JsonProperty]
        public UpgradeSettings UpgradeSettings { get; set; }

        [JsonProperty]
        public Otp4evSettings Otp4evSettings { get; set; }

        public void UpdateLanguage(AppLanguage? language = null)
        {
            // Priority is the argument, then the stored Language, then the enum default. The
            // result is stored back, so a later call without an argument reuses it.
            AppLanguage lang = language ?? Language.GetValueOrDefault();
            Language = lang;

            if (MasterReqTypes is {Count: > 0 })
            {
                foreach (var masterReqType in MasterReqTypes)
                {
                    // Null entries and missing titles or descriptions are skipped without error.
                    masterReqType?.Title?.UpdateValue(lang);
                    masterReqType?.Description?.UpdateValue(lang);
                }
            }

            UserDataSettings?.UpdateLanguage(lang);
        }
    }
}
