/*
 * Base view model for the main window: it keeps the injected services, exposes bindable state for
 * the top bar, and wraps navigation and app upgrades so that failures are logged instead of
 * thrown. The constructor takes a snapshot of the back-button state and the entry assembly
 * version, then subscribes to the upgrade service's availability event. Derived classes supply
 * command wiring and language handling. InitTopButtons sets button visibility from the
 * configuration and then calls the derived InitLanguage.
 */
using System.Windows.Input;
using Microsoft.Extensions.Logging;
using ICA.NET.MVVM;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services;
using QuariZo.Shared.Services.Settings;

namespace QuariZo.Shared.ViewModels;

public abstract class MainWinVMBase : ObservableObject
	{
		#region Private readonly fields

		protected readonly IServiceProvider _services;
		protected readonly INavigationManager _navManager;
		protected readonly ILogger<MainWinVMBase> _log;
		protected readonly ILocProv _locProv;
		protected readonly NCConfigManager _configManager;
		protected readonly UserSettingsService _userSettingsService;
		protected readonly ISnackBarService _snackService;
		
		private readonly IUpgradeService _upgradeService;
		private readonly IMsgDialog _msgService;

		#endregion

		#region Private (backing) fields

		private string _appVersion;
		private string _pageTitle;
		private bool _btnBackIsEnabled;
		private bool _rbCzechIsChecked;
		private bool _rbSlovakIsChecked;
		private bool _rbEnglishIsChecked;
		private bool _upgradeBtnIsVisible;
		private bool _themeSwitchIsVisible;
		/// <summary>
		/// Starts as true, so the home button is shown until InitTopButtons decides otherwise.
		/// </summary>
		private bool _homeBtnIsVisible = true;

		#endregion

		#region Bindable props

		/// <summary>
		/// Each setter raises OnPropertyChanged on every assignment, even when the value is
		/// unchanged.
		/// </summary>
		public string AppVersion
		{
			get => _appVersion;
			set
			{
				_appVersion = value;
				OnPropertyChanged();
			}
		}

		public string PageTitle
		{
			get => _pageTitle;
			set
			{
				_pageTitle = value;
				OnPropertyChanged();
			}
		}

		public bool BtnBackIsEnabled
		{
			get => _btnBackIsEnabled;
			set
			{
				_btnBackIsEnabled = value;
				OnPropertyChanged();
			}
		}

		public bool RbCzechIsChecked
		{
			get => _rbCzechIsChecked;
			set
			{
				_rbCzechIsChecked = value;
				OnPropertyChanged();
			}
		}

		public bool RbSlovakIsChecked
		{
			get => _rbSlovakIsChecked;
			set
			{
				_rbSlovakIsChecked = value;
				OnPropertyChanged();
			}
		}

		public bool RbEnglishIsChecked
		{
			get => _rbEnglishIsChecked;
			set
			{
				_rbEnglishIsChecked = value;
				OnPropertyChanged();
			}
		}

		public bool HomeBtnIsVisible
		{
			get => _homeBtnIsVisible;
			set
			{
				_homeBtnIsVisible = value;
				OnPropertyChanged();
			}
		}

		public bool UpgradeBtnIsVisible
		{
			get => _upgradeBtnIsVisible;
			set
			{
				_upgradeBtnIsVisible = value;
				OnPropertyChanged();
			}
		}

		public bool ThemeSwitchIsVisible
		{
			get => _themeSwitchIsVisible;
			set
			{
				_themeSwitchIsVisible = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Plain auto-properties raise no change notification, so a command assigned after a
		/// binding has read it will not reach the view.
		/// </summary>
		public ICommand CommandGoBack { get; set; }

		public ICommand CommandGoHome { get; set; }

		public ICommand CommandSendLog { get; set; }

		public ICommand CommandChangeLanguage { get; set; }

		public ICommand CommandUpgradeApp { get; set; }

		#endregion

		public MainWinVMBase(IServiceProvider services,
			INavigationManager navManager,
			ILogger<MainWinVMBase> log,
			ILocProv locProv,
			NCConfigManager configManager,
			UserSettingsService userSettingsService,
			ISnackBarService snackService,
			IUpgradeService upgradeService,
			IMsgDialog msgService)
		{
			_services = services;
			_navManager = navManager;
			_log = log;
			_locProv = locProv;
			_configManager = configManager;
			_userSettingsService = userSettingsService;
			_snackService = snackService;
			_upgradeService = upgradeService;
			_msgService = msgService;

			// Set only here, so this is the navigation state at construction time; nothing in this
			// class refreshes it later.
			BtnBackIsEnabled = _navManager.CanGoBack;
			// The null-conditional chain leaves AppVersion null if there is no entry assembly or
			// any step returns null.
			AppVersion = System.Reflection.Assembly.GetEntryAssembly()?.GetName()?.Version?.ToString();

			_upgradeService.UpgradeAvailable += UpgradeService_UpgradeAvailable;
		}
		
		/// <summary>
		/// The constructor never calls InitCommands, so each derived class has to invoke it itself.
		/// </summary>
		protected abstract void InitCommands();
		protected abstract void ChangeLanguage(object param);
		public abstract void InitLanguage();

		#region Go*() methods

		/// <summary>
		/// Any exception from navigation is logged and swallowed, so the caller never sees a
		/// failure.
		/// </summary>
		public void GoBack()
		{
			try
			{
				_navManager.GoBack();
			}
			catch (Exception ex)
			{
				_log.LogError(ex, "GoBack FAILED!!!");
			}
		}

		protected void GoHome()
		{
			try
			{
				// The two flags passed here are (false, true), the reverse of the (true, false)
				// used for the SendLog and renewal pages.
				_navManager.SetUc(PageNames.SelectRequestType, false, true);
			}
			catch (Exception ex)
			{
				_log.LogError(ex, "GoHome FAILED!!!");
			}
		}

		protected void GoSendLog()
		{
			try
			{
				_navManager.SetUc(PageNames.SendLog, true, false);
			}
			catch (Exception ex)
			{
				_log.LogError(ex, "GoSendLog FAILED!!!");
			}
		}

		protected void GoRenewal()
		{
			try
			{
				_navManager.SetUc(PageNames.RenewalSelectCertificate, true, false);
			}
			catch (Exception ex)
			{
				_log.LogError(ex, "GoRenewal() - FAILED");
			}
		}

		#endregion

		/// <summary>
		/// Upgrade errors are logged and then shown to the user, using the exception message.
		/// </summary>
		protected async Task UpgradeAppAsync()
		{
			try
			{
				await _upgradeService.PerformOnlineUpdateIfRequiredAsync();
			}
			catch (Exception ex)
			{
				_log.LogError(ex, "UpgradeAppAsync FAILED!!!");
				await _msgService.ShowErrorAsync($"Při aktualizování aplikace nastala chyba - {ex.Message}");
			}
		}

		#region Top buttons

		/// <summary>
		/// Initialization of the top buttons
		/// </summary>
		public void InitTopButtons()
		{
			// The home button shows only when no argument config path was given; for example,
			// null, "" or "   " all make it visible.
			HomeBtnIsVisible = string.IsNullOrWhiteSpace(_configManager.ArgumentConfigPath);
			// Falls back to false when Config is null or AllowDarkTheme is null.
			ThemeSwitchIsVisible = _configManager.Config?.AllowDarkTheme ?? false;

			InitLanguage();
		}

		#endregion

		/// <summary>
		/// As an async void event handler, its exceptions cannot be observed by the raiser, so the
		/// outer catch logs anything that escapes.
		/// </summary>
		private async void UpgradeService_UpgradeAvailable()
		{
			try
			{
				// The question is built from two localized parts around the new version number;
				// result is true when the user accepts.
				var result = await _msgService.ShowQuestionAsync($"{_locProv.GetVal("MainWinVMBase_UpdateAvailablePart1")} " +
				                                                 $"{_upgradeService.NewVersionNumber}. " +
				                                                 $"{_locProv.GetVal("MainWinVMBase_UpdateAvailablePart2")}");

				if (result)
				{
					// A failed update is logged and reported, and the upgrade button is then shown
					// so the user can try again. The early return keeps it hidden after success.
					try
					{
						await _upgradeService.PerformOnlineUpdateIfRequiredAsync();
						return;
					}
					catch (Exception ex)
					{
						_log.LogError(ex, "UpgradeService_UpgradeAvailable update FAILED!!!");
						await _msgService.ShowErrorAsync($"Při aktualizování aplikace nastala chyba - {ex.Message}");
					}
				}

				// Reached when the user declines, or when the update threw and was reported.
				UpgradeBtnIsVisible = true;
			}
			catch (Exception e)
			{
				_log.LogError(e, "UpgradeService_UpgradeAvailable FAILED!!!");
			}
		}
	}
