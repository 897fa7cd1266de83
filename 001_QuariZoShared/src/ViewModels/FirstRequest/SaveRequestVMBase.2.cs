/*
 * Shared base for the step after a first request is built: it holds the services a
 * platform-specific page needs, decides whether the general request details are shown, and gates
 * moving on behind a saved-or-confirm check. Subclasses supply saving and exiting and wire the
 * four commands. CheckReqSaved is the common gate, and CreateNextRequestAsync resets the request
 * manager and returns to request-type selection only once it passes. Nothing here sets ReqSaved,
 * so it stays false until a subclass sets it.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using ICA.NET.ICAPKI2;
using Microsoft.Extensions.DependencyInjection;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Utils;
using ICA.NET.MVVM;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Models.Navigation;
using System.Diagnostics;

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

        /// <summary>
        /// While this is false, CheckReqSaved asks the user before leaving instead of passing
        /// straight through.
        /// </summary>
        protected bool ReqSaved { get; set; }
        protected string ReqFileSavePath { get; set; }

        public bool GeneralReqInfoIsVisible { get; set; }

        public ICommand CommandSaveReqToFile { get; set; }
        public ICommand CommandCreateNextRequest { get; set; }
        public ICommand CommandExitApp { get; set; }
        public ICommand CommandOpenSllQwacLink { get; set; }


        protected abstract Task SaveReqToFileAsync();

        protected abstract Task ExitAppAsync();

        public SaveRequestVMBase(
            ILogger<SaveRequestVMBase> log,
            RequestManager reqManager,
            NCConfigManager configManager,
            ISnackBarService snackService,
            IMsgDialog msgService,
            Icapki2Executor icapki,
            INavigationManager navManager,
            ILocProv locProv)
        {
            _log = log;
            _reqManager = reqManager;
            _configManager = configManager;
            _snackService = snackService;
            _msgService = msgService;
            _icapki = icapki;
            _navManager = navManager;
            _locProv = locProv;
            // General details are hidden for SSL or QWAC requests; e.g. IsSsl true and IsQwac
            // false gives !(true), which is false.
            GeneralReqInfoIsVisible = !(_reqManager.ReqInfo.IsSsl || _reqManager.ReqInfo.IsQwac);
        }

        protected async Task CreateNextRequestAsync()
        {
            try
            {
                // Stops here when the request is unsaved and the user declines; a yes answer
                // continues as if the request were saved.
                if (!(await CheckReqSaved(false)))
                {
                    return;
                }

                // Reset runs only after the gate, so declining keeps the current request intact.
                _reqManager.Reset();
                _navManager.SetUc(PageNames.SelectRequestType);
            }
            catch (Exception ex)
            {
                _log.LogError(ex, $"{nameof(CreateNextRequestAsync)} FAILED!!!");
                await _msgService.ShowErrorAsync(_locProv.GetVal("SaveRequestVMBase_CreateNextRequestFailed") + " - " + ex.Message);
            }
        }

        protected async Task OpenSslQwacLinkAsync()
        {
            try
            {
                // Shell execute hands the mailto URI to the system's default handler; without
                // UseShellExecute a URI cannot be started as a process.
                Process.Start(new ProcessStartInfo("mailto:sales@certoffice.example") { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                _log.LogError(ex, $"{nameof(OpenSslQwacLinkAsync)} FAILED!!!");
                await _msgService.ShowErrorAsync(_locProv.GetVal("SaveRequestVMBase_OpenSslQwacLinkAsyncFailed") + " - " + ex.Message);
            }
        }

        /// <summary>
        /// Returns true without prompting when ReqSaved is set; otherwise it joins the not-saved
        /// text with the exit or next-request question chosen by exitApp, and returns the user's
        /// answer from the question dialog.
        /// </summary>
        protected async Task<bool> CheckReqSaved(bool exitApp)
        {
            if (ReqSaved)
            {
                return true;
            }
            else
            {
                string text = _locProv.GetVal("SaveRequestVMBase_ReqNotSaved");

                if (exitApp)
                {
                    text += _locProv.GetVal("SaveRequestVMBase_ExitAppQuestion");
                }
                else
                {
                    text += _locProv.GetVal("SaveRequestVMBase_CreateAnotherReqQuestion");
                }

                return await _msgService.ShowQuestionAsync(text);
            }
        }
    }
}
