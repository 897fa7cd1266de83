/*
 * Drives the main window. It exposes the current environment, sets the theme from user settings,
 * wires the navigation, log, language and upgrade commands, and switches the UI language.
 * InitLanguage picks a language code from the configuration, the stored user setting or the OS
 * culture, depending on the arguments, and passes it to ChangeLanguage. ChangeLanguage sets the
 * WPFLocalizeExtension culture and checks the matching radio button. It then saves the language to
 * the configuration and notifies the localisation provider.
 */
using ICA.NET.MVVM.WPF;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.Settings;
using QuariZo.Shared.Services;
using QuariZo.Shared.ViewModels;
using Microsoft.Extensions.Logging;
using ModernWpf;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace QuariZo.ViewModels
{
    public class MainWinVM : MainWinVMBase
    {
        public MainWinVM(IServiceProvider services, INavigationManager navManager,
            ILogger<MainWinVMBase> log, ILocProv locProv, NCConfigManager configManager,
            UserSettingsService userSettingsService, ISnackBarService snackService,
            IUpgradeService upgradeService, IMsgDialog msgService) :
            base(services, navManager, log, locProv, configManager, userSettingsService, snackService, upgradeService, msgService)
        {
            // Environment has no setter or backing field, so bindings are told to re-read it
            // whenever the configuration raises EnvironmentChanged.
            configManager.Config.EnvironmentChanged += (s, e) =>
            {
                OnPropertyChanged("Environment");
            };
            // Read once, at construction, from the navigation manager.
            BtnBackIsEnabled = _navManager.CanGoBack;
            InitCommands();
            // A missing IsDarkTheme setting counts as false, giving the light theme.
            ThemeManager.Current.ApplicationTheme = _userSettingsService.UserSettings.IsDarkTheme.GetValueOrDefault()
                ? ApplicationTheme.Dark
                : ApplicationTheme.Light;
        }

        public AppEnvironment? Environment 
        { 
            get => _configManager.Config.Environment; 
        }
        protected override void InitCommands()
        {
            CommandSendLog = new GenericCommand(GoSendLog);
            CommandGoBack = new GenericCommand(GoBack);
            CommandGoHome = new GenericCommand(GoHome);
            CommandChangeLanguage = new GenericCommand(ChangeLanguage);
            CommandUpgradeApp = new GenericCommandAsync(UpgradeAppAsync);
        }

        protected override void ChangeLanguage(object param)
        {
            try
            {
                // Anything other than a non-blank string is ignored, and the culture does not
                // change.
                if (param is not string lang)
                    return;

                if (string.IsNullOrWhiteSpace(lang))
                    return;

                _log.LogDebug("Change language to " + lang);
                CultureInfo culture;
                AppLanguage appLang = AppLanguage.cs;
                // Only the exact strings en and sk are matched. Every other string, including EN
                // in upper case, falls to Czech.
                switch (lang)
                {
                    case "en":
                        culture = new CultureInfo("en-US");
                        WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture = culture;
                        appLang = AppLanguage.en;
                        RbEnglishIsChecked = true;
                        break;
                    case "sk":
                        culture = new CultureInfo("sk-SK");
                        WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture = culture;
                        appLang = AppLanguage.sk;
                        RbSlovakIsChecked = true;
                        break;
                    default:
                        culture = new CultureInfo("cs-CZ");
                        WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture = culture;
                        appLang = AppLanguage.cs;
                        RbCzechIsChecked = true;
                        break;
                }
                // The configuration and the localisation provider both receive the enum value
                // chosen in the switch, which starts as cs.
                _configManager.UpdateLanguage(appLang);
                _locProv.OnLanguageChanged(appLang);
            }
            catch (Exception ex)
            {
                // Failures are logged and shown as a snack with the exception message instead of
                // being rethrown.
                _log.LogError(ex, "ChangeLang FAILED!!!");
                _snackService.ShowDefaultSnack(_locProv.GetVal("MainWinVM_ChangeLangErr") + " - " + ex.Message);
            }
        }

        public override void InitLanguage()
        {
            // With no arguments array, or more than one argument, the configured language wins
            // over the user setting and the OS culture. With zero or one argument, the stored user
            // setting is used when present.
            if (_configManager.Arguments == null || _configManager.Arguments?.Length > 1)
            {
                ChangeLanguage(_configManager.Config.Language.GetValueOrDefault().ToString());
            }
            else if (_userSettingsService?.UserSettings?.Language == null)
            {
                // With no stored language, the OS culture name is lower-cased and checked for cs
                // before sk. So sk-SK selects Slovak, cs-CZ selects Czech, and de-DE falls back to
                // English.
                var currentCulture = CultureInfo.CurrentCulture;
                if (currentCulture.Name.ToLower().Contains("cs"))
                {
                    ChangeLanguage(AppLanguage.cs.ToString());
                    return;
                }
                if (currentCulture.Name.ToLower().Contains("sk"))
                {
                    ChangeLanguage(AppLanguage.sk.ToString());
                    return;
                }
                ChangeLanguage(AppLanguage.en.ToString());
            }
            else
            {
                // The enum's ToString gives the member name, so AppLanguage names serve as the
                // codes ChangeLanguage matches.
                ChangeLanguage(_userSettingsService.UserSettings.Language.GetValueOrDefault().ToString());
            }
        }
    }
}
