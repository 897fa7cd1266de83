/*
 * Adds the WPF behaviour to the renewal certificate selection step. It wires commands to the base
 * navigation, filtering and refresh handlers, and shows a chosen certificate in the Windows
 * certificate viewer. ViewCertificate takes PEM text, strips the header and footer markers,
 * decodes the Base64 body, and opens the system dialog owned by the main window.
 */
using QuariZo.Shared.Services.Crypto;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.ViewModels.Renewal;
using Microsoft.Extensions.Logging;
using QuariZo.Shared.Models.Configuration;
using System;
using QuariZo.Shared.Models.Navigation;
using ICA.NET.MVVM.WPF;
using System.Windows.Interop;
using System.Windows;
using System.Security.Cryptography.X509Certificates;

namespace QuariZo.ViewModels.Renewal
{
    public class SelectCertificateVM : SelectCertificateVMBase
    {
        private readonly ILogger<SelectCertificateVMBase> _logger;
        private readonly ILocProv _locProv;
        private readonly IMsgDialog _dialog;

        public SelectCertificateVM(IServiceProvider serviceProvider, ILogger<SelectCertificateVMBase> logger, INavigationManager navigationManager, ILocProv locProv, ICertificateProvider certificateProvider, IMsgDialog dialog, NCConfigManager configManager, CertificateRenewHelper renewHelper) : base(serviceProvider, logger, navigationManager, locProv, certificateProvider, dialog, configManager, renewHelper)
        {
            _logger = logger;
            _locProv = locProv;
            _dialog = dialog;
        }

        protected override void InitCommands()
        {
            GoNextCommand = new GenericCommandAsync(GoNextAsync);
            ViewCertificateCommand = new GenericCommand<string>(ViewCertificate);
            CommandApplyCertsFilter = new GenericCommandAsync(AppyCertFilterAsync);
            CommandRefreshCerts = new GenericCommandAsync(RefreshCertsAsync);
        }

        /// <summary>
        /// Bound to a GenericCommand of string. Being async void, nothing awaits it, so it reports
        /// its own errors.
        /// </summary>
        public async void ViewCertificate(string pem)
        {
            try
            {
                _logger.LogInformation("ViewCertificate(string pem)");
                // Only the exact BEGIN and END CERTIFICATE markers are removed, and the Base64
                // decoder skips the remaining line breaks. Text that is not valid Base64, or not a
                // certificate, throws and lands in the catch.
                var certBytes = Convert.FromBase64String(pem.Replace("-----BEGIN CERTIFICATE-----", "")
                    .Replace("-----END CERTIFICATE-----", "").ReplaceLineEndings());
                var cert = new X509Certificate2(certBytes);
                // The main window's Win32 handle makes that window the owner of the native
                // certificate dialog, which stays modal until closed.
                var wih = new WindowInteropHelper(Application.Current.MainWindow);
                IntPtr windowHandle = wih.Handle;
                X509Certificate2UI.DisplayCertificate(cert, windowHandle);
                _logger.LogInformation("ViewCertificate(string pem) - OK");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "ViewCertificate(string pem) - FAILED");
                // The localised text is used as a format string, with the exception message as its
                // single argument.
                await _dialog.ShowErrorAsync(string.Format(_locProv.GetVal("ViewCertificate_PřiZobrazováníCertifikátuDošloKChybě0"), ex.Message));
            }
        }
    }
}
