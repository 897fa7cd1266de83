using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using QuariZo.Shared.Models.Navigation;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using QuariZo.Views;

namespace QuariZo.Models;

public class NavigationManager : INavigationManager
{
    private readonly List<object> _userControlHistory;
    private readonly ILogger<NavigationManager> _log;
    private readonly IServiceProvider _services;
    private readonly Shared.Services.Localization.ILocProv _locProv;

    public event NavigatingDelegate? NavigatingBackwards;

    public NavigationManager(
        ILogger<NavigationManager> logger,
        IServiceProvider services,
        Shared.Services.Localization.ILocProv locProv)
    {
        _userControlHistory = new List<object>();
        _log = logger;
        _services = services;
        _locProv = locProv;
    }

    public bool CanGoBack => _userControlHistory.Count > 0;


    /// <summary>
    /// Navigates to new UserControl and sets it as the new content of the MainWindow.
    /// </summary>
    /// <param name="newPage">Enum member of page that we want to navigate to</param>
    /// <param name="addCurrentUcToHistory">true -> current UC is added to history - it will be displayed later when user hit button back</param>
    /// <param name="clearHistory">true -> UC history is cleared (GoBack button is disabled)</param>
    /// <exception cref="Exception"></exception>
    public void SetUc(PageNames newPage, bool addCurrentUcToHistory, bool clearHistory = false)
    {
        SetUc(_services, newPage, addCurrentUcToHistory, clearHistory);
    }

    /// <summary>
    /// Navigates to new UserControl and sets it as the new content of the MainWindow.
    /// </summary>
    /// <param name="serviceProvider">service provider which is used to load required UC with ViewModel</param>
    /// <param name="newPage">Enum member name of page that we want to navigate to</param>
    /// <param name="addCurrentUcToHistory">true -> current UC is added to history - it will be displayed later when user hit button back</param>
    /// <param name="clearHistory">true -> UC history is cleared (GoBack button is disabled)</param>
    /// <exception cref="Exception"></exception>
    public void SetUc(IServiceProvider serviceProvider, PageNames newPage, bool addCurrentUcToHistory, bool clearHistory = false)
    {
        _log.LogDebug("SetUC()...");

        if (Application.Current.MainWindow is not MainWinView mainWin)
        {
            // Only a MainWinView can host wizard pages, so any other main window type is treated
            // as a fatal setup error rather than a silent no-op.
            throw new Exception($"Application.Current.MainWindow has wrong type! Expected type [{typeof(MainWinView)}] but got [{Application.Current.MainWindow.GetType()}]");
        }

        // get type of UserControl and corresponding ViewModel
        var newUcType = GetPageType(newPage);
        // An unmapped page yields a null type here; the view model lookup below also returns null
        // for such a page, so this is the only guard.
        ArgumentNullException.ThrowIfNull(newUcType, nameof(newPage));

        // Navigating to the page already shown does nothing: history is not touched and the clear
        // flag is ignored.
        if (mainWin.CurrentUcType == newUcType)
        {
            _log.LogInformation("New Page is same as current page - skipping navigation");
            return;
        }

        if (addCurrentUcToHistory)
        {
            _log.LogInformation("Flag addCurrentUcToHistory is set to true - adding current page to history list");
            // History stores the live control instance, not its type, so going back restores that
            // page with the state the user left it in.
            _userControlHistory.Add(mainWin.CurrentUserControl);
        }

        // Adding to history runs before clearing, so passing both flags leaves the history empty.
        if (clearHistory)
        {
            _log.LogInformation("Flag clearHistory is set to true - clearing history list");
            // Language-change subscriptions are dropped together with the history, as the controls
            // that held them are no longer reachable.
            _locProv.ClearLangChangedEvent();
            _userControlHistory.Clear();
        }

        // Resolved after the clear, so the new page's view model keeps its language subscription.
        var newUcViewModel = GetViewModel(serviceProvider, newPage);

        _log.LogInformation("Navigating to new Page ({newPage} - {pageName})", newPage, newUcType.Name);
        // CanGoBack is read after the history update, so the back button reflects the new state.
        mainWin.SetUC(newUcType, newUcViewModel, CanGoBack);
    }


