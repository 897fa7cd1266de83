/*
 * Lets the user pick an existing certificate to renew, then hands its subject and subject
 * alternative name to the create-request page. Each load fetches certificates from the certificate
 * provider. Filter keeps those of the selected tab's types and the checked source and sorts them
 * by expiry, and the result replaces Certificates as DisplayCertModel items. Renewal arguments
 * switch to a TALNEVO mode that reads one card reader and caches its certificates; given a serial
 * number, it selects that certificate and calls GoNextAsync without user input. InitializeAsync
 * must run before LoadCertificatesAsync, and _preventLoadingCertificates stops tab switches made
 * during a load from starting nested loads.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using QuariZo.Shared.Models.Certificates;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Services.Crypto;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using static QuariZo.Shared.Services.Other.NamedArguments;
using QuariZo.Shared.Utils;
using ICA.CertificateProfiles.Definitions.X509Names;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.MVVM;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Linq;
using System.Windows.Input;
using System;
using ICA.NET.ICAPKI2.Exceptions;

namespace QuariZo.Shared.ViewModels.Renewal
{
    /// <summary>
    /// Basic VM for certificate selection, will be derived from both WPF/WinForms projects
    /// </summary>
    public abstract class SelectCertificateVMBase : ObservableObject
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly ILogger<SelectCertificateVMBase> _logger;
        private QuariZo.Shared.Models.Navigation.INavigationManager _navigationManager;
        private readonly ILocProv _locProv;
        private readonly ICertificateProvider _certificateProvider;
        private readonly IMsgDialog _dialog;
        private readonly NCConfigManager _configManager;
        private readonly CertificateRenewHelper _renewHelper;
        /// <summary>
        /// Replaced as a whole by each successful load rather than updated item by item, so
        /// bindings see a new collection through the Certificates setter.
        /// </summary>
        private ObservableCollection<DisplayCertModel> _certificates = new ObservableCollection<DisplayCertModel>();
        /// <summary>
        /// Resolved on the first TALNEVO load by matching the reader name, and not looked up again
        /// once found. It stays null if no present card is in that reader, and that null is then
        /// passed to the provider.
        /// </summary>
        private CardProvider? _cardProviderForTalnevoRenewal = null;
        /// <summary>
        /// Full card certificate list for TALNEVO mode, before filtering; null means it must be
        /// read again, which RefreshCertsAsync forces.
        /// </summary>
        private List<CertificateModel> _cardCertificatesCache;
        private DisplayCertModel _selectedCertificate = null;
        private bool _qualifiedTabIsSelected = true;
        private bool _commercialTabIsSelected = false;
        private bool _filterIsVisible = true;
        private bool _allCertsChecked = true;
        private bool _cardCertsChecked = false;
        private bool _winstoreCertsChecked = false;
        private bool _talnevoRenewal = false;
        private string? _talnevoRenewalReaderName = null;
        private string? _talnevoRenewalCertSn = null;
        /// <summary>
        /// True only when a non-empty serial number came with the renewal arguments; it makes a
        /// load select that certificate and go on to the next page.
        /// </summary>
        private bool _talnevoRenewalContinueAfterCertFound = false;
        /// <summary>
        /// Set by SwitchQualifiedCommercialTabs so that the load the tab setters start returns at
        /// once. That early return skips the finally block, so the flag stays set until the outer
        /// load's finally clears it.
        /// </summary>
        private bool _preventLoadingCertificates = false;

        /// <summary>
        /// Keeps the IsSelected flag on at most the current item when changed through this
        /// property: the previous item is cleared before the new one is marked. CanGoNext is
        /// re-raised because it derives from this value.
        /// </summary>
        public DisplayCertModel SelectedCert
        {
            get { return _selectedCertificate; }
            set
            {
                if (_selectedCertificate != null)
                {
                    _selectedCertificate.IsSelected = false;
                }
                if (value != null)
                {
                    value.IsSelected = true;
                }
                SetProperty(ref _selectedCertificate, value);
                OnPropertyChanged(nameof(CanGoNext));
            }
        }

        public bool CanGoNext => SelectedCert != null;

        public ObservableCollection<DisplayCertModel> Certificates
        {
            get { return _certificates; }
            set
            {
                SetProperty(ref _certificates, value);
            }
        }

        /// <summary>
        /// The two tab flags are kept exclusive by their setters. Setting one to true clears the
        /// other, and that other setter's false branch starts the single reload. The reload is
        /// started without being awaited.
        /// </summary>
        public bool QualifiedTabIsSelected
        {
            get { return _qualifiedTabIsSelected; }
            set
            {
                SetProperty(ref _qualifiedTabIsSelected, value);
                if (value)
                {
                    CommercialTabIsSelected = false;
                }
                else
                {
                    LoadCertificatesAsync();
                }
            }
        }

        /// <summary>
        /// Mirrors QualifiedTabIsSelected: whichever tab is turned on, the other one's false branch
        /// does the reload.
        /// </summary>
        public bool CommercialTabIsSelected
        {
            get { return _commercialTabIsSelected; }
            set
            {
                SetProperty(ref _commercialTabIsSelected, value);
                if (value)
                {
                    QualifiedTabIsSelected = false;
                }
                else
                {
                    LoadCertificatesAsync();
                }
            }
        }

        public bool FilterIsVisible
        {
            get { return _filterIsVisible; }
            set
            {
                SetProperty(ref _filterIsVisible, value);
            }
        }

        /// <summary>
        /// The three source flags only store and notify; they take effect on the next load, when
        /// Filter reads them, which AppyCertFilterAsync triggers.
        /// </summary>
        public bool AllCertsChecked
        {
            get => _allCertsChecked;
            set
            {
                _allCertsChecked = value;
                OnPropertyChanged(nameof(AllCertsChecked));
            }
        }

        public bool CardsCertsChecked
        {
            get => _cardCertsChecked;
            set
            {
                _cardCertsChecked = value;
                OnPropertyChanged(nameof(CardsCertsChecked));
            }
        }

        public bool WindowsCertsChecked
        {
            get => _winstoreCertsChecked;
            set
            {
                _winstoreCertsChecked = value;
                OnPropertyChanged(nameof(WindowsCertsChecked));
            }
        }

        public ICommand GoNextCommand { get; set; }
        public ICommand ViewCertificateCommand { get; set; }
        public ICommand CommandApplyCertsFilter { get; set; }
        public ICommand CommandRefreshCerts { get; set; }

        public SelectCertificateVMBase(
            IServiceProvider serviceProvider,
            ILogger<SelectCertificateVMBase> logger,
            INavigationManager navigationManager,
            ILocProv locProv,
            ICertificateProvider certificateProvider,
            IMsgDialog dialog,
            NCConfigManager configManager,
            CertificateRenewHelper renewHelper)
        {
            _serviceProvider = serviceProvider;
            _logger = logger;
            _navigationManager = navigationManager;
            _locProv = locProv;
            _certificateProvider = certificateProvider;
            _dialog = dialog;
            _configManager = configManager;
            _renewHelper = renewHelper;
            // Derived classes create the commands here; it runs inside this base constructor,
            // before any constructor body of the derived class.
            InitCommands();
        }

        /// <summary>
        /// Relies on SelectedCert being set, which CanGoNext reports. Any exception, including one
        /// from OrderSubject, is caught here and shown as an error dialog. So it never reaches
        /// LoadCertificatesAsync when that method calls this in TALNEVO mode.
        /// </summary>
        protected async Task GoNextAsync()
        {
            _logger.LogInformation($"{nameof(GoNextAsync)}()");
            try
            {
                using (await _dialog.ShowDisposableWaitDialogAsync(""))
                {
                    // A certificate with a CertIntercon pair needs its related certificate,
                    // because a non-master selection is replaced by it below. Without it the step
                    // stops with an error and stays on this page.
                    if (SelectedCert.HasCertIntercon && SelectedCert.CertIntercon_RelatedCert == null)
                    {
                        _logger.LogError("Selected certificate has CertIntercon but related cert was not found!");
                        _logger.LogDebug("Selected cert: {}", SelectedCert.ToJson());
                        await _dialog.ShowErrorAsync(_locProv.GetVal("SelectCertificateVMBase_GoNextAsync_ErrorCertInterconPairCertNotFound"));
                        return;
                    }

                    // Subject and SAN are taken from the certificate the user selected, even when
                    // the request below is made for its related master certificate.
                    X509NameCollection sub = _renewHelper.ExtractSubjectFromCertificate(SelectedCert);
                    SubjectAlternativeNameModel san = _renewHelper.ExctractSubjectAlternativeNameFromCertificate(SelectedCert);
                    // The new scope is handed to the create-request view model through
                    // ServiceScope and is not disposed here, so it lives on with the next page.
                    IServiceScope sc = _serviceProvider.CreateScope();
                    object vm = _navigationManager.GetViewModel(sc.ServiceProvider, PageNames.RenewalCreateRequest);
                    if (vm == null || vm is not CreateRequestVMBase)
                    {
                        _logger.LogCritical("Invalid ViewModel was returned! Returned was type '{}' but was expected type '{}'", vm?.GetType().FullName ?? "(null)", typeof(CreateRequestVMBase));
                        throw new Exception($"Invalid ViewModel was returned! Returned was type '{vm?.GetType().FullName ?? "(null)"}' but was expected type '{typeof(CreateRequestVMBase)}'");
                    }
                    CreateRequestVMBase cr = (CreateRequestVMBase)vm;
                    cr.SelectedCert = SelectedCert;
                    //CertIntercon special cases
                    if (SelectedCert.HasCertIntercon && !SelectedCert.CertIntercon_IsMaster)
                    {
                        cr.SelectedCert = SelectedCert.CertIntercon_RelatedCert;
                    }

                    // The subject is reordered before both the reference collection and its
                    // X509NameEx copy are built, so the next page gets the fixed order.
                    OrderSubject(ref sub);
                    cr.CertSubjectRef = sub;
                    cr.CertSubject = new ObservableCollection<X509NameEx>(sub.ConvertAll(x => new X509NameEx(x)));
                    cr.San = san;
                    cr.ServiceScope = sc;
                    // The CSP list is loaded before navigation so the page has it when shown.
                    await cr.LoadCspListAsync();
                    _navigationManager.SetUc(sc.ServiceProvider, PageNames.RenewalCreateRequest, true, false);
                    _logger.LogInformation($"{nameof(GoNextAsync)}() - OK");
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"{nameof(GoNextAsync)}() - FAILED");
                await _dialog.ShowErrorAsync(string.Format(_locProv.GetVal("UnexpectedError"), ex.Message));
            }
            finally
            {
                // Runs even after the early return or an error, in addition to the disposal of the
                // wait dialog handle.
                _dialog.HideWaitDialog();
            }
        }

        /// <summary>
        /// Source filters are applied inside GetCertificatesAsync, so reloading is all that is
        /// needed for new checkbox values to take effect.
        /// </summary>
        protected async Task AppyCertFilterAsync()
        {
            await LoadCertificatesAsync();
        }

        protected async Task RefreshCertsAsync()
        {
            // Dropping the cache forces the next TALNEVO load to read the card again.
            _cardCertificatesCache = null;
            await LoadCertificatesAsync();
        }

        /// <summary>
        /// This method should be called from individual windows after UC is shown
        /// </summary>
        /// <returns></returns>
        public Task InitializeAsync()
        {
            // Renewal arguments switch to TALNEVO mode and hide the source filter. The certificate
            // is chosen and the process continues automatically only when a serial number was
            // supplied. This must run before LoadCertificatesAsync, which reads these fields.
            RenewalArguments ra = _configManager.NamedArguments as RenewalArguments;
            // Any other type of named arguments, or none, leaves the normal, filterable mode.
            if (ra != null)
            {
                FilterIsVisible = false;
                _talnevoRenewal = true;
                _talnevoRenewalReaderName = ra.ReaderName;
                _talnevoRenewalCertSn = ra.CertificateSerialNumber;
                _talnevoRenewalContinueAfterCertFound = !string.IsNullOrEmpty(ra.CertificateSerialNumber);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// This method should be called from individual windows after InitializeAsync()
        /// </summary>
        /// <returns></returns>
        public async Task LoadCertificatesAsync()
        {
            // Set only while SwitchQualifiedCommercialTabs changes tabs. This return sits before
            // the try, so the finally below does not clear the flag for the outer load.
            if (_preventLoadingCertificates)
            {
                return;
            }

            _logger.LogInformation($"{nameof(LoadCertificatesAsync)}()");
            try
            {
                using (await _dialog.ShowDisposableWaitDialogAsync(_locProv.GetVal("SelectCertificateVMBase_LoadCertificatesAsync_LoadingCertificates")))
                {
                    // Both tabs off is treated as a fault state; the early return still passes
                    // through finally and the wait dialog's disposal.
                    if (!(QualifiedTabIsSelected || CommercialTabIsSelected))
                    {
                        _logger.LogWarning("No tab is selected (fault state), will not load any certificates!");
                        return;
                    }

                    if (_cardProviderForTalnevoRenewal == null && _talnevoRenewal)
                    {
                        List<CardProvider> cp = await _certificateProvider.GetPresentCardsAsync();
                        _cardProviderForTalnevoRenewal = cp.FirstOrDefault(x => x.ReaderName == _talnevoRenewalReaderName);
                    }
                    List<CertificateModel> cert = await GetCertificatesAsync();
                    // The displayed collection is emptied before the checks below, so a load that
                    // ends with no certificates leaves an empty list.
                    Certificates.Clear();

                    // When the current tab has nothing, the other tab is tried once. If it is also
                    // empty, the tab stays switched and the user is only informed. Example: no
                    // qualified certificates but two commercial ones shows the commercial tab with
                    // those two.
                    if (cert.Count == 0)
                    {
                        SwitchQualifiedCommercialTabs();
                        cert = await GetCertificatesAsync();
                        if (cert.Count == 0)
                        {
                            await _dialog.ShowInfoAsync(_locProv.GetVal("SelectCertificateVMBase_NoCertForRenewFound"));
                            return;
                        }
                    }

                    // The TALNEVO serial number may belong to the other tab's type, so the other tab
                    // is searched once before the load fails.
                    if (_talnevoRenewal && _talnevoRenewalContinueAfterCertFound && FindTalnevoCertificate(cert) == null)
                    {
                        SwitchQualifiedCommercialTabs();
                        cert = await GetCertificatesAsync();
                        if (FindTalnevoCertificate(cert) == null)
                        {
                            await _dialog.ShowInfoAsync(_locProv.GetVal("SelectCertificateVMBase_NoCertForRenewFound"));
                            // The throw reaches the catch below, which in TALNEVO mode exits the
                            // process.
                            throw new Exception("Operator certificate provided by TALNEVO was not found in the list of certificates.");
                        }
                    }

                    // A fresh collection is built and assigned, so the Certificates setter raises
                    // one change instead of one per item.
                    ObservableCollection<DisplayCertModel> c = new ObservableCollection<DisplayCertModel>();
                    foreach (var item in cert.ConvertAll(x => new DisplayCertModel(x)))
                    {
                        c.Add(item);
                    }
                    Certificates = c;
                    _logger.LogInformation($"{nameof(LoadCertificatesAsync)}() - OK");

                    // Auto-continue selects from the display items, not from the raw list, so
                    // SelectedCert refers to an item in Certificates.
                    if (_talnevoRenewal && _talnevoRenewalContinueAfterCertFound)
                    {
                        SelectedCert = FindTalnevoCertificate(Certificates);
                        if (SelectedCert == null)
                        {
                            throw new Exception("Operator certificate provided by TALNEVO was not found in the list of certificates.");
                        }


                        // GoNextAsync handles its own errors, so a failure there shows its dialog
                        // and leaves this page open instead of exiting.
                        await GoNextAsync();
                    }
                }
            }
            catch (Exception loadEx)
            {
                _logger.LogError(loadEx, $"{nameof(LoadCertificatesAsync)}() - FAILED");
                if (loadEx.InnerException != null)
                {
                    _logger.LogError(loadEx.InnerException, "InnerException");
                }
                // ICAPKI2 errors get the parsed system message appended to the localized text; any
                // other exception shows only the localized text.
                if (loadEx is ICAPKI2Exception ex)
                {
                    string errMsg = IcaPki2ExceptionParser.GetSystemErrMessageFromIcaPkiEx(_logger, _locProv, ex.Icapki2ErrorMessage);
                    await _dialog.ShowErrorAsync(_locProv.GetVal("SelectCertificateVMBase_LoadCertificatesAsync_Error") + ":" + Environment.NewLine + errMsg);
                }
                else
                {
                    await _dialog.ShowErrorAsync(_locProv.GetVal("SelectCertificateVMBase_LoadCertificatesAsync_Error"));
                }
                // In TALNEVO mode a failed load ends the process with exit code 1 instead of
                // returning to the previous page.
                if (_talnevoRenewal)
                {
                    Environment.Exit(1);
                    return;
                }

                _navigationManager.GoBack();
            }
            finally
            {
                // Clears the suppression set by any tab switch during this load, whether it
                // returned, finished or failed.
                _preventLoadingCertificates = false;
            }
        }

        /// <summary>
        /// Returns a list that Filter has already reduced to the current tab and source and sorted
        /// by expiry.
        /// </summary>
        private async Task<List<CertificateModel>> GetCertificatesAsync()
        {
            List<CertificateModel> cert;
            
            if (_talnevoRenewal)
            {
                // Card certificates are read once per TALNEVO session and cached; the copy is needed
                // because Filter clears and refills the list it is given, which would otherwise
                // shrink the cache to the current tab and source.
                cert = new List<CertificateModel>(_cardCertificatesCache ?? (_cardCertificatesCache = await _certificateProvider.GetCertificatesAsync(_cardProviderForTalnevoRenewal, true)));
            }
            else
            {
                // Outside TALNEVO mode the provider is queried again on every load, with no
                // caching.
                cert = await _certificateProvider.GetCertificatesAsync(true);
            }

            Filter(cert);
            return cert;
        }

        /// <summary>
        /// Rebuilds the subject in a fixed attribute order: common name, given name, surname,
        /// country, organization, organizational unit and organization identifier. Then come every
        /// attribute not named here, in original order, then locality, street and postal code, and
        /// last all serial number attributes. Only the first occurrence of each named type is
        /// moved; later duplicates stay among the remaining attributes. The passed collection loses
        /// the moved entries and the reference is replaced by the new one.
        /// </summary>
        private void OrderSubject(ref X509NameCollection subject)
        {
            X509NameCollection order = new X509NameCollection();
            // A missing common name or country throws; in GoNextAsync this becomes the
            // unexpected-error dialog.
            X509Name cn = subject.FirstOrDefault(x => x.OID == "2.5.4.3") ?? throw new Exception("Selected certificate has no CommonName???\nSelected cert: " + SelectedCert.ToJson());
            X509Name gn = subject.FirstOrDefault(x => x.OID == "2.5.4.42");
            X509Name sn = subject.FirstOrDefault(x => x.OID == "2.5.4.4");
            X509Name c = subject.FirstOrDefault(x => x.OID == "2.5.4.6") ?? throw new Exception("Selected certificate has no Country???\nSelected cert: " + SelectedCert.ToJson());
            X509Name o = subject.FirstOrDefault(x => x.OID == "2.5.4.10");
            X509Name ou = subject.FirstOrDefault(x => x.OID == "2.5.4.11");
            X509Name oi = subject.FirstOrDefault(x => x.OID == "2.5.4.97");
            X509Name l = subject.FirstOrDefault(x => x.OID == "2.5.4.7");
            X509Name street = subject.FirstOrDefault(x => x.OID == "2.5.4.9");
            X509Name postalCode = subject.FirstOrDefault(x => x.OID == "2.5.4.17");
            // All serial number attributes are collected, not just the first, and all go to the
            // end.
            List<X509Name> sn2 = subject.Where(x => x.OID == "2.5.4.5").ToList();
            foreach (var item in sn2)
            {
                subject.Remove(item);
            }
            subject.Remove(cn);
            subject.Remove(gn);
            subject.Remove(sn);
            subject.Remove(c);
            subject.Remove(o);
            subject.Remove(ou);
            subject.Remove(oi);
            subject.Remove(l);
            subject.Remove(street);
            subject.Remove(postalCode);
            order.Add(cn);
            order.AddIfNotNull(gn);
            order.AddIfNotNull(sn);
            order.Add(c);
            order.AddIfNotNull(o);
            order.AddIfNotNull(ou);
            order.AddIfNotNull(oi);
            // Example: CN, O, C, serialNumber, OU, OU becomes CN, C, O, the first OU, then the
            // second OU from this remainder, then serialNumber.
            order.AddRange(subject);
            order.AddIfNotNull(l);
            order.AddIfNotNull(street);
            order.AddIfNotNull(postalCode);
            order.AddRange(sn2);
            subject = order;
        }

        protected abstract void InitCommands();

        /// <summary>
        /// Flips to the other tab. The setters clear the current tab and call
        /// LoadCertificatesAsync, which returns at once because of the flag, so the caller fetches
        /// the certificates itself.
        /// </summary>
        private void SwitchQualifiedCommercialTabs()
        {
            _preventLoadingCertificates = true;
            if (QualifiedTabIsSelected)
            {
                CommercialTabIsSelected = true;
            }
            else
            {
                QualifiedTabIsSelected = true;
            }
        }

        /// <summary>
        /// Generic so it searches both raw CertificateModel lists and the DisplayCertModel
        /// collection. The decimal serial is compared case-insensitively, and with no serial number
        /// set nothing matches.
        /// </summary>
        private T FindTalnevoCertificate<T>(IList<T> c) where T : CertificateModel
        {
            return c.FirstOrDefault(x => x.Icapki2Cert.Properties.SN_DEC.Equals(_talnevoRenewalCertSn, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Filters the list in place, so the caller's list ends up holding only the kept items; in
        /// TALNEVO mode that list is a copy, leaving the cache whole.
        /// </summary>
        private void Filter(List<CertificateModel> c)
        {
            CertificateType[] tab;
            // Environments outside the three named ones fall back to production types.
            CertificateType ct = _configManager.Config.Environment switch
            {
                AppEnvironment.Prod => CertificateType.Prod_Qualified,
                AppEnvironment.Test => CertificateType.Test_Qualified,
                AppEnvironment.Dev => CertificateType.Dev_Qualified,
                _ => CertificateType.Prod_Qualified
            };
            // Each tab covers two types, offset from the environment's qualified value by enum
            // arithmetic: if that value is n, qualified keeps n and n + 10, commercial keeps n + 1
            // and n + 11.
            CertificateType[] qualified = new[] { ct, ct + 10 };
            CertificateType[] commercial = new[] { ct + 1, ct + 11 };
            tab = QualifiedTabIsSelected ? qualified : commercial;

            List<CertificateModel> cert = new List<CertificateModel>(c.Count);

            foreach (CertificateModel item in c.Where(x => tab.Any(y => y == x.CertType)))
            {
                // AllCertsChecked accepts everything; otherwise the card and store flags add their
                // sources, and with no flag set nothing is kept.
                if ( AllCertsChecked || (CardsCertsChecked && item.IsOnSmartCard) || (WindowsCertsChecked && !item.IsOnSmartCard) )
                {
                    cert.Add(item);
                }
            }

            c.Clear();
            c.AddRange(cert);

            // Ascending by NotAfterDateTime, so the certificate that expires first comes first;
            // List.Sort is not stable, so certificates with equal expiry dates may appear in any
            // order.
            c.Sort((l, r) =>
            {
                if (l.NotAfterDateTime == r.NotAfterDateTime)
                {
                    return 0;
                }
                else if (l.NotAfterDateTime > r.NotAfterDateTime)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            });
        }
    }
}
