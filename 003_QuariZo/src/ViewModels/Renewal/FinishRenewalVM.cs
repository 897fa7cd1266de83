/*
 * Provides the WPF dialogs used at the end of a renewal. They let the user choose where to save
 * the request file, confirm that it was saved, and show the request id in a RenewSendedView hosted
 * in a ContentDialog. The renewal itself is the base FinishRenewalAsync, bound here as a command
 * with a bool parameter.
 */
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Services.Crypto;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.ViewModels.Renewal;
using QuariZo.Views.Dialogs;
using ICA.NET.MVVM.WPF;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using ModernWpf.Controls;
using System.Windows;

namespace QuariZo.ViewModels.Renewal
{
    public class FinishRenewalVM : FinishRenewalVMBase
    {
        /// <summary>
        /// These keep their own references to services that are also passed to the base
        /// constructor.
        /// </summary>
        private readonly ILogger<FinishRenewalVMBase> _logger;
        private readonly IMsgDialog _dialog;
        private readonly ILocProv _locProv;

        public FinishRenewalVM(ILogger<FinishRenewalVMBase> logger, IDataSigner dataSigner, ICAClient cAClient, IMsgDialog dialog, NCConfigManager configManager, ILocProv locProv, INavigationManager navigationManager) : base(logger, dataSigner, cAClient, dialog, configManager, locProv, navigationManager)
        {
            _logger = logger;
            _dialog = dialog;
            _locProv = locProv;
        }

        protected override void InitCommands()
        {
            FinishRenewalCommand = new GenericCommandAsync<bool>(FinishRenewalAsync);
        }

        /// <summary>
        /// The dialog is modal and synchronous, and its result is wrapped in an already completed
        /// task. The task holds null when the user cancels or closes the dialog, and the chosen
        /// full path otherwise.
        /// </summary>
        protected override Task<string?> ShowSaveFileDialogAsync()
        {
            _logger.LogInformation("ShowSaveFileDialogAsync()");
            // The suggested name is a bare local timestamp in yyyyMMddHHmmss form. AddExtension
            // with DefaultExt appends .req when the user types no extension.
            SaveFileDialog saveFileDialog = new()
            {
                AddExtension = true,
                DefaultExt = ".req",
                Filter = _locProv.GetVal("RequestFile") + "|*.req",
                FileName = DateTime.Now.ToString("yyyyMMddHHmmss"),
                Title = _locProv.GetVal("FinishRenewalVM_ShowSaveFileDialogAsync_DialogTitle")
            };
            if (saveFileDialog.ShowDialog(Application.Current.MainWindow) != true)
            {
                _logger.LogInformation("ShowSaveFileDialogAsync() - OK but dialog got cancelled");
                return Task.FromResult<string?>(null);
            }
            _logger.LogInformation("ShowSaveFileDialogAsync() - OK with selected file {}", saveFileDialog.FileName);
            return Task.FromResult<string?>(saveFileDialog.FileName);
        }

        /// <summary>
        /// Awaits an info dialog that reports the saved path followed by a full stop.
        /// </summary>
        protected override async Task OnRequestFileSavedAsync(string savedFileName)
        {
            await _dialog.ShowInfoAsync(_locProv.GetVal("FinishRenewalVM_ReqSaved") + " " + savedFileName + ".");
        }

        protected override async Task ShowRenewDialogCopyReqId(string reqId)
        {
            var cd = new ContentDialog()
            {
                ContentMaxWidth = 800
            };
            // The view receives the dialog instance as well as the id, and the method returns only
            // after the dialog closes.
            var content = new RenewSendedView(cd, reqId);
            cd.Content = content;
            await cd.ShowAsync();
        }
    }
}
