/*
 * Base view model for the diagnostic log page. It builds a help-desk archive from LogFilePath and
 * then either moves it to a path the user picks or emails it to the configured help-desk address.
 * It holds the HelpDesk configuration, whose localized string properties are refreshed on every
 * language change. Derived classes provide the save dialog, command wiring and log path.
 * TrySetLogFilePath always runs right before an archive is created.
 */
using System.Reflection;
using System.Windows.Input;
using ICA.NET.MVVM;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Language;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.Other;
using Microsoft.Extensions.Logging;

namespace QuariZo.Shared.ViewModels
{
	public abstract class SendLogVMBase : ObservableObject
	{
		#region Private fields

		private readonly ILogger<SendLogVMBase> _logger;
		protected readonly IMsgDialog _dialog;
		protected readonly IEmailService _emailService;
		protected readonly ILocProv _locProv;
		protected readonly NCConfigManager _configManager;
		protected readonly HelpDeskArchiveFactory _helpDeskArchiveCreationService;
		private HelpDesk _hd;

		#endregion

		#region Bindindables

		public HelpDesk Hd
		{
			get => _hd;
			set => SetProperty(ref _hd, value);
		}

		public string LogFilePath { get; set; }
		public ICommand SaveToFileCommand { get; set; }
		public ICommand SendToEmailCommand { get; set; }

		#endregion

		/// <summary>
		/// Hd must be assigned before OnLangChanged runs, because the handler reflects over Hd.
		/// InitCommands is a virtual call from the base constructor, so a derived override runs
		/// before the derived constructor body has set its own fields.
		/// </summary>
		public SendLogVMBase(ILogger<SendLogVMBase> logger,
			IMsgDialog dialog,
			IEmailService emailService,
			ILocProv locProv,
			NCConfigManager configManager,
			HelpDeskArchiveFactory helpDeskArchiveCreationService)
		{
			_logger = logger;
			_dialog = dialog;
			_emailService = emailService;
			_locProv = locProv;
			_configManager = configManager;
			_helpDeskArchiveCreationService = helpDeskArchiveCreationService;

			Hd = configManager.Config.HelpDesk;

			InitCommands();

			// Subscribe to eventOnLocChanged
			_locProv.LangChanged += OnLangChanged;
			// Language is nullable; when it is null, GetValueOrDefault passes the enum's default
			// value.
			OnLangChanged(_configManager.Config.Language.GetValueOrDefault());
		}

		~SendLogVMBase()
		{
			_locProv.LangChanged -= OnLangChanged;
		}

		private void OnLangChanged(AppLanguage newLang)
		{
			// Only properties whose declared type is exactly XmlLocalizedString are updated. A
			// property holding null would throw here, despite the null-forgiving operator.
			foreach (var prop in Hd.GetType().GetProperties())
			{
				if (prop.PropertyType != typeof(XmlLocalizedString))
				{
					continue;
				}

				// Update every language to properly display correct LangValue
				((XmlLocalizedString)prop.GetValue(Hd)!).UpdateValue(newLang);
			}
		}

		protected async Task SaveLogToFileAsync()
		{
			try
			{
				_logger.LogInformation("SaveLogToFileAsync()");
				await _dialog.ShowWaitDialogAsync(_locProv.GetVal("SaveLogToFileAsync_CreatingDiagnosticFile"));

				TrySetLogFilePath();
				var archive = _helpDeskArchiveCreationService.Create(LogFilePath);
				// The dialog opens after the archive exists; on cancel the archive stays where
				// Create put it, and finally still hides the wait dialog.
				var fileName = ShowSaveFileDialog();

				if (string.IsNullOrEmpty(fileName))
				{
					_logger.LogInformation("User cancelled the SaveFileDialog...");
					return;
				}

				_logger.LogInformation("Moving {} to {}", archive, fileName);
				// Passing overwrite as true replaces any existing file at the chosen path.
				File.Move(archive, fileName, true);
				// The localized text is used as a format string, with the destination path as its
				// argument.
				await _dialog.ShowInfoAsync(string.Format(_locProv.GetVal("SaveLogToFileAsync_FileSavedTo"), fileName));

				_logger.LogInformation("SaveLogToFileAsync() - OK");
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "SaveLogToFileAsync() - FAILED");
				await _dialog.ShowErrorAsync(string.Format(_locProv.GetVal("SaveLogToFileAsync_ErrorWhileSavingFile"), ex.Message));
			}
			finally
			{
				_dialog.HideWaitDialog();
			}
		}

		protected async Task SendLogToEmailAsync()
		{
			try
			{
				_logger.LogInformation("SendLogToEmailAsync()");
				await _dialog.ShowWaitDialogAsync(_locProv.GetVal("SaveLogToFileAsync_CreatingDiagnosticFile"));

				TrySetLogFilePath();
				var archive = _helpDeskArchiveCreationService.Create(LogFilePath);

				// The wait dialog is hidden before sending, and finally hides it again, so
				// HideWaitDialog runs twice on the success path.
				_dialog.HideWaitDialog();

				// This reads the help-desk settings from the configuration directly rather than
				// from Hd. Subject and body use Value, which OnLangChanged keeps in the current
				// language.
				_emailService.AddRecipientTo(_configManager.Config.HelpDesk.Email)
					.AddAttachment(archive)
					.Send(_configManager.Config.HelpDesk.EmailSubject.Value,
						_configManager.Config.HelpDesk.EmailBody.Value);

				_logger.LogInformation("SendLogToEmailAsync() - OK");
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "SendLogToEmailAsync() - FAILED");
				await _dialog.ShowErrorAsync(string.Format(_locProv.GetVal("SendLogToEmailAsync_ErrorSendMail"), ex.Message));
			}
			finally
			{
				_dialog.HideWaitDialog();
			}
		}

		/// <summary>
		/// Returns null or empty when the user cancels; SaveLogToFileAsync then stops without
		/// moving the archive.
		/// </summary>
		protected abstract string? ShowSaveFileDialog();
		protected abstract void InitCommands();
		protected abstract void TrySetLogFilePath();
	}
}
