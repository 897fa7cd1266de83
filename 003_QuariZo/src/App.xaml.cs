/*
 * Sets up the WPF application's dependency-injection host and then drives startup down one of two
 * paths chosen by the command line. The constructor builds a generic host with log4net logging and
 * registers the services, views and view models. OnStartup starts that host, loads user settings
 * and config paths, and then either opens the renewal flow for named arguments or runs
 * BasicStartupAsync. BasicStartupAsync loads the base config, applies the environment, shows the
 * main window, starts an update check, optionally loads a specific config file and navigates to a
 * page derived from the config's startup settings. Other code reaches services through the static
 * AppHost, which OnExit stops and disposes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using ICAFluentUINet;
using ICAFluentUINet.Abstractions.Dialogs;
using ICA.NET.IO;
using ICA.NET.Logging.MicrosoftExtensionsLogging;
using QuariZo.Models;
using QuariZo.Services;
using QuariZo.Services.Crypto;
using QuariZo.Services.Localization;
using QuariZo.Services.Messages;
using QuariZo.Shared;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Other;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Services.Crypto;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.Other;
using QuariZo.Shared.Services.Settings;
using QuariZo.Shared.Utils;
using QuariZo.ViewModels;
using QuariZo.ViewModels.Dialogs;
using QuariZo.ViewModels.FirstRequest;
using QuariZo.ViewModels.FirstRequest.SetReqInfo;
using QuariZo.ViewModels.Renewal;
using QuariZo.Views;
using QuariZo.Views.Dialogs;
using QuariZo.Views.Renewal;
using ICA.NET.ICAPKI2;
using log4net.Config;
using log4net.Util;
using log4net;
using log4net.Repository;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System.Diagnostics;
using ICA.NET.MVVM.WPF;
using ModernWpf;
using Application = System.Windows.Application;
using ICA.NET.ICAPKI2.Enums;
using System.Net.Http;


namespace QuariZo;

using ICAPKI2 = ICA.NET.ICAPKI2.ICAPKI2;

public partial class App
{
    /// <summary>
    /// Only builds the host; nothing runs yet, and OnStartup calls StartAsync before it resolves
    /// any service.
    /// </summary>
    public App()
    {
        AppHost = Host.CreateDefaultBuilder()
            .UseDefaultServiceProvider((options) =>
            {
                // With validation off, scoped services such as MainWinVM can also be resolved from
                // the root provider, where they then live as long as the host.
                options.ValidateScopes = false; // VM scopes are set manually by Views
            })
            .ConfigureLogging(
                (host, logBuilder) =>
                {
                    string path = $"{IcaDirectory.GetApplicationExeDirectory()}QuariZo.dll.config";

                    // Sets the Microsoft.Extensions.Logging minimum to Debug, so debug entries
                    // reach the log4net provider at all.
                    logBuilder.AddLog4Net().SetMinimumLevel(LogLevel.Debug);
                })
            .ConfigureServices(
                (context, services) =>
                {
                    // Default Activation of Services
                    ConfigureServices(services);
                    ConfigureViewModels(services);
                    ConfigureViews(services);
                })
            .Build();
    }

    /// <summary>
    /// Static so code outside constructor injection can resolve services; it is assigned only in
    /// the constructor.
    /// </summary>
    public static IHost AppHost { get; private set; }

    /// <summary>
    /// Null until OnStartup resolves it from the started host, which is why the catch block and
    /// OnExit use the null-conditional operator.
    /// </summary>
    ILogger _log;

    /// <summary>
    /// async void because it overrides a framework method that nothing awaits; every exception is
    /// caught inside, logged, and ends the process.
    /// </summary>
    protected override async void OnStartup(StartupEventArgs e)
    {
        try
        {
            var appName = Assembly.GetExecutingAssembly().GetName();
            await AppHost.StartAsync();

            _log = AppHost.Services.GetRequiredService<ILogger<App>>();
            _log.LogInformation("-------------------- {0} v{1} --------------------", appName.Name, appName.Version);

            // Hooked only once the logger exists; exceptions raised before this point are handled
            // by the outer catch alone.
            AppDomain.CurrentDomain.UnhandledException += (sender, args) => _log!.LogError("Unhandled exception: {0}", args.ExceptionObject);
            UserSettingsService userSettingsService = AppHost.Services.GetRequiredService<UserSettingsService>();
            // Loaded before any window is resolved because BasicStartupAsync reads
            // WindowsIsMaximized from these settings.
            userSettingsService.LoadUserSettings();

            // Makes the legacy code-page encodings that .NET does not ship by default available
            // through Encoding.GetEncoding.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            NCConfigManager config = AppHost.Services.GetRequiredService<NCConfigManager>();

            IMsgDialog msgService = AppHost.Services.GetRequiredService<IMsgDialog>();
            ILocProv locProv = AppHost.Services.GetRequiredService<ILocProv>();

            try
            {
                _log.LogInformation("Loading app configs paths...");
                // Config paths are needed by both startup paths; a failure is logged and rethrown
                // so the outer catch ends the app.
                config.DeserializeConfigPaths(); 
                _log.LogInformation("App config paths loaded");
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "Could not load app configuration");
                throw;
            }

            // parse named arguments
            if (ArgumentParser.UseNamedArguments())
            {
                // In named-argument mode the raw and parsed arguments are stored on the config
                // manager; only a RenewalArguments result opens a window from here.
                var result = ArgumentParser.ParseNamedArguments();
                config.Arguments = Environment.GetCommandLineArgs();
                config.NamedArguments = result;

                if (result is NamedArguments.RenewalArguments ra)
                {
                    StartRenewal(config);
                }

            }
            else 
            {
                await BasicStartupAsync(e, userSettingsService, config, msgService, locProv);
            }


            // Runs after the chosen startup path has completed, including the awaited
            // BasicStartupAsync.
            base.OnStartup(e);
        }
        catch (Exception ex)
        {
            _log?.LogCritical(ex, "OnAppStartup FAILED");
            // Exit(1) is called only while ExitCode is still 0, so an exit code already set
            // elsewhere is kept and the process is not forced to exit here.
            await AppHost.StopAsync();

            if (Environment.ExitCode == 0)
                Environment.Exit(1);
        }
    }


    /// <summary>
    /// Opens the main window directly on the certificate selection page of the renewal flow, taking
    /// environment and optional language from the named arguments rather than from a config file's
    /// startup settings.
    /// </summary>
    private void StartRenewal(NCConfigManager config)
    {
        if (config.NamedArguments is not NamedArguments.RenewalArguments ra)
        {
            _log.LogError("Named arguments are not of type RenewalArguments");
            // Reaches the catch in OnStartup, which logs it and exits with code 1.
            throw new Exception("Named arguments are not of type RenewalArguments");
        }
        // The default config is loaded first so that Config exists before its Environment and
        // Language are overwritten below.
        config.LoadDefaultConfig(null); // not used in this case
        config.Config.Environment = ra.Environment;
        if (ra.Language != null)
        {
            config.Config.Language = ra.Language;
        }

        var mainWin = AppHost.Services.GetRequiredService<MainWinView>();
        mainWin.InitTopButtons();
        mainWin.InitLanguage();
        var navMgr = AppHost.Services.GetRequiredService<INavigationManager>();
        navMgr.SetUc(PageNames.RenewalSelectCertificate, false, false);
        mainWin.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        mainWin.Show();
    }


    /// <summary>
    /// Normal startup: base config, environment, main window, update check, optional specific
    /// config, then navigation to the starting page.
    /// </summary>
    private async Task BasicStartupAsync(StartupEventArgs e, UserSettingsService userSettingsService, NCConfigManager configManager, IMsgDialog msgService, ILocProv locProv)
    {
        var argParser = AppHost.Services.GetRequiredService<ArgumentParser>();
        string[] args = Environment.GetCommandLineArgs();

        ArgumentsModel? arguments = argParser.ParseArguments(args);
        configManager.Arguments = args;

        /********************* FIRST load base config **************************/
        try
        {
            _log.LogInformation("Loading base configuration...");
            // A null DefaultConfigPath is passed when no arguments were parsed; a load failure is
            // logged and rethrown to end startup.
            configManager.LoadDefaultConfig(arguments?.DefaultConfigPath);
            _log.LogInformation("Configuration successfully loaded");
        }
        catch (Exception ex)
        {
            _log.LogError(ex, "Load base configuration FAILED!!!");
            throw;
        }
        /***********************************************************************/

        // Set before MainWinView is resolved: its view model builds the update service, which picks its URL for this environment.
        if (arguments.Environment != null)
        {
            _log.LogInformation("Setting environment to {0}", arguments.Environment);
            configManager.Config.Environment = arguments.Environment;
        }

        MainWinView mainWin = AppHost.Services.GetRequiredService<MainWinView>();

        // The saved user setting decides the window state only when it has a value and at most one
        // argument is given; otherwise the config value is applied further down. Setting
        // WindowState before Show lets the window open maximized.
        if (userSettingsService?.UserSettings?.WindowsIsMaximized != null && e.Args?.Length <= 1)
            mainWin.WindowState = userSettingsService.UserSettings.WindowsIsMaximized!.Value ? WindowState.Maximized : WindowState.Normal; //https://stackoverflow.com/questions/56704005/wpf-and-c-sharp-maximizing-a-window-before-showing-it

        // Only an explicit AllowDarkTheme of true keeps ModernWpf's theme; false, null or a
        // missing config forces Light.
        if (configManager.Config?.AllowDarkTheme != true)
        {
            ModernWpf.ThemeManager.Current.ApplicationTheme = ApplicationTheme.Light;
        }

        /********************* SECOND load environment specific config **************************/
        mainWin.Show();


        // The update check is started but not awaited, so startup continues while it runs.
        _ = App.AppHost.Services.GetRequiredService<IUpgradeService>().CheckUpdateAsync();

        if (!string.IsNullOrWhiteSpace(arguments?.SpecificConfigPath))
        {
            // A missing specific config file shows a localized error, disables the upgrade service
            // and throws, so the outer catch stops the host and exits.
            if (!File.Exists(arguments.SpecificConfigPath))
            {
                await msgService.ShowErrorAsync(locProv.GetVal("App_LoadSpecificConfigErr")); //Popup dialog shows up
                App.AppHost.Services.GetRequiredService<IUpgradeService>().IsEnabled = false;
                throw new FileNotFoundException($"Config file not found on path {arguments.SpecificConfigPath}");
            }

            // Remembered so the same path can be appended to the user-data sources further down.
            configManager.ArgumentConfigPath = arguments.SpecificConfigPath;
            configManager.LoadSpecificConfig(arguments.SpecificConfigPath);
        }
        /******************************************************************************************/
        if (userSettingsService.UserSettings?.WindowsIsMaximized == null || e.Args.Length > 1)
            mainWin.WindowState = configManager.Config?.WindowIsMaximized == true ? WindowState.Maximized : WindowState.Normal; //https://stackoverflow.com/questions/56704005/wpf-and-c-sharp-maximizing-a-window-before-showing-it

        mainWin.InitTopButtons();
        //load request:
        INavigationManager navigationManager = AppHost.Services.GetRequiredService<INavigationManager>();
        RequestManager requestSettingsFacade = App.AppHost.Services.GetRequiredService<RequestManager>();
        // Without StartupSettings the user starts on the request type page; otherwise the target
        // page is derived from those settings after command-line overrides.
        if (configManager.Config?.StartupSettings == null)
        {
            navigationManager?.SetUc(PageNames.SelectRequestType, false);
        }
        else
        {
            RequestTypes targetReqType = default;
            RequestTypes targetSlaveReqType = default;
            // The true call fills the master request type and the false call the slave one; each
            // overrides the config value only when the arguments contain it.
            if (ArgumentToConfigParser.TryGetRequestTypeFromArgs(args, ref targetReqType, true))
                configManager.Config.StartupSettings.TargetReqType = targetReqType;
            if (ArgumentToConfigParser.TryGetRequestTypeFromArgs(args, ref targetSlaveReqType, false))
                configManager.Config.StartupSettings.TargetSlaveReqType = targetSlaveReqType;

            // Called after both overrides, so the chosen page reflects any request types given on
            // the command line.
            PageNames targetPage = requestSettingsFacade.ParseStartupSettingsAndPickPage(configManager);

            // A command-line language is applied only in this startup-settings branch, and
            // InitLanguage reapplies it to the window already shown.
            if (arguments != null && arguments.Language != null)
            {
                configManager.Config.Language = arguments.Language;
                mainWin.InitLanguage();
            }

            // Sources are the configured paths followed, when set, by the specific config path, so
            // that path is the last one passed to LoadUserDataSettings.
            var sourceFileList = requestSettingsFacade.GetConfigurationPaths(configManager.ConfigPaths);
            if (!string.IsNullOrWhiteSpace(configManager.ArgumentConfigPath)) sourceFileList.Add(configManager.ArgumentConfigPath);
            configManager.LoadUserDataSettings(sourceFileList);

            if (targetPage == PageNames.SetReqInfoPersonal)
            {
                // Conditions depend on master type, optional slave type and profile, and are
                // applied before GetSetReqInfoPage picks the concrete page.
                configManager.ApplyAdditionalConditions(requestSettingsFacade.ReqInfo.RequestType, requestSettingsFacade.SlaveReqInfo?.RequestType, requestSettingsFacade.ReqInfo.ProfileType);

                PageNames nextPage = requestSettingsFacade.GetSetReqInfoPage();
                // None means no page exists for this request type and profile combination; the
                // user sees an error and startup stops.
                if (nextPage == PageNames.None)
                {
                    _log.LogError("On selected MasterReqType({}) and Profile({}) cant select page for set req info", requestSettingsFacade.ReqInfo.RequestType, requestSettingsFacade.ReqInfo.ProfileType);
                    await msgService.ShowErrorAsync(locProv.GetVal("SelectReqTypeVMBase_BadCombinationOfReqTypeAndProfile")); //Popup dialog shows up
                    throw new NotSupportedException($"On selected MasterReqType({requestSettingsFacade.ReqInfo.RequestType}) and Profile({requestSettingsFacade.ReqInfo.ProfileType}) cant select page for set req info");
                }

                // Jumps straight to the request info page for this type and profile, skipping the
                // selection pages.
                navigationManager.SetUc(nextPage, false);
            }
            else if (targetPage == PageNames.SelectRequestType || targetPage == PageNames.SetProfile)
            {
                //Workaround for RequestTypes like PersonalCertRenew, PersonalCertChange, etc. Because we cant go back with them
                // SetProfile comes here too: the profile page is the dialog that SelectReqType opens.
                navigationManager.SetUc(PageNames.SelectRequestType, false);

                SelectReqTypeVM selectReqTypeVM   = App.AppHost.Services.GetRequiredService<SelectReqTypeVM>();
                // Looks for the master request model whose master and slave types both equal the
                // startup targets; if none matches, null is passed to SelectReqType.
                MasterReqModel? targetReqTypeModel = configManager.Config.MasterReqTypes.FirstOrDefault(x =>  x.MasterReqType               == configManager.Config.StartupSettings.TargetReqType && 
                                                                                                            x.SlaveReqType                == configManager.Config.StartupSettings.TargetSlaveReqType);
                selectReqTypeVM?.SelectReqType(targetReqTypeModel);
            }
            else navigationManager.SetUc(targetPage, false);
        }
    }

    /// <summary>
    /// Sizes the window to 80% of the primary display's work area, rounded up: a 1920×1040 work
    /// area gives 1536×832.
    /// </summary>
    private void SetMainWinSizeByDisplay(MainWinView mainWin)
    {
        double screenWidth = SystemParameters.WorkArea.Width;
        double screenHeight = SystemParameters.WorkArea.Height;
        double windowWidth = Math.Ceiling(screenWidth * 0.8);
        double windowHeight = Math.Ceiling(screenHeight * 0.8);
        mainWin.Width = windowWidth;
        mainWin.Height = windowHeight;
    }

    public void UpgradeChanged()
    {
    }

    /// <summary>
    /// Stops the host before disposing it, so hosted services shut down before singletons are
    /// released and WPF finishes its exit.
    /// </summary>
    protected override async void OnExit(ExitEventArgs e)
    {
        _log?.LogInformation("OnExit raised. Stopping IoC container");
        await AppHost.StopAsync();
        AppHost.Dispose();
        base.OnExit(e);
    }

    /// <summary>
    /// Most shared state, such as navigation, config, request data and the ICAPKI2 instance, is
    /// singleton; email, client and parsing helpers are transient and new on every resolve.
    /// </summary>
    private void ConfigureServices(IServiceCollection services)
    {
        services.AddSingleton<INavigationManager, NavigationManager>();
        services.AddSingleton<ILocProv, LocProv>();


        services.AddSingleton<IDialogManager, DialogManager>();
        services.AddSingleton<IMsgDialog, MsgDialogsService>();
        services.AddSingleton<ISnackBarService, SnackBarService>();
        services.AddSingleton<NCConfigManager>();
        services.AddSingleton<RequestManager>();

        
        // ICAPKI2
        services.AddSingleton<UnmanagedLoggerFactory>();
        // The ICAPKI2 singleton is created on first resolution with the managed logger plus a
        // native logger handle, and takes its code page from the loaded config, so a config must
        // exist by then.
        services.AddSingleton(e =>
        {
            var outerLogger = e.GetRequiredService<ILogger<ICAPKI2>>();
            var innerLogger = e.GetRequiredService<UnmanagedLoggerFactory>().CreateLogger("QuariZo.ICAPKI2Native");

            var icapki = ICAPKI2.Initialize(outerLogger, innerLogger.Handle, GuiOptions.NONE, InitOptions.NONE);
            var config = e.GetRequiredService<NCConfigManager>();
            icapki.SetCodePage(config.Config.Icapki2.CodePage);
            return icapki;
        });
        services.AddSingleton<Icapki2Executor>();
        services.AddSingleton<IDataSigner, Icapki2Signer>();
        // Scoped, so each scope gets its own certificate provider instance, while Icapki2Executor
        // and the signer are shared.
        services.AddScoped<ICertificateProvider, Icapki2CertificateProvider>();

        // Transient: every consumer gets a new CAClient.
        services.AddTransient<ICAClient, CAClient>();
        services.AddTransient<ArgumentParser>();

        services.AddTransient<CbItemSourceService>();
        services.AddSingleton<ICertificateRequestGenerator, CertificateRequestGenerator>();

        services.AddTransient<IEmailService, EmailService>();
        services.AddScoped<HelpDeskArchiveFactory>();
        services.AddTransient<IEmailVerifyFacade, EmailVerifyFacade>();
        services.AddSingleton<IWindowService, WindowService>();

        services.AddSingleton<IReaderManager, ReaderManager>();
        services.AddScoped<CertificateRenewHelper>();

        services.AddSingleton<IUpgradeService>(e => 
        { 
            var config = e.GetRequiredService<NCConfigManager>(); 
            var logger = e.GetRequiredService<ILogger<UpgradeService>>();
            var log = e.GetRequiredService<UnmanagedLoggerFactory>().CreateLogger("QuariZo.UpgradeNative");

            // When no environment has been set, the Prod URL is chosen.
            string? upgradeUrl = config?.Config?.UpgradeSettings?.UpgradeURL?.GetUrlForEnvironment(config?.Config?.Environment ?? AppEnvironment.Prod);
            // This singleton is built the first time it is resolved, by MainWinVM in
            // BasicStartupAsync. That happens after the base config and environment are set but
            // before any specific config loads, so its URL and flags come from the base config
            // only.
            return new UpgradeService(config.Config.UpgradeSettings.IsEnabled, e.GetRequiredService<ILocProv>(), logger, e.GetRequiredService<IMsgDialog>(), Assembly.GetEntryAssembly(), upgradeUrl, config?.Config?.UpgradeSettings?.DistributionID, log);
        }); 
        
        // Settings live in userDataSettings.json under the user's local application data folder;
        // the folder is created when the service is first resolved.
        services.AddSingleton<UserSettingsService>(e =>
        {
            string savePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\ICA\QuariZo";
            if (!Directory.Exists(savePath))
                Directory.CreateDirectory(savePath);
            string fileName = savePath + @"\userDataSettings.json";

            var loggerService = e.GetRequiredService<ILogger<UserSettingsService>>();
            return new UserSettingsService(loggerService, fileName);
        });


        //***************************** Http ************************************
        services.AddHttpClient();

    }

    /// <summary>
    /// MainWinView is the one shared window; the renewal views are scoped, and
    /// SendExistingRequestView is transient, so each resolve gives a new instance.
    /// </summary>
    private void ConfigureViews(IServiceCollection services)
    {
        services.AddSingleton<MainWinView>();
        services.AddScoped<SelectCertificateView>();
        services.AddScoped<CreateRequestView>();
        services.AddScoped<FinishRenewalView>();
        services.AddTransient<SendExistingRequestView>();
        services.AddScoped<SendLogView>();
    }

    /// <summary>
    /// Scoped view models share their state with everything resolved in the same scope; transient
    /// ones start with fresh state on every resolve.
    /// </summary>
    private void ConfigureViewModels(IServiceCollection services)
    {
        services.AddScoped<MainWinVM>();
        services.AddTransient<SelectReqTypeVM>();
        services.AddTransient<SelectProfileVM>();
        services.AddTransient<PersonalCertSetInfoVM>();
        services.AddTransient<ServerCertSetInfoVM>();
        services.AddTransient<PseudonymCertSetInfoVM>();
        services.AddTransient<SetKeyInfoVM>();
        services.AddTransient<SummaryReqInfoVM>();
        services.AddTransient<SaveRequestVM>();

        services.AddTransient<SelectCertificateVM>();
        services.AddScoped<CreateRequestVM>();
        services.AddScoped<FinishRenewalVM>();
        services.AddScoped<SendExistingRequestVM>();
        services.AddTransient<SendLogVM>();
    }
}
