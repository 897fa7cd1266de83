/*
 * Main window code-behind, holding the view model given by dependency injection as its DataContext
 * and hosting a frame that pages are swapped into. Page changes go through SetUC, which also
 * enables or disables the back button. The frame's own back and forward moves are cancelled, and
 * back is handed to the view model. On closing, the service provider supplies settings,
 * configuration and logging so that window state, language and theme can be saved.
 */
using System;
using System.ComponentModel;
using System.Transactions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using QuariZo.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using ModernWpf.Media.Animation;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Services.Settings;
using ModernWpf;
using Microsoft.Extensions.Logging;
using QuariZo.Shared;
using System.Security.Policy;
using System.Threading.Channels;
using System.Windows.Documents.DocumentStructures;


namespace QuariZo.Views
{
   public partial class MainWinView : Window
   {
      private readonly MainWinVM _vmMainWin = default!;
      /// <summary>
      /// Kept so services can be resolved at close time instead of being passed into the
      /// constructor.
      /// </summary>
      private IServiceProvider _serviceProvider;

      public MainWinView(MainWinVM vmMainWin, IServiceProvider serviceProvider)
      {
         _vmMainWin = vmMainWin;
         DataContext = vmMainWin;
         _serviceProvider = serviceProvider;
         InitializeComponent();
      }

      #region UserControl change logic

      public object CurrentUserControl => MainFrame?.Content;
      /// <summary>
      /// Records the type of the last page requested through either SetUC overload.
      /// </summary>
      public Type CurrentUcType { get; set; } = default!;

      /// <summary>
      /// Navigates to an already built page instance, without a transition animation.
      /// </summary>
      public void SetUC(object newUC, bool canGoBack)
      {
         CurrentUcType = newUC.GetType();
         MainFrame.Navigate(newUC);
         BtnGoBack.IsEnabled = canGoBack;
      }

      /// <summary>
      /// Navigates by page type with a drill-in animation; pages based on BasePage use extraData as
      /// their DataContext when it arrives as the navigation's ExtraData.
      /// </summary>
      public void SetUC(Type newUC, object extraData, bool canGoBack)
      {
         var animation = new DrillInNavigationTransitionInfo();
         CurrentUcType = newUC;
         MainFrame.Navigate(newUC, extraData, animation);
         BtnGoBack.IsEnabled = canGoBack;
      }

      #endregion UserControl change logic

      #region init logic

      public void InitTopButtons()
      {
         // Both init methods do nothing unless the DataContext is a MainWinVM.
         if (DataContext is not MainWinVM vm)
         {
            return;
         }

         vm?.InitTopButtons();
      }

      public void InitLanguage()
      {
         if (DataContext is not MainWinVM vm)
         {
            return;
         }

         vm?.InitLanguage();
      }
      #endregion

      #region Various events logic

      private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
      {
         // Either dimension below its limit gives the compact layout: for example, 1000×650 is
         // compact because 650 < 700.
         if (ActualWidth < 900 || ActualHeight < 700)
         {
            Navbar.Padding = new Thickness(0, 4, 0, 4);
            Body.Padding = new Thickness(36, 8, 36, 8);
         }
         else
         {
            Navbar.Padding = new Thickness(0, 10, 0, 10);
            Body.Padding = new Thickness(84, 16, 84, 16);
         }
      }

      private void MainFrame_Navigating(object sender, NavigatingCancelEventArgs e)
      {
         // Frame journal history is bypassed, so back navigation goes through the view model and
         // forward navigation is dropped.
         if (e.NavigationMode == NavigationMode.Back || e.NavigationMode == NavigationMode.Forward)
         {
            e.Cancel = true;
            if (e.NavigationMode == NavigationMode.Back)
            {
               _vmMainWin.GoBack();
            }
         }
      }

      private void Window_Closing(object sender, CancelEventArgs e)
      {
         var userSettingsService = _serviceProvider.GetRequiredService<UserSettingsService>();
         var config = _serviceProvider.GetRequiredService<NCConfigManager>();
         var logger = _serviceProvider.GetRequiredService<ILogger<MainWinView>>();

         logger.LogInformation("OnExit - saving user data settings");

         // Settings are saved only when there is at most one command-line argument.
         if (config.Arguments is null || config.Arguments.Length <= 1)
         {
            // Creates the settings object if none was loaded, so the assignments below have a
            // target.
            userSettingsService.UserSettings ??= new();
            userSettingsService.UserSettings.WindowsIsMaximized = WindowState == WindowState.Maximized;
            userSettingsService.UserSettings.Language = config.Config.Language;
            userSettingsService.UserSettings.IsDarkTheme = ThemeManager.Current.ApplicationTheme == ApplicationTheme.Dark;
            userSettingsService.SaveUserSettings();
         }
         // Logs the values held by the service whether or not they were saved in this call.
         logger.LogInformation("User data settings saved: windowIsMaximized={}; Language={}", userSettingsService.UserSettings.WindowsIsMaximized, userSettingsService.UserSettings.Language);
      }

      protected override void OnContentRendered(EventArgs e)
      {
         base.OnContentRendered(e);
         // Focuses the window once its content is first rendered.
         Focus();
      }

      #endregion Various events 
   }
}
