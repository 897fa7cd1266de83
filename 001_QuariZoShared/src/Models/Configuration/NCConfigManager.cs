/*
 * Builds and holds the single merged NCConfigModel the app reads its settings from.
 * LoadDefaultConfig must run first: it fills every section of Config from the base file,
 * defaulting missing ones. LoadSpecificConfig then overlays only the values a second file actually
 * sets. Later, LoadUserDataSettings resets the user-data sections and stacks one or more files on
 * top, then applies Arguments and the language. ApplyAdditionalConditions and ResetKuEkuSettings
 * work on that loaded state. Every public loader logs its failure and rethrows it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using ICA.NET.IO;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Models.UserData;
using QuariZo.Shared.Services.Other;
using QuariZo.Shared.Utils;
using QuariZo.Shared.Utils.JsonConverters;
using QuariZo.Shared.Models.Configuration.Restrictions;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuariZo.Shared.Models.Configuration
{
    /// <summary>
    /// Config manager. Holds app configuration.
    /// </summary>
    public class NCConfigManager
    {
        #region Private

        /// <summary>
        /// JSON config file with paths to specific config files
        /// </summary>
        private readonly string _configListFilePath = IcaDirectory.GetApplicationExeDirectory() + @"\ConfigPaths.json";

        /// <summary>
        /// App logger.
        /// </summary>
        private readonly ILogger<NCConfigManager> _log;

        #endregion Private

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="log">App logger</param>
        public NCConfigManager(ILogger<NCConfigManager> log)
        {
            _log = log;
        }

        /// <summary>
        /// Default path the config.json file
        /// </summary>
        public string DefaultConfigFilePath => IcaDirectory.GetApplicationExeDirectory() + @"\Config\Config_Base.json";

        /// <summary>
        /// Path the default config.json file. That one from where program started.
        /// </summary>
        public string BaseConfigPath { get; set; }

        /// <summary>
        /// Configuration file paths. Loaded from ConfigListFile on deserialization.
        /// </summary>
        public NCConfigPaths ConfigPaths { get; set; }

        /// <summary>
        /// Config data itself
        /// </summary>
        public NCConfigModel Config { get; set; }

        /// <summary>
        /// Path to the specific config.json file loaded from the argument
        /// </summary>
        public string ArgumentConfigPath { get; set; }

        /// <summary>
        /// Raw command-line arguments passed on to ArgumentToConfigParser by LoadUserDataSettings.
        /// Set them before that call.
        /// </summary>
        public string[] Arguments { get; set; }

        /// <summary>
        /// Named command-line arguments (operator renewal), null when the app was not started with them.
        /// </summary>
        public NamedArguments NamedArguments { get; set; }

        /// <summary>
        /// Deserializes Config paths, that contains paths to other config files
        /// </summary>
        public void DeserializeConfigPaths()
        {
            // The check runs outside the try, so a missing list file reaches the caller without
            // going through the error log below.
            if (!File.Exists(_configListFilePath))
                throw new FileNotFoundException("File with App config paths not found", _configListFilePath);

            _log.LogInformation("Deserializing App config files list...");
            try
            {
                var json = File.ReadAllText(_configListFilePath);
                // JSON keys missing from the file leave the matching NCConfigPaths lists null.
                ConfigPaths = JsonConvert.DeserializeObject<NCConfigPaths>(json);
                if (ConfigPaths == null)
                {
                    throw new Exception("Xml with Config Paths deserialized, BUT deserialized instance is null!!!");
                }
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "DeserializeConfigPaths() FAILED!!!");
                throw;
            }
        }

        /// <summary>
        /// Loads default config 
        /// </summary>
        public void LoadDefaultConfig(string defaultConfigPath = null)
        {
            if (string.IsNullOrWhiteSpace(defaultConfigPath))
            {
                BaseConfigPath = DefaultConfigFilePath;
            }
            else
            {
                BaseConfigPath = defaultConfigPath;
            }

            if (!File.Exists(BaseConfigPath))
                throw new FileNotFoundException(nameof(BaseConfigPath));

            try
            {
                var configs = DeserializeConfigFile(BaseConfigPath)
                              ?? throw new Exception("Config deserialization failed");
                // InitConfig replaces every section it knows. It does not merge, so it belongs
                // before any overlay load.
                InitConfig(configs);
            }
            catch (Exception e)
            {
                _log.LogError(e, "Load default config FAILED!!!");
                throw;
            }
        }

        /// <summary>
        /// Loads configurations from specified file.
        /// </summary>
        /// <param name="configFilePath"></param>
        public void LoadSpecificConfig(string configFilePath)
        {
            if (!File.Exists(configFilePath))
                throw new FileNotFoundException("File not found on specified path - " + configFilePath);

            try
            {
                var config = DeserializeConfigFile(configFilePath)
                             ?? throw new Exception("Config deserialization failed");
                // Unlike the default load, this only overrides values the file sets, keeping the
                // rest from the base config.
                UpdateConfig(config);
            }
            catch (Exception e)
            {
                _log.LogError(e, "Load config from specified file FAILED!!!");
                throw;
            }
        }

        /// <summary>
        /// loads app settings when user selects application type
        /// </summary>
        public void LoadUserDataSettings(List<string> configPaths)
        {
            if(configPaths == null || configPaths?.Count <= 0)
            {
                return;
            }
            try
            {
                // Only the first file resets the user-data sections. For files [A, B], A clears
                // UserDataSettings, KeyInfoSettings, SpecificConditions and FieldRules and then
                // loads. B loads on top, and its conditions and field rules are appended after
                // A's.
                var allowReset = true;

                foreach(var configPath in configPaths)
                { 
                    if (!File.Exists(configPath))
                        throw new ArgumentException(nameof(configPath));

                    var config = DeserializeConfigFile(configPath)
                                  ?? throw new Exception("Config deserialization failed");
                    InitUserDataSettings(config, allowReset);
                    allowReset = false;
                }

                // Runs after all files are merged, so no later file load can overwrite what the
                // arguments set.
                ArgumentToConfigParser.ParseArgumentsToNcConfig(_log, Arguments, Config);

                // Newly loaded titles and user-data texts pick up the language already stored in
                // Config.Language.
                Config.UpdateLanguage();
            }
            catch (Exception e)
            {
                _log.LogError(e, "Load default config failed!!!");
                throw;
            }

        }

        /// <summary>
        /// Updates language to every read only MultiLanguageProperty on Config lvl
        /// </summary>
        /// <param name="lang"></param>
        public void UpdateLanguage(AppLanguage lang)
        {
            // Does nothing when no config has been loaded yet.
            Config?.UpdateLanguage(lang);
        }

        /// <summary>
        /// Applies additional conditions from config.json.
        /// </summary>
        /// <param name="masterReqType"></param>
        /// <param name="slaveReqType"></param>
        /// <param name="profileType"></param>
        public void ApplyAdditionalConditions(RequestTypes masterReqType, RequestTypes? slaveReqType, ProfileTypes profileType)
        {

            if (Config?.SpecificConditions == null)
                return;

            foreach (var condition in Config.SpecificConditions)
                {
                // A condition with no Profile matches every profile. One with a Profile matches
                // only that profile.
                if (condition.Profile != null && condition.Profile != profileType)
                    continue;

                // A condition applies only to its own pair of master and slave request types; no
                // slave type (null or None) matches no slave type.
                if (condition.MasterReqType != masterReqType ||
                    (condition.SlaveReqType ?? RequestTypes.None) != (slaveReqType ?? RequestTypes.None))
                    continue;

                // Matching conditions are applied one after another in list order. This needs
                // UserDataSettings, which LoadUserDataSettings creates.
                Config.UserDataSettings.ApplySpecificCondition(condition);
                }
            }

        /// <summary>
        /// Re-reads the base file and restores only SupportedReqTypes, discarding any list a
        /// specific config put there. Errors are logged and swallowed, so on failure Config keeps
        /// its current list.
        /// </summary>
        public void ResetKuEkuSettings()
        {
            try
            {
                NCConfigModel baseConfig = DeserializeConfigFile(BaseConfigPath);
                Config.SupportedReqTypes = baseConfig.SupportedReqTypes;
            }
            catch (Exception e)
            {
                _log.LogError(e, "RestKuSettings FAILED!!!");
            }
        }

        #region Private Methods

        /// <summary>
        /// Deserializes specific configuration file to ConfigModel type
        /// </summary>
        private NCConfigModel DeserializeConfigFile(string configPath)
        {
            ThrowHelper.ThrowArgumentNullExceptionIfNull(configPath, null, nameof(configPath));
            // Reads the whole file at once. A file whose JSON is only the literal null
            // deserializes to null and is turned into an exception here.
            var config = JsonConvert.DeserializeObject<NCConfigModel>(File.ReadAllText(configPath))
                         ?? throw new Exception("Configuration file was not deserialized properly.");
            return config;
        }

        private void InitConfig(NCConfigModel loadedConfig)
        {
            // An existing Config instance is reused, so handlers attached to its
            // EnvironmentChanged event stay attached. UserDataSettings is not touched here.
            Config ??= new NCConfigModel();
            Config.WindowIsMaximized = loadedConfig.WindowIsMaximized;
            // Setting Environment raises EnvironmentChanged even when the value is the same. A
            // missing value becomes Prod.
            Config.Environment = loadedConfig?.Environment ?? AppEnvironment.Prod;
            Config.Language = loadedConfig?.Language ?? default(AppLanguage);
            Config.AllowDarkTheme = loadedConfig?.AllowDarkTheme ?? false;
            Config.StartupSettings = loadedConfig?.StartupSettings ?? new StartupSettingsModel();
            Config.MasterReqTypes = loadedConfig?.MasterReqTypes ?? new List<MasterReqModel>();
            Config.SupportedReqTypes = loadedConfig?.SupportedReqTypes ?? new List<ReqTypeModel>();
            Config.SpecificConditions = loadedConfig?.SpecificConditions ?? new List<Condition>();
            // Renewal settings may stay null. UpdateRenewalSettings creates the object when an
            // overlay supplies any.
            Config.RenewalSettings = loadedConfig?.RenewalSettings;
            Config.CertificateRestrictions = loadedConfig?.CertificateRestrictions ?? new List<Certificate>();

            // The default is used only when the whole Icapki2 section is missing.
            Config.Icapki2 = loadedConfig?.Icapki2 ?? new Icapki2Config()
            {
                CodePage = "UTF-8",
                GetProvidersAlgorithms = new GetProvidersSignatureAlgorithmOid()
            };

            // Covers a present Icapki2 section without a CodePage, which would otherwise stay
            // null.
            Config.Icapki2.CodePage ??= "UTF-8";

            Config.KeyInfoSettings = loadedConfig?.KeyInfoSettings ?? new SetKeyInfoConfigModel();
            Config.FieldRules = loadedConfig?.FieldRules ?? new FieldRulesModel();
            // HelpDesk has no fallback. A base file without it fails the whole default load.
            Config.HelpDesk = loadedConfig?.HelpDesk ?? throw new Exception("HelpDesk property in config is null");
            Config.UpgradeSettings = loadedConfig?.UpgradeSettings ?? new UpgradeSettings();
            Config.Otp4evSettings = loadedConfig?.Otp4evSettings ?? new Otp4evSettings();

            // With no argument, the stored Language is used, or the enum default when Language is
            // null.
            Config.UpdateLanguage();
        }

        private void UpdateConfig(NCConfigModel loadedConfig)
        {
            // Null-valued or empty entries in the overlay mean "not set". UpdateConfig never
            // copies HelpDesk, Icapki2, SpecificConditions, CertificateRestrictions or
            // UserDataSettings, so those keep their base values.
            if (loadedConfig == null)
                return;

            Config ??= new NCConfigModel();

            // Nullable flags let an overlay set false explicitly while an absent key leaves the
            // base value alone.
            if (loadedConfig.Environment.HasValue)
                Config.Environment = loadedConfig.Environment;

            if (loadedConfig.Language.HasValue)
                Config.Language = loadedConfig.Language;

            if (loadedConfig.WindowIsMaximized.HasValue)
                Config.WindowIsMaximized = loadedConfig.WindowIsMaximized;

            if (loadedConfig.AllowDarkTheme.HasValue)
                Config.AllowDarkTheme = loadedConfig.AllowDarkTheme;

            if (loadedConfig.StartupSettings != null)
                Config.StartupSettings = loadedConfig.StartupSettings;

            // An empty list is treated as absent. An overlay with "SupportedReqTypes": [] keeps
            // the base list instead of clearing it.
            if (loadedConfig.SupportedReqTypes?.Count > 0)
                Config.SupportedReqTypes = loadedConfig.SupportedReqTypes;

            // Master request types are merged entry by entry rather than replaced as a list.
            if (loadedConfig.MasterReqTypes?.Count > 0)
                UpdateMasterReqTypes(loadedConfig.MasterReqTypes);

            if (loadedConfig.RenewalSettings != null)
                UpdateRenewalSettings(loadedConfig.RenewalSettings);

            if (loadedConfig.KeyInfoSettings != null)
                Config.KeyInfoSettings?.LoadConfig(loadedConfig.KeyInfoSettings);

            if (loadedConfig.FieldRules != null)
                Config.FieldRules = loadedConfig.FieldRules;

            if (loadedConfig.UpgradeSettings != null)
                Config.UpgradeSettings = loadedConfig.UpgradeSettings;

            if (loadedConfig.Otp4evSettings != null)
                Config.Otp4evSettings = loadedConfig.Otp4evSettings;
        }

        private void InitUserDataSettings(NCConfigModel loadedConfig, bool reset)
        {
            // Reset must happen on the first file. Otherwise user-data settings, conditions and
            // rules from an earlier application type would carry over.
            if (reset)
            {
                Config.UserDataSettings = new UserDataSettingsModel();
                Config.KeyInfoSettings = new SetKeyInfoConfigModel();
                Config.SpecificConditions = new List<Condition>();
                Config.FieldRules = new FieldRulesModel();
            }

            if (loadedConfig.SpecificConditions != null)
                UpdateSpecificConditions(loadedConfig.SpecificConditions);

            if (loadedConfig.FieldRules != null)
                UpdateFieldRules(loadedConfig.FieldRules);

            // The four sections called without ?. must already exist on the UserDataSettingsModel.
            var currentUdModel = Config.UserDataSettings;
            currentUdModel.ApplicantInfo.LoadConfig(loadedConfig?.UserDataSettings?.ApplicantInfo);
            currentUdModel.AddressInfo.LoadConfig(loadedConfig?.UserDataSettings?.AddressInfo);
            currentUdModel.OrganizationInfo.LoadConfig(loadedConfig?.UserDataSettings?.OrganizationInfo);
            currentUdModel.CertificateInfo.LoadConfig(loadedConfig?.UserDataSettings?.CertificateInfo);

            // These sections may be absent in the model and are then skipped.
            currentUdModel.MandateInfo?.LoadConfig(loadedConfig?.UserDataSettings?.MandateInfo);
            currentUdModel.SslDomainNames?.LoadConfig(loadedConfig?.UserDataSettings?.SslDomainNames);
            currentUdModel.Psd2Info?.LoadConfig(loadedConfig?.UserDataSettings?.Psd2Info);
            currentUdModel.MandateSpecifications?.LoadConfig(loadedConfig?.UserDataSettings?.MandateSpecifications);

            // Runs after the reset, so Config.KeyInfoSettings is not null at this point.
            if (loadedConfig?.KeyInfoSettings != null)
                Config.KeyInfoSettings.LoadConfig(loadedConfig.KeyInfoSettings);
        }

        private void UpdateMasterReqTypes(List<MasterReqModel> newMasterReqTypeSettings)
        {
            foreach (var masterReqType in newMasterReqTypeSettings)
            {
                // An entry is keyed by the pair of master and slave request type, and the first
                // match in Config wins.
                var configMasterReqType = Config.MasterReqTypes.FirstOrDefault(x =>
                    x.MasterReqType == masterReqType.MasterReqType && x.SlaveReqType == masterReqType.SlaveReqType);
                    
                if (configMasterReqType == null)
                {
                    // A new pair is added by reference, as read from the overlay file.
                    Config.MasterReqTypes.Add(masterReqType);
                }
                else
                {
                    // DisplayedInSelectReqType is always overwritten, even when the overlay leaves
                    // it at its default. The fields below change only when the overlay sets them.
                    configMasterReqType.DisplayedInSelectReqType = masterReqType.DisplayedInSelectReqType;

                    if(masterReqType.EccAllowed != null)
                        configMasterReqType.EccAllowed = masterReqType.EccAllowed;

                    if(masterReqType.RsaAllowed != null)
                        configMasterReqType.RsaAllowed = masterReqType.RsaAllowed;

                    if (masterReqType.SupportedProfiles is { Count: > 0 })
                            configMasterReqType.SupportedProfiles = masterReqType.SupportedProfiles;

                    if (masterReqType.Title is not null)
                        configMasterReqType.Title = masterReqType.Title;

                    if (masterReqType.Description is not null)
                        configMasterReqType.Description = masterReqType.Description;
                } 
            }
        }

        private void UpdateRenewalSettings(Renewal loadedConfig)
        {
            // The object is created lazily when the base config had no renewal section. Each field
            // is then copied only when the overlay sets it.
            Config.RenewalSettings ??= new Renewal();
            var currentRenewalSettings = Config.RenewalSettings;

            if (loadedConfig.SendCertInZipDefault != null)
                currentRenewalSettings.SendCertInZipDefault = loadedConfig.SendCertInZipDefault;

            if (loadedConfig.AllowRenewal != null)
                currentRenewalSettings.AllowRenewal = loadedConfig.AllowRenewal;

            if (loadedConfig.SignRenewalRequest != null)
                currentRenewalSettings.SignRenewalRequest = loadedConfig.SignRenewalRequest;

            if (loadedConfig.RenewalScript != null)
                currentRenewalSettings.RenewalScript = loadedConfig.RenewalScript;
        }

        private void UpdateFieldRules(FieldRulesModel loadedRules)
        {
            if (Config.FieldRules == null)
            {
                // With no current rules, the loaded object is adopted as is. There is nothing to
                // merge into.
                Config.FieldRules = loadedRules;
                return;
            }

            // Rules are appended, not replaced. A rule present in two files ends up in the list
            // twice.
            if (loadedRules?.CopyRules is { Count: > 0 })
            {
                Config.FieldRules.CopyRules ??= new List<CopyRule>();

                foreach (var copyRule in loadedRules.CopyRules)
                {
                    Config.FieldRules.CopyRules.Add(copyRule);
                }
            }

            if (loadedRules?.JoinAndCopyRules is { Count: > 0 })
            {
                Config.FieldRules.JoinAndCopyRules ??= new List<JoinAndCopyRule>();

                foreach (var joinAndCopyRule in loadedRules.JoinAndCopyRules)
                {
                    Config.FieldRules.JoinAndCopyRules.Add(joinAndCopyRule);
                }
            }
        }

        private void UpdateSpecificConditions(List<Condition> loadedConditions)
        {
            // Conditions from every loaded file accumulate. ApplyAdditionalConditions later walks
            // them in this order.
            Config.SpecificConditions ??= new List<Condition>();

            foreach (var condition in loadedConditions)
            {
                Config.SpecificConditions.Add(condition);
            }
        }

        #endregion Private Methods
    }
}
