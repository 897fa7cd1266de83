/*
 * Loads and saves a small user preferences model as JSON at a file path fixed at construction.
 * LoadUserSettings must run before the model is read, since until then UserSettings is null, and
 * SaveUserSettings writes whatever the property holds at that moment.
 */
using QuariZo.Shared.Models.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace QuariZo.Shared.Services.Settings;

public class UserSettingsService
{
    private readonly ILogger<UserSettingsService> _log;
    private readonly string _userSettingsFilePath;

    public UserSettingsService(ILogger<UserSettingsService> log, string userSettingsFilePath)
    {
        _log = log;
        _userSettingsFilePath = userSettingsFilePath;
    }

    public UserSettingsModel UserSettings { get; set; }

    /// <summary>
    /// if file don't exists or cant be load, user settings will have all props null
    /// </summary>
    public void LoadUserSettings()
    {
        try
        {
            // Set before any file access so that a missing file or any failure below still leaves
            // an empty model instead of null or the previous one.
            UserSettings = new UserSettingsModel();

            if (!File.Exists(_userSettingsFilePath))
            {
                return;
            }

            string json = File.ReadAllText(_userSettingsFilePath);
            // A file holding the JSON literal null deserializes to null and is replaced by an
            // empty model.
            UserSettings = JsonConvert.DeserializeObject<UserSettingsModel>(json) ?? new UserSettingsModel();
        }
        catch (Exception ex)
        {
            _log.LogError(ex, $"LoadUserSettings FAILED!!!");
        }
    }

    /// <summary>
    /// saves user settings json to file if there's at least one non null
    /// </summary>
    public void SaveUserSettings()
    {
        try
        {
            // Only Language and WindowsIsMaximized are checked, so a model with just IsDarkTheme
            // set is not written; a null UserSettings also returns here.
            if (UserSettings?.Language == null && UserSettings?.WindowsIsMaximized == null)
            {
                return;
            }

            // All three properties are written, nulls included, with Language stored as its enum
            // name.
            string json = JsonConvert.SerializeObject(UserSettings);
            File.WriteAllText(_userSettingsFilePath, json);
        }
        catch (Exception ex)
        {
            _log.LogError(ex, "SaveUserSettings FAILED!!!");
        }
    }
}

public class UserSettingsModel
{
    [JsonProperty]
    public bool? WindowsIsMaximized { get; set; } = null;

    [JsonProperty]
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public AppLanguage? Language { get; set; } = null;

    [JsonProperty]
    public bool? IsDarkTheme { get; set; } = null;
}
