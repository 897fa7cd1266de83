/*
 * Dialog window that shows a PDF file in a WebView2 control and returns the user's yes or no
 * answer through DialogResult.
 */
using ICA.NET.IO;
using Microsoft.Web.WebView2.Core;
using System.Windows;

namespace QuariZo.Views.Dialogs
{
    public partial class ShowPdfPreviewDialogView : Window
    {
        private readonly string _pdfFilePath;

        public ShowPdfPreviewDialogView(string pdfFilePath)
        {
            InitializeComponent();
            // The path is used only in Window_Loaded; it must be absolute, since new Uri throws on
            // a relative path.
            _pdfFilePath = pdfFilePath;
        }

        private void NoButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog closes it and makes
            // ShowDialog return this value.
            DialogResult = false;
        }

        private void YesButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // WebView2 keeps its browser data in this folder under the application temp directory.
            string userFolder = System.IO.Path.Combine(IcaDirectory.GetApplicationTempDirectory(true), "WebView2_Cache");

            // 1. Create the environment explicitly
            var env = await CoreWebView2Environment.CreateAsync(null, userFolder);

            // 2. Ensure CoreWebView2 is initialized with that environment
            await WebView.EnsureCoreWebView2Async(env);

            // 3. Set the PDF specific settings
            WebView.CoreWebView2.Settings.HiddenPdfToolbarItems = CoreWebView2PdfToolbarItems.Print | CoreWebView2PdfToolbarItems.Save | CoreWebView2PdfToolbarItems.SaveAs;
            // Context menus and browser shortcut keys are disabled as well, so print and save are
            // not offered there either.
            WebView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
            WebView.CoreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;

            // Forces the light theme whatever the system setting is.
            WebView.CoreWebView2.Profile.PreferredColorScheme = CoreWebView2PreferredColorScheme.Light;

            // 4. Navigate
            WebView.Source = new System.Uri(_pdfFilePath);
        }
    }
}