    public void GoBack()
    {
        // With nothing stored there is nowhere to return to, so the call is silently ignored.
        if (_userControlHistory.Count <= 0)
        {
            return;
        }

        _log.LogDebug("GoBacK()");

        var lastUc = _userControlHistory.Last();

        // Unlike SetUc, a missing or wrong main window makes this a no-op instead of throwing.
        if (Application.Current.MainWindow is not MainWinView mainWin)
        {
            return;
        }

        // last user control has same type as current -> that should be a problem with duplicated TextBlock name - therefore skipping GoBack
        if (lastUc?.GetType() == mainWin.CurrentUserControl?.GetType())
        {
            _log.LogInformation("GoBack() - lastUc is same as current uc - skipping GoBack");
            return;
        }

        // The entry is removed only once going back will actually happen, so a skipped attempt
        // keeps it for later.
        _userControlHistory.Remove(lastUc);
        _log.LogInformation("Navigating to previous Page ({})", lastUc.GetType()?.Name ?? "(null)");
        // Subscribers are notified before the previous control is shown again.
        OnNavigatingBackwards();
        // The stored instance is shown again instead of a new one, and CanGoBack already counts
        // the removal.
        mainWin.SetUC(lastUc, CanGoBack);
    }

    public void OnNavigatingBackwards()
    {
        NavigatingBackwards?.Invoke();
    }

    public object GetViewModel(PageNames pageName)
    {
        return GetViewModel(_services, pageName);
    }

    /// <summary>
    /// Returns null for a page with no mapping; each mapped view model must be registered, or
    /// GetRequiredService throws.
    /// </summary>
    public object? GetViewModel(IServiceProvider serviceProvider, PageNames pageName)
    {
        object? newVM = pageName switch
        {
            PageNames.SelectRequestType => serviceProvider.GetRequiredService<ViewModels.FirstRequest.SelectReqTypeVM>(),
            PageNames.SetProfile => serviceProvider.GetRequiredService<ViewModels.FirstRequest.SelectProfileVM>(),
            PageNames.SetReqInfoPersonal => serviceProvider.GetRequiredService<ViewModels.FirstRequest.SetReqInfo.PersonalCertSetInfoVM>(),
            PageNames.SetReqInfoServer => serviceProvider.GetRequiredService<ViewModels.FirstRequest.SetReqInfo.ServerCertSetInfoVM>(),
            PageNames.SetReqInfoPseudonym => serviceProvider.GetRequiredService<ViewModels.FirstRequest.SetReqInfo.PseudonymCertSetInfoVM>(),
            PageNames.SetKeyInfo => serviceProvider.GetRequiredService<ViewModels.FirstRequest.SetKeyInfoVM>(),
            PageNames.SummaryReqInfo => serviceProvider.GetRequiredService<ViewModels.FirstRequest.SummaryReqInfoVM>(),
            PageNames.SaveRequest => serviceProvider.GetRequiredService<ViewModels.FirstRequest.SaveRequestVM>(),
            PageNames.SendLog => serviceProvider.GetRequiredService<ViewModels.Dialogs.SendLogVM>(),
            PageNames.RenewalSelectCertificate => serviceProvider.GetRequiredService<ViewModels.Renewal.SelectCertificateVM>(),
            PageNames.RenewalCreateRequest => serviceProvider.GetRequiredService<ViewModels.Renewal.CreateRequestVM>(),
            PageNames.RenewalFinishRenewal => serviceProvider.GetRequiredService<ViewModels.Renewal.FinishRenewalVM>(),
            PageNames.SendExistingRequest => serviceProvider.GetRequiredService<ViewModels.Renewal.SendExistingRequestVM>(),
            _ => null
        };

        return newVM;
    }

    #region Private methods

    /// <summary>
    /// Must list the same pages as GetViewModel, or a page gets a view but no view model, or the
    /// reverse.
    /// </summary>
    private static Type? GetPageType(PageNames pageName)
    {
        return pageName switch
        {
            PageNames.SelectRequestType => typeof(Views.FirstRequest.SelectReqTypeView),
            PageNames.SetProfile => typeof(Views.FirstRequest.SelectProfileView),
            PageNames.SetReqInfoPersonal => typeof(Views.FirstRequest.SetReqInfo.PersonalCertSetInfoView),
            PageNames.SetReqInfoServer => typeof(Views.FirstRequest.SetReqInfo.ServerCertSetInfoView),
            PageNames.SetReqInfoPseudonym => typeof(Views.FirstRequest.SetReqInfo.PseudonymCertSetInfoView),
            PageNames.SetKeyInfo => typeof(Views.FirstRequest.SetKeyInfoView),
            PageNames.SummaryReqInfo => typeof(Views.FirstRequest.SummaryReqInfoView),
            PageNames.SaveRequest => typeof(Views.FirstRequest.SaveRequestView),
            PageNames.SendLog => typeof(Views.Dialogs.SendLogView),
            PageNames.RenewalSelectCertificate => typeof(Views.Renewal.SelectCertificateView),
            PageNames.RenewalCreateRequest => typeof(Views.Renewal.CreateRequestView),
            PageNames.RenewalFinishRenewal => typeof(Views.Renewal.FinishRenewalView),
            PageNames.SendExistingRequest => typeof(Views.Renewal.SendExistingRequestView),
            _ => null
        };
    }
    

    #endregion

}
