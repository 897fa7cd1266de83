/*
 * Base view model for the last step of a first request. It holds the shared services and decides
 * whether general request info is shown. It also guards leaving the page with a not-saved
 * question. CreateNextRequestAsync calls CheckReqSaved, which returns at once when ReqSaved is
 * true and otherwise asks the user. A yes resets the RequestManager and navigates back to request
 * type selection. Saving to file and exiting are abstract, and the command properties are exposed
 * for binding.
 */
using ICA.NET.ICAPKI2;
using ICA.NET.MVVM;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Utils;
using Microsoft.Extensions.Logging;
using System.Diagnostics;
using System.Text;
using System.Windows.Input;

namespace QuariZo.Shared.ViewModels.FirstRequest
{
    public abstract class SaveRequestVMBase : ObservableObject
    {
        private readonly ILogger<SaveRequestVMBase> _log;
        protected readonly RequestManager _reqManager;
        protected readonly NCConfigManager _configManager;
        protected readonly ISnackBarService _snackService;
        protected readonly IMsgDialog _msgService;
        protected readonly Icapki2Executor _icapki;
        protected readonly INavigationManager _navManager;
        protected readonly ILocProv _locProv;
        public SaveRequestVMBase(ILogger<SaveRequestVMBase> log, RequestManager reqManager, NCConfigManager configManager, ISnackBarService snackService, IMsgDialog msgService, Icapki2Executor icapki, INavigationManager navManager, ILocProv locProv)
        {
            _log = log;
            _reqManager = reqManager;
            _configManager = configManager;
            _snackService = snackService;
            _msgService = msgService;
            _icapki = icapki;
            _navManager = navManager;
            _locProv = locProv;

            // Read once, from the current request, at construction. SSL and QWAC requests hide the
            // general request info and any other type shows it. The property raises no change
            // notification, so later changes to ReqInfo do not update it.
            GeneralReqInfoIsVisible = !_reqManager.ReqInfo.IsSsl && !_reqManager.ReqInfo.IsQwac;
        }

        /// <summary>
        /// While false, CheckReqSaved asks the user before leaving the page. When true, the caller
        /// continues without a question.
        /// </summary>
        protected bool ReqSaved { get; set; } = false;
        protected string ReqFileSavePath { get; set; }
        public bool GeneralReqInfoIsVisible { get; set; }

        protected abstract Task SaveReqToFileAsync();


        public ICommand CommandSaveReqToFile { get; set; }

        public ICommand CommandCreateNextRequest { get; set; }

        protected async Task CreateNextRequestAsync()
        {
            try
            {
                //Check if req has been backed up (saved)
                if (!await CheckReqSaved(false))
                {
                    return;
                }
                // Navigation happens only after Reset returns without throwing. If it throws, the
                // catch shows the error and the user stays on this page.
                _reqManager.Reset();
                _navManager.SetUc(PageNames.SelectRequestType, false, true);
            }
            catch (Exception ex)
            {
                _log.LogError(ex, $"{nameof(CreateNextRequestAsync)} FAILED!!!");
                await _msgService.ShowErrorAsync($"{_locProv.GetVal("SaveRequestVMBase_CreateNextRequestFailed")} - {ex.Message}");
            }
        }

        public ICommand CommandExitApp { get; set; }
        protected abstract Task ExitAppAsync();

        public ICommand CommandOpenSllQwacLink { get; set; }
        protected async Task OpenSslQwacLinkAsync()
        {
            try
            {
                // UseShellExecute is needed for the shell to open a mailto link with the default
                // mail handler. Any failure to start it lands in the catch below.
                ProcessStartInfo psi = new("mailto:sales@vendor.example") { UseShellExecute = true };
                Process.Start(psi);
            }
            catch (Exception ex)
            {
                _log.LogError(ex, $"{nameof(OpenSslQwacLinkAsync)} FAILED!!!");
                await _msgService.ShowErrorAsync($"{_locProv.GetVal("SaveRequestVMBase_OpenSslQwacLinkAsyncFailed")} - {ex.Message}");
            }
        }

        /// <summary>
        /// Returns true at once when saved; otherwise builds the not-saved text plus an exit or
        /// new-request question (saveFiles true: the exit one) and returns the user's answer.
        /// </summary>
        protected async Task<bool> CheckReqSaved(bool saveFiles)
        {
            if (ReqSaved)
            {
                return true;
            }
            // The question text is appended straight after the not-saved text with no separator,
            // so any spacing must come from the localized strings.
            StringBuilder sb = new(_locProv.GetVal("SaveRequestVMBase_ReqNotSaved"));
            if (saveFiles)
            {
                sb.Append(_locProv.GetVal("SaveRequestVMBase_ExitAppQuestion"));
            }
            else
            {
                sb.Append(_locProv.GetVal("SaveRequestVMBase_CreateAnotherReqQuestion"));
            }
            return await _msgService.ShowQuestionAsync(sb.ToString());
        }
    }
}
