using System.Globalization;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.IO;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Services;
using QuariZo.Shared.Services.Crypto;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using Strings = QuariZo.ResxProvider.Strings.Resources;

// The tests share the config files beside the exe, the software card and the certificate store.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuariZo.Shared.Tests;

/// <summary>
/// What the app's start-up hands the 001 code: the shipped configuration beside the exe, the
/// string lookup, and recording stand-ins for the dialog and navigation services of the WPF app.
/// </summary>
public static class TestApp
{
    public static ILogger<T> Log<T>() => NullLogger<T>.Instance;

    /// <summary>
    /// The shipped files where NCConfigManager looks for them (it appends "\ConfigPaths.json" and
    /// "\Config\Config_Base.json" to the exe folder, as on Windows), loaded as App.OnStartup does.
    /// </summary>
    public static NCConfigManager LoadConfig()
    {
        var dir = IcaDirectory.GetApplicationExeDirectory();
        File.Copy(Path.Combine(dir, "ConfigPaths.json"), dir + @"\ConfigPaths.json", true);
        File.Copy(Path.Combine(dir, "Config", "Config_Base.json"), dir + @"\Config\Config_Base.json", true);
        var config = new NCConfigManager(Log<NCConfigManager>());
        config.DeserializeConfigPaths();
        config.LoadDefaultConfig(null);
        return config;
    }
}

public class TestLocProv : ILocProv
{
    public event LanguageChanged LangChanged;
    public AppLanguage Language { get; private set; } = AppLanguage.cs;

    public void OnLanguageChanged(AppLanguage newLang)
    {
        Language = newLang;
        LangChanged?.Invoke(newLang);
    }

    public void ClearLangChangedEvent() => LangChanged = null;

    public string GetVal(string key) => Strings.ResourceManager.GetString(key, new CultureInfo(Language.ToString())) ?? key;
}

public class TestNavigation : INavigationManager
{
    public List<PageNames> Pages { get; } = new();
    public bool CanGoBack { get; private set; }
    public void SetUc(PageNames newPage, bool addCurrentUcToHistory = true, bool clearHistory = false) => SetUc(null!, newPage, addCurrentUcToHistory, clearHistory);
    public void SetUc(IServiceProvider serviceProvider, PageNames newPage, bool addCurrentUcToHistory = true, bool clearHistory = false)
    {
        Pages.Add(newPage);
        CanGoBack = History(CanGoBack, addCurrentUcToHistory, clearHistory);
    }

    /// <summary>Back after a page change, as NavigationManager keeps its history: the shown page
    /// (none at start) is added unless told not to, and clearing empties it.</summary>
    public static bool History(bool canGoBack, bool addCurrentUcToHistory, bool clearHistory) => !clearHistory && (canGoBack || addCurrentUcToHistory);
    public void GoBack() => Pages.RemoveAt(Pages.Count - 1);
    public object GetViewModel(PageNames pageName) => null!;
    public object GetViewModel(IServiceProvider serviceProvider, PageNames pageName) => null!;
    public event NavigatingDelegate NavigatingBackwards;
    public void OnNavigatingBackwards() => NavigatingBackwards?.Invoke();
}

/// <summary>
/// Records what the pages show; answers questions with <see cref="Answer"/> and the card
/// choice with <see cref="CardChoice"/> (null: cancelled).
/// </summary>
public class TestDialog : IMsgDialog
{
    public List<string> Errors { get; } = new();
    public List<string> Infos { get; } = new();
    public bool Answer { get; set; } = true;
    public Func<IEnumerable<CardProvider>, CardProvider?> CardChoice { get; set; } = cards => cards.First();

    public Task ShowInfoAsync(string title, string message, string btnText) => Info(message);
    public Task ShowInfoAsync(string message, string btnText) => Info(message);
    public Task ShowInfoAsync(string message) => Info(message);
    public Task ShowErrorAsync(string title, string message, string btnText) => Error(message);
    public Task ShowErrorAsync(string message, string btnText) => Error(message);
    public Task ShowErrorAsync(string message) => Error(message);
    public Task<bool> ShowQuestionAsync(string title, string message, string btnPositiveText, string btnNegativeText) => Task.FromResult(Answer);
    public Task<bool> ShowQuestionAsync(string message, string btnPositiveText, string btnNegativeText) => Task.FromResult(Answer);
    public Task<bool> ShowQuestionAsync(string message) => Task.FromResult(Answer);
    public Task ShowWaitDialogAsync(string title, string message) => Task.CompletedTask;
    public Task ShowWaitDialogAsync(string message) => Task.CompletedTask;
    public Task<IDisposable> ShowDisposableWaitDialogAsync(string message) => Task.FromResult<IDisposable>(new MemoryStream());
    public void HideWaitDialog() { }
    public Task<(bool Canceled, CardProvider SelectedCard)> ShowSelectCardDialogAsync(IEnumerable<CardProvider> availableCards) => SelectCard(availableCards);
    public Task<(bool Canceled, CardProvider SelectedCard)> ShowSelectCardDialogAsync(IEnumerable<CardProvider> availableCards, string headerText,
        string subHeaderText, string selectButtonText, string cancelButtonText) => SelectCard(availableCards);
    public Task ShowChangeAppEnvironmentDialogAsync(NCConfigModel config) => Task.CompletedTask;

    private Task Info(string message) { Infos.Add(message); return Task.CompletedTask; }
    private Task Error(string message) { Errors.Add(message); return Task.CompletedTask; }

    private Task<(bool Canceled, CardProvider SelectedCard)> SelectCard(IEnumerable<CardProvider> cards)
    {
        var card = CardChoice(cards);
        return Task.FromResult((card == null, card!));
    }
}

/// <summary>No windows to raise, no reader PIN cache; the snack messages are recorded.</summary>
public class TestDevices : IWindowService, IReaderManager, ISnackBarService
{
    public List<string> Messages { get; } = new();
    public void SetForegroundWindow(System.Diagnostics.Process proccess) { }
    public Task SetCredentialDialogToForeground(CancellationToken token) => Task.CompletedTask;
    public void EnableReaderPinCache(string readerName) { }
    public void ShowDefaultSnack(string message, double duration = ISnackBarService.DefaultDuration) => Messages.Add(message);
    public void ShowSnackCustomBtn(string message, string btnText, Action btnAction, double duration = ISnackBarService.DefaultDuration) => Messages.Add(message);
}
