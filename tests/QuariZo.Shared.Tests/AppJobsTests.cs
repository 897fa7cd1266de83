/*
 * Tests that run the shared view-model bases through small test subclasses: saving and e-mailing
 * an encrypted help-desk archive, switching the language, picking the CA URLs for the chosen
 * environment, and keeping user settings between runs. Each test loads the config with
 * TestApp.LoadConfig and builds the view model or service with recording fakes in place of the
 * dialog, mail and HTTP. It then runs one command or call and asserts on what the fakes recorded.
 * The archive tests share one static log file, and Unpack decrypts their output with the factory's
 * own private key, read by reflection.
 */
using System.IO.Compression;
using System.Net;
using System.Reflection;
using ICA.NET.Cryptography;
using ICA.NET.ICAPKI2;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.MVVM.WPF;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Services;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.Other;
using QuariZo.Shared.Services.Settings;
using QuariZo.Shared.ViewModels;

// TestApp.LoadConfig copies the shipped config to one shared path; classes running in parallel collide there.
namespace QuariZo.Shared.Tests;

// J20-J24: help-desk archive (saved, e-mailed), language switch, hidden environment switch and the
// settings kept on close, as the 003 view models join them to 001.
public class AppJobsTests
{
    /// <summary>
    /// One unique temp path per run. Every SendLogVM points at it through TrySetLogFilePath, so the
    /// archive tests look for its file name among the entries.
    /// </summary>
    private static readonly string LogFile = Temp(".log");

    /// <summary>
    /// The static constructor runs before the class is first used, so the log exists with the known
    /// text "log line" that J20 compares against.
    /// </summary>
    static AppJobsTests() => File.WriteAllText(LogFile, "log line");

    /// <summary>
    /// The "N" format gives 32 hex digits with no dashes, e.g. qz-&lt;32 hex&gt;.zip.enc, so every
    /// call yields a fresh file name.
    /// </summary>
    private static string Temp(string ext) => Path.Combine(Path.GetTempPath(), $"qz-{Guid.NewGuid():N}{ext}");

    // As 003 MainWinVM: the same commands; ChangeLanguage without the WPF culture.
    private class MainWinVM : MainWinVMBase
    {
        /// <summary>
        /// InitCommands runs in the constructor body, after the base constructor, so the commands
        /// exist once construction ends.
        /// </summary>
        public MainWinVM(NCConfigManager config, ILocProv locProv)
            : base(null!, new TestNavigation(), TestApp.Log<MainWinVMBase>(), locProv, config, null!, null!, new NoUpgrade(), new TestDialog()) => InitCommands();

        protected override void InitCommands()
        {
            CommandSendLog = new GenericCommand(GoSendLog);
            CommandGoBack = new GenericCommand(GoBack);
            CommandGoHome = new GenericCommand(GoHome);
            CommandChangeLanguage = new GenericCommand(ChangeLanguage);
            CommandUpgradeApp = new GenericCommandAsync(UpgradeAppAsync);
        }

        /// <summary>
        /// Blank or non-string input does nothing. "en" and "sk" map to their own values and any
        /// other text maps to cs, e.g. "de" gives cs. The language is stored in the config before
        /// the provider is told of it.
        /// </summary>
        protected override void ChangeLanguage(object param)
        {
            if (param is not string lang || string.IsNullOrWhiteSpace(lang))
                return;
            var appLang = lang switch { "en" => AppLanguage.en, "sk" => AppLanguage.sk, _ => AppLanguage.cs };
            _configManager.UpdateLanguage(appLang);
            _locProv.OnLanguageChanged(appLang);
        }

        /// <summary>
        /// A null Language becomes the enum's zero value through GetValueOrDefault, and its name is
        /// fed back through the same mapping.
        /// </summary>
        public override void InitLanguage() => ChangeLanguage(_configManager.Config.Language.GetValueOrDefault().ToString());
    }

    /// <summary>
    /// Reports no update, and its empty add/remove accessors drop any UpgradeAvailable handler.
    /// </summary>
    private class NoUpgrade : IUpgradeService
    {
        public bool IsEnabled { get; set; }
        public string NewVersionNumber => "";
        public Task<bool> CheckUpdateAsync() => Task.FromResult(false);
        public Task PerformOnlineUpdateIfRequiredAsync() => Task.CompletedTask;
        public void OnUpgrageAvailableChanged() { }
        public event UpgradeAvailableEvent UpgradeAvailable { add { } remove { } }
    }

