/*
 * Keeps one UserSettingsModel in memory and loads it from, or saves it to, a JSON file whose path
 * is fixed at construction. LoadUserSettings must run before UserSettings is read, because the
 * property is unset until then. Errors in either direction are logged and not thrown.
 */
using QuariZo.Shared.Models.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace QuariZo.Shared.Services.Settings {
    public class UserSettingsService {
        private readonly ILogger<UserSettingsService> _log;
        private readonly string _userSettingsFilePath;

        public UserSettingsService(ILogger<UserSettingsService> log, string userSettingsFilePath) {
            _log = log;
            _userSettingsFilePath = userSettingsFilePath;
        }

        public UserSettingsModel UserSettings { get; set; }

        public void LoadUserSettings() {
            try {
                // The reset comes first, so a missing file, a JSON 'null', or a read or parse
                // failure all leave default settings instead of earlier values.
                UserSettings = new UserSettingsModel();
                if(!File.Exists(_userSettingsFilePath)) {
                    return;
                }

                var textFromFile = File.ReadAllText(_userSettingsFilePath);
                UserSettings = JsonConvert.DeserializeObject<UserSettingsModel>(textFromFile) ?? new UserSettingsModel();
            }
            catch(Exception ex) {
                _log.LogError(ex, "LoadUserSettings FAILED!!!");
            }
        }

        public void SaveUserSettings() {
            try {
                // Writing is skipped when both Language and WindowsIsMaximized are null, even if
                // IsDarkTheme is set. A null UserSettings is also skipped.
                if(UserSettings?.Language == null && UserSettings?.WindowsIsMaximized == null) {
                    return; //nothing to save, probably user havent choose any custom window settings & language selectioin yet.
                }

                var content = JsonConvert.SerializeObject(UserSettings);
                File.WriteAllText(_userSettingsFilePath, content);
            }
            catch(Exception ex) {
                _log.LogError(ex, "SaveUserSettings FAILED!!!");
            }
        }
    }

    public class UserSettingsModel {
        [JsonProperty]
        public bool? WindowsIsMaximized { get; set; }

        /// <summary>
        /// The language is stored as the enum member name instead of its number.
        /// </summary>
        [JsonProperty]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public AppLanguage? Language { get; set; }

        [JsonProperty]
        public bool? IsDarkTheme { get; set; }
    }
}
