/*
 * Wraps the inherited upgrade manager behind the app's upgrade service interface. The check,
 * online-update and update methods return at once when IsEnabled is false. CheckUpdateAsync runs
 * the inherited check, logs the outcome, raises UpgradeAvailable when a new version exists, and
 * turns any exception into false. PerformOnlineUpdateIfRequiredAsync shows a localized wait dialog
 * around UpdateApplicationAsync unless DontUpgrade is set. UpdateApplicationAsync ends the process
 * when the inherited update reports that installation started.
 */
using ICAUpgradeNet;
using QuariZo.Shared.Services;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using Microsoft.Extensions.Logging;
using System;
using System.Reflection;
using System.Threading.Tasks;
using ICA.NET.Logging.Interface;


namespace QuariZo.Services;

public class UpgradeService : UpgradeManager, IUpgradeService
{
    public bool IsEnabled { get; set; }
    private ILocProv _locProv;

    private ILogger<UpgradeService> _logger;
    private IMsgDialog _msgDialog;

    public event UpgradeAvailableEvent? UpgradeAvailable;

    public UpgradeService(bool isEnabled, ILocProv locProv, ILogger<UpgradeService> logger, IMsgDialog msgDialog, Assembly appAssembly, string upgradeUrl, string distribId, ICA_LogInterface upgradeLog) : base(appAssembly, upgradeUrl, upgradeLog, distribId)
    {
        IsEnabled = isEnabled;
        _locProv = locProv;
        _logger = logger;
        _msgDialog = msgDialog;
    }

    public async Task<bool> CheckUpdateAsync()
    {
        if (! IsEnabled)
            return false;

        try
        {
            // The result is read back from the inherited IsUpgradeAvailable and NewVersionNumber
            // after this await.
            await CheckUpdate();

            if (IsUpgradeAvailable)
            {
                    _logger.LogInformation("Check application update -  New version {} of the application was found.", NewVersionNumber);
                    // Subscribers to UpgradeAvailable are notified only when a newer version was
                    // found, never on a negative check.
                    OnUpgrageAvailableChanged();
            }
            else
            {
                    _logger.LogInformation("Check application update - No new version of the application was found.");
            }

            return IsUpgradeAvailable;

        }
        catch (Exception e)
        {
            _logger.LogError(e, "Exception occured while detecting app update...");
            // Any failure during the check is reported to callers the same way as "no upgrade
            // available".
            return false;
        }
    }

    public bool DontUpgrade { get; set; }

    public async Task PerformOnlineUpdateIfRequiredAsync()
    {
        if (! IsEnabled)
            return;

        try
        {
            // This early return still runs the finally block, so HideWaitDialog is called even
            // though no wait dialog was shown.
            if (DontUpgrade)
                return;

                _logger.LogDebug("Application upgrade in progress.");

            await _msgDialog.ShowWaitDialogAsync(_locProv.GetVal("DialogWait_Title"), _locProv.GetVal("WaitDlg_UpdateCheckMsg"));

            await UpdateApplicationAsync();

        }
        catch (Exception e)
        {
                _logger.LogError(e, "Error when (checking for) Online Update");
                return;
        }
        finally
        {
            // Runs on success, on a caught exception and on the DontUpgrade return, so the wait
            // dialog never stays open after this method.
            _msgDialog.HideWaitDialog();
        }
    }

    public async Task UpdateApplicationAsync()
    {
        if (!IsEnabled)
            return;

        var res = await MakeUpdate();
        // Only INSTALLATION_STARTED ends the process, with exit code 0; any other result returns
        // to the caller without a message.
        if (res == UpdateResults.INSTALLATION_STARTED)
            Environment.Exit(0);
    }

    public void OnUpgrageAvailableChanged()
    {
        UpgradeAvailable?.Invoke();
    }

    /// <summary>
    /// Explicit interface member that exposes the inherited NewVersionNumber to interface
    /// consumers.
    /// </summary>
    string IUpgradeService.NewVersionNumber
    {
        get { return NewVersionNumber; }
    }
}