    // As 003 SendLogVM: the same commands; the save dialog answers saveTo, the log is LogFile.
    private class SendLogVM(NCConfigManager config, ILocProv locProv, IEmailService mail, IMsgDialog dialog, string? saveTo = null)
        : SendLogVMBase(TestApp.Log<SendLogVMBase>(), dialog, mail, locProv, config, new HelpDeskArchiveFactory(TestApp.Log<HelpDeskArchiveFactory>(),
            config, new Icapki2Executor(ICAPKI2.Initialize(TestApp.Log<ICAPKI2>(), IntPtr.Zero, GuiOptions.NONE, InitOptions.NONE))))
    {
        /// <summary>
        /// saveTo defaults to null; only J20 passes a path.
        /// </summary>
        protected override string? ShowSaveFileDialog() => saveTo;

        protected override void InitCommands()
        {
            SendToEmailCommand = new GenericCommandAsync(SendLogToEmailAsync);
            SaveToFileCommand = new GenericCommandAsync(SaveLogToFileAsync);
        }

        protected override void TrySetLogFilePath() => LogFilePath = LogFile;

        /// <summary>
        /// Casts to GenericCommandAsync so the test can await ExecuteAsync and assert on finished
        /// work. Any other command type throws InvalidCastException here.
        /// </summary>
        public Task Run(System.Windows.Input.ICommand command) => ((GenericCommandAsync)command).ExecuteAsync(null);
    }

    /// <summary>
    /// Records the recipients, the attachments and the subject and body. Send records before it
    /// returns 0 or throws the given exception, so the message can be checked on failure too.
    /// </summary>
    private class MailRecorder(Exception? fails = null) : IEmailService
    {
        public List<string> To { get; } = new();
        public List<string> Attachments { get; } = new();
        public (string Subject, string Body)? Sent { get; private set; }
        public IEmailService AddRecipientTo(string email) { To.Add(email); return this; }
        public IEmailService AddRecipientCC(string email) => this;
        public IEmailService AddRecipientBCC(string email) => this;
        public IEmailService AddAttachment(string attchFileName) { Attachments.Add(attchFileName); return this; }
        public int Send(string subject, string body) { Sent = (subject, body); return fails == null ? 0 : throw fails; }
    }

