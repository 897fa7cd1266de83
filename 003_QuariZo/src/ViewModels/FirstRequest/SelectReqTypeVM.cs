/*
 * Desktop page model for choosing what kind of request to start. The constructor forwards services
 * to the base, relays config environment changes as a ConfigManager change, and creates the
 * commands. Selecting a type uses the base SelectReqType. Renewal navigates straight to
 * certificate selection. Sending an existing request loads a .req file into a freshly scoped page
 * model before navigating. ShowSelectProfileDialog implements the base hook by showing the profile
 * picker in a ModernWpf ContentDialog and returning the picker's DialogResult.
 */
using System;
using System.Windows.Input;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.ViewModels.FirstRequest;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using ICA.NET.MVVM.WPF;
using SelectReqTypeVMBase = QuariZo.Shared.ViewModels.FirstRequest.SelectReqTypeVMBase;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Request;
using QuariZo.Views.FirstRequest;
using System.Threading.Tasks;
using Microsoft.Win32;
using System.Windows.Media;
using QuariZo.ViewModels.Renewal;
using Microsoft.Extensions.Options;

namespace QuariZo.ViewModels.FirstRequest;

public class SelectReqTypeVM : SelectReqTypeVMBase
{
    private readonly ILogger<SelectReqTypeVM> _log;
    public SelectReqTypeVM(ILogger<SelectReqTypeVM> log, ILogger<QuariZo.Shared.ViewModels.FirstRequest.SelectReqTypeVMBase> baseLog, ILocProv locProv, IServiceProvider services, INavigationManager navManager, ISnackBarService snackBarService, NCConfigManager configManager, RequestManager reqManager, IMsgDialog msgService)
        : base(baseLog, locProv, services, navManager, snackBarService, configManager, reqManager, msgService)
    {
        _log = log;
        // The environment badge binds ConfigManager.Config.Environment, which has no change notification of its own.
        configManager.Config.EnvironmentChanged += (s, e) => OnPropertyChanged(nameof(ConfigManager));
        InitCommands();
    }

    /// <summary>
    /// These read-only wrappers expose the base's protected message service and config manager to
    /// XAML bindings.
    /// </summary>
    public IMsgDialog MsgDialog
    {
        get { return _msgService; }
    }


    public NCConfigManager ConfigManager { get { return _configManager; } }
    public ICommand CommandSelectReqType { get; set; }

    public ICommand CommandGoSendExistingRequest { get; set; }
    public ICommand CommandGoRenewal { get; set; }

    private void InitCommands()
    {
        // Only the renewal command is synchronous. The other two commands run async handlers.
        CommandSelectReqType = new GenericCommandAsync(SelectReqType);

        CommandGoRenewal = new GenericCommand(GoRenewal);
        CommandGoSendExistingRequest = new GenericCommandAsync(GoSendExistingAsync);
    }


    /// <summary>
    /// Go to send request VM
    /// </summary>
    /// <returns></returns>
    private async Task GoSendExistingAsync()
    {
        try
        {
            // The same scoped provider is passed to SetUc below, so navigation works within the
            // scope that already loaded the file.
            var scVmDoc = _services.CreateScope();
            var sendExistingReqVM = (SendExistingRequestVM)_navManager.GetViewModel(scVmDoc.ServiceProvider, PageNames.SendExistingRequest); //not singleton (OK)


            FileDialog browseFileDlg = new OpenFileDialog
            {
                Filter = _locProv.GetVal("SelectReqTypeVM_ReqFile") + " (*.req)|*.req",
            };

            if (!(browseFileDlg.ShowDialog() ?? false))
            {
                return; // dialog cancelled
            }

            // The file is loaded before navigation, so a load failure keeps the user on this page
            // and shows the localized error below.
            await sendExistingReqVM.LoadRequestFromFileAsync(browseFileDlg.FileName);

            _navManager.SetUc(scVmDoc.ServiceProvider, PageNames.SendExistingRequest);
        }
        catch (Exception e)
        {
            _log.LogError(e, "GoSendExistingAsync() - FAILED");
            await _msgService.ShowErrorAsync(_locProv.GetVal("SelectReqTypeVM_LoadExistingReqErr"));
        }
    }

    protected void GoRenewal()
    {
        try
        {
            // Navigation failures here are only logged, and the user sees no message.
            _navManager.SetUc(PageNames.RenewalSelectCertificate);
        }
        catch (Exception e)
        {
            _log.LogError(e, "GoRenewal() - FAILED");
        }
    }

    protected override async Task<bool> ShowSelectProfileDialog()
    {
        try
        {
            _log.LogInformation("ShowSelectProfileDialog()...");

            var vm = _services.GetRequiredService<SelectProfileVM>();

            var dialogContent = new SelectProfileView
            {
                DataContext = vm
            };

            // The current overlay brush is saved so it can be put back once the
            // transparent-overlay dialog closes.
            var initDialogOverlay = System.Windows.Application.Current.Resources["ContentDialogTopOverlay"];
            System.Windows.Application.Current.Resources["ContentDialogTopOverlay"] = Brushes.Transparent;

            var dialog = new ModernWpf.Controls.ContentDialog
            {
                Content = dialogContent,
                DefaultButton = ModernWpf.Controls.ContentDialogButton.None,
                Background = Brushes.Transparent,
                BorderBrush = Brushes.Transparent,
                IsShadowEnabled = false
            };

            // The picker view model receives the dialog instance before it is shown.
            vm.Dialog = dialog;
            await dialog.ShowAsync();

            System.Windows.Application.Current.Resources["ContentDialogTopOverlay"] = initDialogOverlay;

            // The result comes from the view model, not from the ContentDialog's own button
            // result.
            return vm.DialogResult;
        }
        catch (Exception e)
        {
            _log.LogError(e, "ShowSelectProfileDialog FAILED!!!");
            // Any failure while showing the picker counts as the user declining.
            return false;
        }
    }

}
