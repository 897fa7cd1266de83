/*
 * View model base for choosing which request to start from the configured master request types.
 * The constructor keeps only the types marked for display, shows the first one's description, and
 * sets renewal visibility from config. It also subscribes to language changes and removes that
 * subscription in the finalizer. SelectReqType runs the main flow: it resets earlier request state
 * and resolves the main type, plus a slave type for twin requests, from the supported types. It
 * then sets the profile, directly or through the subclass dialog, loads layered configuration
 * files and navigates to the page the request manager picks. Each failure shows a snack message
 * and stays on the page.
 */
using ICA.NET.MVVM;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Utils;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace QuariZo.Shared.ViewModels.FirstRequest
{
    public abstract class SelectReqTypeVMBase : ObservableObject
    {
        protected readonly ILogger<SelectReqTypeVMBase> _log;
        protected readonly IServiceProvider _services;
        protected readonly ILocProv _locProv;
        protected readonly INavigationManager _navManager;
        protected readonly ISnackBarService _snackService;
        protected readonly NCConfigManager _configManager;
        protected readonly RequestManager _reqManager;
        protected readonly IMsgDialog _msgService;



        /// <summary>
        /// Null when the config has no MasterReqTypes, because the null-conditional filter in the
        /// constructor yields null instead of an empty list.
        /// </summary>
        public List<MasterReqModel> AvailableReqTypes { get; set; }

        string _reqDescText;
        public string ReqDescText
        {
            get => _reqDescText;
            set
            {
                _reqDescText = value;
                OnPropertyChanged();
            }
        }

        bool _renewReqIsVisible;
        public bool RenewReqIsVisible
        {
            get => _renewReqIsVisible;
            set
            {
                _renewReqIsVisible = value;
                OnPropertyChanged();
            }
        }

        public SelectReqTypeVMBase(ILogger<SelectReqTypeVMBase> log, ILocProv locProv, IServiceProvider services,
            INavigationManager navManager, ISnackBarService snackService, NCConfigManager configManager, RequestManager reqManager,
            IMsgDialog msgService)
        {
            _log = log;
            _services = services;
            _locProv = locProv;
            _navManager = navManager;
            _snackService = snackService;
            _configManager = configManager;
            _reqManager = reqManager;
            _msgService = msgService;

            AvailableReqTypes = _configManager.Config.MasterReqTypes?.Where(x => x.DisplayedInSelectReqType)?.ToList();
            // Seeds ReqDescText before the event subscription exists; the language argument is
            // ignored by OnLangChanged.
            OnLangChanged(AppLanguage.cs);

            // Falls back to false when either Config or RenewalSettings is missing, which hides
            // the renewal option.
            RenewReqIsVisible = _configManager.Config?.RenewalSettings?.AllowRenewal ?? false;

            _locProv.LangChanged += OnLangChanged;
        }

        ~SelectReqTypeVMBase()
        {
            _locProv.LangChanged -= OnLangChanged;
        }


        /// <summary>
        /// Navigates to the send-existing-request page; any exception is logged and swallowed, so
        /// the caller never sees it.
        /// </summary>
        protected void GoSendExisting()
        {
            try
            {
                _navManager.SetUc(PageNames.SendExistingRequest, true, false);
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "GoRenewal() - FAILED");
            }
        }



        /// <summary>
        /// Command handler; a parameter that is not a MasterReqModel returns silently without
        /// touching request state.
        /// </summary>
        public async Task SelectReqType(object param)
        {
            if (!(param is MasterReqModel selectedReqType))
                return;

            try
            {
                _log.LogInformation("SelectReqType({})", param);

                _log.LogInformation($"Reset req settings...");
                // Both resets run before anything is filled in, so values from an earlier
                // selection cannot leak into this one.
                _reqManager.Reset();
                _configManager.ResetKuEkuSettings();

                _log.LogInformation("Setting general request info...");
                _reqManager.GeneralReqInfo = selectedReqType;

                // FirstOrDefault returns null when the master type is not among the supported
                // types; CheckReqTypeAvailable turns that into a user message and an early return.
                var mainReqType = _configManager.Config.SupportedReqTypes.FirstOrDefault(x => x.Type == selectedReqType.MasterReqType);

                if (!CheckReqTypeAvailable(mainReqType, selectedReqType.MasterReqType))
                    return;

                _reqManager.ReqInfo.RequestType = mainReqType.Type;
                _reqManager.ReqInfo.ReqGroup = mainReqType.ReqGroup;
                _reqManager.ReqInfo.ReqFamily = mainReqType.ReqFamily;
                _log.LogInformation("Master req info: ReuestType={}, ReqGroup={}, ReqFamily={}", mainReqType.Type, mainReqType.ReqGroup, mainReqType.ReqFamily);


                // Twin requests carry a second, slave request whose type, family and group are
                // resolved the same way as the main one.
                if (selectedReqType.IsTwinsRequst)
                {
                    var slaveReqType = _configManager.Config.SupportedReqTypes.FirstOrDefault(x => x.Type == selectedReqType.SlaveReqType);

                    // SlaveReqType is nullable; GetValueOrDefault only supplies a value for the
                    // log message when the lookup fails.
                    if (!CheckReqTypeAvailable(slaveReqType, selectedReqType.SlaveReqType.GetValueOrDefault()))
                        return;

                    _reqManager.SlaveReqInfo.RequestType = slaveReqType.Type;
                    _reqManager.SlaveReqInfo.ReqFamily = slaveReqType.ReqFamily;
                    _reqManager.SlaveReqInfo.ReqGroup = slaveReqType.ReqGroup;
                    _log.LogInformation("Slave req info: ReuestType={}, ReqGroup={}, ReqFamily={}", slaveReqType.Type, slaveReqType.ReqGroup, slaveReqType.ReqFamily);
                }

                // With two or more profiles the subclass dialog decides; a false result cancels
                // the whole selection before any config is loaded.
                if (selectedReqType.SupportedProfiles?.Count > 1)
                {
                    _log.LogInformation("More profiles is available. Displaying select profile dialog...");
                    if (!await ShowSelectProfileDialog())
                        return;
                }
                else
                {
                    // With exactly one profile it is used directly; with an empty list the profile
                    // becomes the type's default value.
                    var profile = selectedReqType.SupportedProfiles.FirstOrDefault();
                    _log.LogInformation("one profile available. Skipping select profile dialog. Profile is - {}", profile);

                    _reqManager.ReqInfo.ProfileType = profile;
                    if (selectedReqType.IsTwinsRequst)
                        _reqManager.SlaveReqInfo.ProfileType = profile;
                }


                #region Nacist konfigovaci soubory
                // The request manager builds the relative config paths from the configured base
                // paths; an argument-supplied path is appended last as the fourth level.
                var commonSettingsRelPaths = _reqManager.GetConfigurationPaths(_configManager.ConfigPaths);

                if (!string.IsNullOrWhiteSpace(_configManager.ArgumentConfigPath))
                {
                    _log.LogInformation("Adding 4. level configuration from arguments ({})", _configManager.ArgumentConfigPath);
                    commonSettingsRelPaths.Add(_configManager.ArgumentConfigPath);
                }

                _log.LogInformation("Loading configs - {}", commonSettingsRelPaths?.ToJson());
                _configManager.LoadUserDataSettings(commonSettingsRelPaths);
                // Runs after loading, so the additional conditions apply on top of the layered
                // user settings; the slave type is null when there is no slave info.
                _configManager.ApplyAdditionalConditions(_reqManager.ReqInfo.RequestType, _reqManager.SlaveReqInfo?.RequestType, _reqManager.ReqInfo.ProfileType);
                #endregion

                #region Go next page
                // An unresolved combination comes back as PageNames.None; it is reported to the
                // user and navigation does not happen.
                var targetPage = _reqManager.GetSetReqInfoPage();

                if(PageNames.None == targetPage)
                {
                    _log.LogError("On selected MasterReqType({}) and Profile({}) cant select page for set req info", _reqManager.ReqInfo.RequestType, _reqManager.ReqInfo.ProfileType);
                    _snackService.ShowDefaultSnack(_locProv.GetVal("SelectReqTypeVMBase_BadCombinationOfReqTypeAndProfile"));
                    return;
                }

                _log.LogInformation("Continuing to page {}", targetPage);
                _navManager.SetUc(targetPage, true, false);
                #endregion
            }
            catch(Exception ex)
            {
                _log.LogError(ex, "SelectReqType FAILED!!!");
                _snackService.ShowDefaultSnack(_locProv.GetVal("SelectReqTypeVMBase_GoNextFailed") + " - " + ex.Message);
            }
        }

        /// <summary>
        /// Ignores the new language and always re-reads the first available type's description, so
        /// a description chosen through GetReqType is replaced on every language change.
        /// </summary>
        void OnLangChanged(AppLanguage newLang)
        {
            ReqDescText = AvailableReqTypes?.FirstOrDefault()?.Description?.Value;
        }

        /// <summary>
        /// Shows the description of the given type; a null model or description clears the text.
        /// </summary>
        public void GetReqType(MasterReqModel reqTypeModel) => ReqDescText = reqTypeModel?.Description?.Value;

        /// <summary>
        /// Returns false after logging a critical entry and showing the unsupported-type snack;
        /// callers must stop when it does.
        /// </summary>
        bool CheckReqTypeAvailable(ReqTypeModel reqTypeModel, RequestTypes requestType)
        {
            if (reqTypeModel == null)
            {
                _log.LogCritical("{} not found in supported reqtypes!!!", requestType);
                _snackService.ShowDefaultSnack(_locProv.GetVal("SelectReqTypeVMBase_UnsupportedReqType"));
                return false;
            }

            return true;
        }


        /// <summary>
        /// Implemented by the platform-specific subclass; it should set the chosen profile and
        /// return true to continue or false to abort.
        /// </summary>
        protected abstract Task<bool> ShowSelectProfileDialog();
    }
}