    /// <summary>
    /// Records each request URI and answers 503 ServiceUnavailable, so every call fails once its
    /// URL is known.
    /// </summary>
    private class UrlRecorder : HttpMessageHandler
    {
        public List<string> Urls { get; } = new();
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token)
        {
            Urls.Add(request.RequestUri!.ToString());
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.ServiceUnavailable));
        }
    }

    /// <summary>Decrypts the archive with the factory's own key and gives its entries' texts.</summary>
    private static Dictionary<string, string> Unpack(string archive)
    {
        var bytes = File.ReadAllBytes(archive);
        // The raw bytes must not open as a zip, which shows the archive is encrypted rather than a
        // plain zip.
        Assert.Throws<InvalidDataException>(() => new ZipArchive(new MemoryStream(bytes)));
        // GetRawConstantValue reads the literal value of the private constant; the key is Base64
        // text decoded before decrypting.
        var key = (string)typeof(HelpDeskArchiveFactory).GetField("AES_KEY", BindingFlags.NonPublic | BindingFlags.Static)!.GetRawConstantValue()!;
        using var zip = new ZipArchive(new MemoryStream(EncryptDecrypt.AesDecrypt(Convert.FromBase64String(key), bytes)));
        // Entries are keyed by file name alone; two entries with the same name would make
        // ToDictionary throw.
        return zip.Entries.ToDictionary(e => e.Name, e => new StreamReader(e.Open()).ReadToEnd());
    }

    [Fact]
    public async Task J20_SaveLog_EncryptedArchiveOfLogAndConfigsMovedToChosenFile()
    {
        var config = TestApp.LoadConfig();
        var dialog = new TestDialog();
        var target = Temp(".zip.enc");
        var vm = new SendLogVM(config, new TestLocProv(), new MailRecorder(), dialog, target);
        // The folder and its sibling .zip are filled with "old" beforehand, so the test checks
        // that saving still succeeds when they already exist.
        var stale = Directory.CreateDirectory(Path.GetTempPath() + "\\quarizo"); // left by a run that failed
        File.WriteAllText(Path.Combine(stale.FullName, Path.GetFileName(LogFile)), "old");
        File.WriteAllText(stale.FullName + ".zip", "old");

        await vm.Run(vm.SaveToFileCommand);

        Assert.Empty(dialog.Errors);
        // Exactly one info message, naming the chosen target path, and no error may appear.
        Assert.Equal($"Soubor byl uložen do {target}", Assert.Single(dialog.Infos));
        var entries = Unpack(target);
        Assert.Equal("log line", entries[Path.GetFileName(LogFile)]);
        // The archived server config must match the shipped file's text exactly.
        Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "Config_Server.json")), entries["Config_Server.json"]);
        Assert.Contains("Config_Personal.json", entries.Keys);
        Assert.Contains("helpdesk@localhost", entries["NCConfigManager.json"]);
    }

    [Theory]
    [InlineData(null)]
    [InlineData("MAPI not available")]
    public async Task J21_SendLog_ArchiveHandedToEmailForHelpDesk(string? failure)
    {
        var config = TestApp.LoadConfig();
        var dialog = new TestDialog();
        // A null case mails normally. Otherwise Send throws MailServiceException with that text,
        // which the error dialog must then show.
        var mail = new MailRecorder(failure == null ? null : new MailServiceException(failure));
        var vm = new SendLogVM(config, new TestLocProv(), mail, dialog);

        await vm.Run(vm.SendToEmailCommand);

        Assert.Equal(["helpdesk@localhost"], mail.To);
        Assert.Equal(("QuariZo – diagnostický log", "Diagnostický log je v příloze."), mail.Sent);
        var archive = Assert.Single(mail.Attachments);
        Assert.Contains(Path.GetFileName(LogFile), Unpack(archive).Keys);
        // The attached archive stays on disk after sending, so the test deletes it once it has
        // checked it.
        File.Delete(archive);
        Assert.Equal(failure == null ? [] : [$"E-mail se nepodařilo odeslat: {failure}"], dialog.Errors);
    }

    [Theory]
    [InlineData("en", "Commercial personal certificate", "First name", "The diagnostic log is attached.")]
    [InlineData("sk", "Komerčný osobný certifikát", "Meno", "Diagnostický log je v prílohe.")]
    [InlineData("cs", "Komerční osobní certifikát", "Jméno", "Diagnostický log je v příloze.")]
    public void J22_ChangeLanguage_RelocalizesConfigTextsAndPages(string lang, string reqTitle, string header, string mailBody)
    {
        var config = TestApp.LoadConfig();
        var locProv = new TestLocProv();
        config.LoadUserDataSettings([Path.Combine(AppContext.BaseDirectory, "Config", "Config_Personal.json")]);
        var sendLog = new SendLogVM(config, locProv, new MailRecorder(), new TestDialog());
        var main = new MainWinVM(config, locProv);
        // Starts each case from en, so the cs and sk cases are real switches and the en case
        // repeats the same language.
        main.CommandChangeLanguage.Execute("en");

        main.CommandChangeLanguage.Execute(lang);

        // The config texts and the send-log texts share one locProv, so one language change must
        // re-localize both.
        Assert.Equal(reqTitle, config.Config.MasterReqTypes[0].Title!.Value);
        Assert.Equal(header, config.Config.UserDataSettings.ApplicantInfo.FirstName.Header!.Value);
        Assert.Equal(mailBody, sendLog.Hd.EmailBody.Value);
    }

    [Theory]
    [InlineData(AppEnvironment.Dev)]
    [InlineData(AppEnvironment.Test)]
    public async Task J23_ChangedEnvironment_CaUrlsResolveForIt(AppEnvironment env)
    {
        var config = TestApp.LoadConfig();
        var (renewal, otp) = (config.Config.RenewalSettings.RenewalScript, config.Config.Otp4evSettings.UrlIsChecked);
        (renewal.Dev.Qica, renewal.Test.Qica, otp.Dev, otp.Test) = ("http://127.0.0.1:9/r/Dev", "http://127.0.0.1:9/r/Test", "http://127.0.0.1:9/o/Dev", "http://127.0.0.1:9/o/Test");
        var http = new UrlRecorder();
        var client = new CAClient(TestApp.Log<CAClient>(), new HttpClient(http), config);

        config.Config.Environment = env;
        // Both calls fail on the 503 answer; the test only checks which URLs were requested, in
        // order.
        await Assert.ThrowsAnyAsync<Exception>(() => client.PostRenewalRequestAsync("req"));
        await Assert.ThrowsAnyAsync<Exception>(() => client.IsEmailVerifiedAsync("a@b.c", "A B"));

        Assert.Equal([$"http://127.0.0.1:9/r/{env}", $"http://127.0.0.1:9/o/{env}"], http.Urls);
    }

    [Fact]
    public void J24_SettingsSavedOnCloseAreLoadedAtStart()
    {
        var file = Temp(".json");
        var closing = new UserSettingsService(TestApp.Log<UserSettingsService>(), file);
        // ??= creates the settings only when none were set.
        closing.UserSettings ??= new();
        (closing.UserSettings.WindowsIsMaximized, closing.UserSettings.Language, closing.UserSettings.IsDarkTheme) = (true, AppLanguage.sk, true);
        closing.SaveUserSettings();

        var start = new UserSettingsService(TestApp.Log<UserSettingsService>(), file);
        start.LoadUserSettings();

        // Tuple equality compares all three values at once, e.g. (true, sk, true) against what the
        // second service read from the same file.
        Assert.Equal((true, AppLanguage.sk, true), (start.UserSettings.WindowsIsMaximized, start.UserSettings.Language, start.UserSettings.IsDarkTheme));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("null")]
    [InlineData("{ not json")]
    public void J24_MissingOrBadSettingsFile_GivesDefaults(string? content)
    {
        var file = Temp(".json");
        if (content != null)
            File.WriteAllText(file, content);
        var start = new UserSettingsService(TestApp.Log<UserSettingsService>(), file);

        start.LoadUserSettings();

        Assert.Equal((null, null, null), (start.UserSettings.WindowsIsMaximized, start.UserSettings.Language, start.UserSettings.IsDarkTheme));
    }
}
