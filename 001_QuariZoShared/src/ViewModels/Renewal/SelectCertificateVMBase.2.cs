/*
 * Lets the user pick one of their certificates for renewal and prepares the request page for it.
 * LoadCertificatesAsync fetches certificates from the certificate provider, and fltr keeps those
 * matching the selected tab (qualified or commercial) and the storage filters. If the tab has
 * none, the load switches to the other tab, then sorts the list by expiry. Selecting a certificate
 * sets its IsSelected flag and enables CanGoNext. GoNextAsync takes the subject and SAN from the
 * chosen certificate, reorders the subject, fills a CreateRequestVMBase resolved from a new DI
 * scope and navigates to it. Derived classes supply the commands through InitCommands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows.Input;
using ICA.CertificateProfiles.Definitions.X509Names;
using ICA.NET.ICAPKI2.Exceptions;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.ICAPKI2.Utils;
using QuariZo.Shared.Models.Certificates;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.Crypto;
using QuariZo.Shared.Utils;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.ComponentModel;
using ICA.NET.MVVM;
using System.Diagnostics.CodeAnalysis;

namespace QuariZo.Shared.ViewModels.Renewal
{
    public abstract class SelectCertificateVMBase : ObservableObject
    {
        #region Private fields
        /// <summary>
        /// DI service provider
        /// </summary>
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Logger service
        /// </summary>
        private readonly ILogger<SelectCertificateVMBase> _logger;
        /// <summary>
        /// Navigation manager service
        /// </summary>
        private INavigationManager _navigationManager;
        /// <summary>
        /// Localization service
        /// </summary>
        private readonly ILocProv _locProv;
        /// <summary>
        /// Certificate provider service
        /// </summary>
        private readonly ICertificateProvider _certificateProvider;
        /// <summary>
        /// Message dialog service
        /// </summary>
        private readonly IMsgDialog _dialog;
        /// <summary>
        /// Application configuration manager service
        /// </summary>
        private readonly NCConfigManager _configManager;
        /// <summary>
        /// Selected certificate property backing
        /// </summary>
        private DisplayCertModel _selectedCertificate;
        /// <summary>
        /// Collection of certificates property backing
        /// </summary>
        private ObservableCollection<DisplayCertModel> _certificates;
        /// <summary>
        /// Property backing
        /// </summary>
        private bool _commercialTabIsSelected;
        /// <summary>
        /// The qualified tab starts selected and the commercial tab unselected, so the first load
        /// filters for qualified certificates.
        /// </summary>
        private bool _qualifiedTabIsSelected = true;
        /// <summary>
        /// While this is true, fltr ignores the card and Windows store flags and admits
        /// certificates from any storage.
        /// </summary>
        private bool _allCertsChecked = true;
        private bool _cardCertsChecked = false;
        private bool _winstoreCertsChecked = false;
        /// <summary>
        /// Extracts the subject and subject alternative name from the selected certificate in
        /// GoNextAsync.
        /// </summary>
        private readonly CertificateRenewHelper _renewHelper;
        #endregion

        #region Constructor
        public SelectCertificateVMBase(IServiceProvider serviceProvider,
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

            
            // InitCommands is a virtual call made from the base constructor, so it runs before the
            // body of any derived constructor.
            InitCommands();
        }
        #endregion

        #region Public properties
        public DisplayCertModel SelectedCert
        {
            get => _selectedCertificate;
            // Clears the flag on the previous certificate before flagging the new one, so at most
            // one item carries IsSelected when selection only goes through this setter; null just
            // deselects.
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
                // CanGoNext is computed from SelectedCert, so its change has to be raised here by
                // hand.
                OnPropertyChanged(nameof(CanGoNext));
            }
        }

        /// <summary>
        /// True only while a certificate is selected; GoNextAsync reads SelectedCert without a null
        /// check and depends on this.
        /// </summary>
        public bool CanGoNext => SelectedCert != null;

        public ObservableCollection<DisplayCertModel> Certificates
        {
            get => _certificates;
            set => SetProperty(ref _certificates, value);
        }

        public bool QualifiedTabIsSelected
        {
            get => _qualifiedTabIsSelected;
            set
            {
                // Selecting the qualified tab turns the commercial tab off, and that setter starts
                // the reload. Turning this tab off reloads directly. Either way one switch causes
                // one LoadCertificatesAsync, started without awaiting it.
                SetProperty(ref _qualifiedTabIsSelected, value);
                if (value)
                {
                    this.CommercialTabIsSelected = false;
                }
                else
                {
                    LoadCertificatesAsync();
                }
            }
        }
        public bool CommercialTabIsSelected 
        {
            get => _commercialTabIsSelected;
            set
            {
                // Mirrors QualifiedTabIsSelected: setting true clears the other tab, whose false
                // branch starts the reload.
                SetProperty(ref _commercialTabIsSelected, value);
                if (value)
                {
                    this.QualifiedTabIsSelected = false;
                }
                else
                {
                    LoadCertificatesAsync();
                }
            }
        }

        public bool AllCertsChecked
        {
            get => _allCertsChecked;
            // Changing this does not reload anything; fltr reads the value on the next
            // LoadCertificatesAsync.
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

        #region Commands
        public ICommand GoNextCommand { get; set; }
        public ICommand ViewCertificateCommand { get; set; }
        public ICommand CommandApplyCertsFilter { get; set; }
        public ICommand CommandRefreshCerts { get; set; }
        #endregion
        #endregion

        #region Private methods
        /// <summary>
        /// Called once, from the constructor, to assign the command properties.
        /// </summary>
        protected abstract void InitCommands();
        /// <summary>
        /// Navigates to next page
        /// </summary>
        /// <returns></returns>
        protected async Task GoNextAsync()
        {
            _logger.LogInformation("GoNextAsync()");
            
            try
            {
                await _dialog.ShowWaitDialogAsync("");
                // An interconnected certificate must have its paired certificate loaded; without
                // it the method shows an error and returns, and the finally block still hides the
                // wait dialog.
                if (SelectedCert.HasCertIntercon)
                {
                    if (SelectedCert.CertIntercon_RelatedCert == null)
                    {
                        _logger.LogError("Selected certificate has CertIntercon but related cert was not found!");
                        _logger.LogDebug("Selected cert: {}", SelectedCert.ToJson());
                        await _dialog.ShowErrorAsync(_locProv.GetVal("SelectCertificateVMBase_GoNextAsync_ErrorCertInterconPairCertNotFound"));
                        return;
                    }
                }

                X509NameCollection subject = _renewHelper.ExtractSubjectFromCertificate(SelectedCert);
                SubjectAlternativeNameModel san = _renewHelper.ExctractSubjectAlternativeNameFromCertificate(SelectedCert);

                //Ziskat viewmodel CreateRequestVMBase na navigation manageru
                //nastavit mu vybrany certifikat
                //naviguj tam
                var uuu = _serviceProvider.CreateScope();
                // The new scope resolves the target view model, is stored on it as ServiceScope
                // and is passed to SetUc, so the page and its view model share one set of scoped
                // services.
                var uc = _navigationManager.GetViewModel(uuu.ServiceProvider, PageNames.RenewalCreateRequest);
                // The `is not` test is also false for null, so this one check rejects a missing
                // view model as well as a wrong type.
                if (uc == null || uc is not CreateRequestVMBase)
                {
                    _logger.LogCritical("Invalid ViewModel was returned! Returned was type '{}' but was expected type '{}'",
                        uc?.GetType().FullName ?? "(null)",
                        typeof(CreateRequestVMBase));
                    throw new Exception($"Invalid ViewModel was returned! Returned was type '{uc?.GetType().FullName ?? "(null)"}' but was expected type '{typeof(CreateRequestVMBase)}'");
                }
                var uc_cast = (CreateRequestVMBase)uc;
                uc_cast.SelectedCert = SelectedCert;
                
                // The subject is reordered before both assignments, so CertSubjectRef and the
                // X509NameEx wrappers in CertSubject share the same order.
                OrderSubject(ref subject);
                uc_cast.CertSubjectRef = subject;
                uc_cast.CertSubject = new ObservableCollection<X509NameEx>(subject.ConvertAll(x => new X509NameEx(x)));

                uc_cast.San = san;

                uc_cast.ServiceScope = uuu;

                // The CSP list is loaded before SetUc, so the request page already has it when it
                // appears.
                await uc_cast.LoadCspListAsync();

                //navigate
                _navigationManager.SetUc(
                    uuu.ServiceProvider,
                    PageNames.RenewalCreateRequest,
                    true,
                    false);

                _logger.LogInformation("GoNextAsync() - OK");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "GoNextAsync() - FAILED");
                // The localized text is used as a format string with the exception message as its
                // argument.
                await _dialog.ShowErrorAsync(string.Format(_locProv.GetVal("UnexpectedError"), ex.Message));
            }
            finally 
            { 
                _dialog.HideWaitDialog();
            }
        }
        /// <summary>
        /// Applying filters and refreshing both run a full reload, because filtering only happens
        /// inside LoadCertificatesAsync.
        /// </summary>
        protected async Task AppyCertFilterAsync()
        {
            await LoadCertificatesAsync();
        }
        protected async Task RefreshCertsAsync()
        {
            await LoadCertificatesAsync();
        }
        /// <summary>
        /// Shows a wait dialog, fetches every certificate and rebuilds Certificates for the current
        /// tab. If the tab yields nothing, it flips to the other tab. If neither tab yields
        /// anything, it shows an info message and leaves the list empty. On any failure it shows an
        /// error and navigates back.
        /// </summary>
        public async Task LoadCertificatesAsync()
        {
            _logger.LogInformation("LoadCertificatesAsync()");

            try
            {
                // Vypni gui a pis 'Loading...'
                await _dialog.ShowWaitDialogAsync(_locProv.GetVal("SelectCertificateVMBase_LoadCertificatesAsync_LoadingCertificates"));

                // Neither tab selected: returns before fetching, and the existing list is left
                // untouched.
                if (!this.QualifiedTabIsSelected && !this.CommercialTabIsSelected)
                {
                    _logger.LogWarning("No tab is selected (fault state), will not load any certificates!");
                    // both cannot be false
                    
                    return;
                }
                var certs = await _certificateProvider.GetCertificatesAsync(true);

                if (this.Certificates == null)
                {
                    this.Certificates = new();
                }
                // Cleared before filtering because fltr only appends.
                this.Certificates.Clear();

                // Nastavit filtraci podle vybraneho tabu
                fltr(certs);

                // Pokud nenasel zadne certifikaty ve vybranem tabu, zkusit druhy tab
                if (this.Certificates.Count == 0)
                {
                    // The backing fields are switched directly, so no further load starts here.
                    _qualifiedTabIsSelected = !_qualifiedTabIsSelected;
                    // Deriving commercial from the already flipped qualified value keeps exactly
                    // one tab selected. Example: qualified true, commercial false becomes
                    // qualified false, commercial true.
                    _commercialTabIsSelected = !_qualifiedTabIsSelected;
                    // Raised by hand because the setters were bypassed, so the UI still shows the
                    // tab that now holds the results.
                    OnPropertyChanged(nameof(QualifiedTabIsSelected));
                    OnPropertyChanged(nameof(CommercialTabIsSelected));
                    // Provest filtraci pro druhy tab
                    fltr(certs);
                    // Pokud v druhem tabu nic nenalezl, dat message box o nenalezeni
                    if (this.Certificates.Count == 0)
                    {
                        // The list stays empty and the tab stays flipped to the second one that
                        // was tried.
                        await _dialog.ShowInfoAsync(_locProv.GetVal("SelectCertificateVMBase_NoCertForRenewFound"));
                        return;
                    }
                }

                // Replacing the collection through the setter notifies the UI of the new list,
                // ordered by expiry with the soonest first.
                this.Certificates = new ObservableCollection<DisplayCertModel>(this.Certificates.OrderBy(x => x.NotAfterDateTime));

                _logger.LogInformation("LoadCertificatesAsync() - OK");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "LoadCertificatesAsync() - FAILED");
                if (ex.InnerException != null)
                {
                    _logger.LogError(ex.InnerException, "InnerException");
                }
                // For library exceptions, the library's error message is passed through
                // IcaPki2ExceptionParser and the result is appended to the localized error text;
                // other exceptions show only the localized text.
                if (ex is ICAPKI2Exception icapki2_ex)
                {
                    // Overit, jestli chyba je v mapovani spravy chyb z knihovny, jinak vypsat celou chybovou zpravu
                    string icapki2_sys_err = IcaPki2ExceptionParser.GetSystemErrMessageFromIcaPkiEx(_logger, _locProv, icapki2_ex.Icapki2ErrorMessage);
                    // Zobrazit neocekavanou chybu
                    await _dialog.ShowErrorAsync($"{_locProv.GetVal("SelectCertificateVMBase_LoadCertificatesAsync_Error")}:{Environment.NewLine}{icapki2_sys_err}");
                }
                else
                {
                    // Zobrazit neocekavanou chybu
                    await _dialog.ShowErrorAsync(_locProv.GetVal("SelectCertificateVMBase_LoadCertificatesAsync_Error"));
                }
                // Any load failure leaves this page by navigating back.
                _navigationManager.GoBack();
            }
            finally
            {
                // Schovat cekaci dialog a povolit gui
                _dialog.HideWaitDialog();
            }
        }

        /// <summary>
        /// Rebuilds the subject in a fixed X.520 attribute order: commonName, givenName, surname,
        /// countryName, organizationName, organizationalUnitName, organizationIdentifier, then the
        /// other attributes in their original order, then locality, street and postalCode, and
        /// finally every serialNumber. Only the first match of each named OID is moved; duplicates
        /// fall into the middle block. A missing commonName or countryName throws. Example: [C, O,
        /// CN, SERIALNUMBER, X] becomes [CN, C, O, X, SERIALNUMBER]. The incoming collection is
        /// emptied of the moved items, and the caller's reference is replaced.
        /// </summary>
        private void OrderSubject(ref X509NameCollection subject)
        {
            X509NameCollection subject_new = new();

            var cn  = subject.FirstOrDefault(x => x.OID == "2.5.4.3") ?? throw new Exception($"Selected certificate has no CommonName???\nSelected cert: {SelectedCert.ToJson()}");
            var gn  = subject.FirstOrDefault(x => x.OID == "2.5.4.42");
            var sn  = subject.FirstOrDefault(x => x.OID == "2.5.4.4");
            var c   = subject.FirstOrDefault(x => x.OID == "2.5.4.6") ?? throw new Exception($"Selected certificate has no Country???\nSelected cert: {SelectedCert.ToJson()}");
            var o   = subject.FirstOrDefault(x => x.OID == "2.5.4.10");
            var ou  = subject.FirstOrDefault(x => x.OID == "2.5.4.11");
            var oi  = subject.FirstOrDefault(x => x.OID == "2.5.4.97");
            var l   = subject.FirstOrDefault(x => x.OID == "2.5.4.7");
            var sa  = subject.FirstOrDefault(x => x.OID == "2.5.4.9");
            var pc  = subject.FirstOrDefault(x => x.OID == "2.5.4.17");

            // All serialNumber attributes are collected, not just the first, so each one moves to
            // the end.
            var other = subject.Where(x => x.OID == "2.5.4.5").ToList();

            // Remove all
            foreach (var item in other) { subject.Remove(item); }

            subject.Remove(cn);
            subject.Remove(gn);
            subject.Remove(sn);
            subject.Remove(c);
            subject.Remove(o);
            subject.Remove(ou);
            subject.Remove(oi);
            subject.Remove(l);
            subject.Remove(sa);
            subject.Remove(pc);

            subject_new.Add(cn);
            subject_new.AddIfNotNull(gn);
            subject_new.AddIfNotNull(sn);
            subject_new.Add(c);
            subject_new.AddIfNotNull(o);
            subject_new.AddIfNotNull(ou);
            subject_new.AddIfNotNull(oi);
            // Whatever is left after the removals keeps its original relative order here.
            subject_new.AddRange(subject);
            subject_new.AddIfNotNull(l);
            subject_new.AddIfNotNull(sa);
            subject_new.AddIfNotNull(pc);
            subject_new.AddRange(other); // Serial number, etc

            // Override
            subject = subject_new;
        }
        
        /// <summary>
        /// Appends to Certificates, without clearing it, the certificates matching the current tab
        /// and storage filters, each wrapped in a DisplayCertModel.
        /// </summary>
        private void fltr(List<CertificateModel> c)
        {
            CertificateType t_qual;
            switch (_configManager.Config.Environment)
            {
                case AppEnvironment.Prod:
                    t_qual = CertificateType.Prod_Qualified;
                    break;
                case AppEnvironment.Test:
                    t_qual = CertificateType.Test_Qualified;
                    break;
                case AppEnvironment.Dev:
                    t_qual = CertificateType.Dev_Qualified;
                    break;
                // An unrecognized environment falls back to the production certificate types.
                default:
                    t_qual = CertificateType.Prod_Qualified;
                    break;
            }

            // The tab sets depend on the numeric layout of CertificateType. With t_qual equal to
            // N, the qualified tab takes types N and N+10, and the commercial tab takes N+1 and
            // N+11.
            var tab_qual = new[] { t_qual, t_qual + 10 };
            var tab_comm = new[] { t_qual + 1, t_qual + 11 };
            // Only QualifiedTabIsSelected is read here; when it is false the commercial set is
            // used, whatever CommercialTabIsSelected holds.
            var tab = QualifiedTabIsSelected ? tab_qual : tab_comm;

            foreach (var cert in c.Where(x => tab.Any(y => y == x.CertType)))
            {
                bool add = false;
                if (AllCertsChecked)
                {
                    add = true;
                }
                else if ((CardsCertsChecked && cert.IsOnSmartCard) || (WindowsCertsChecked && !cert.IsOnSmartCard))
                {
                    add = true;
                }

                if (add)
                {
                    this.Certificates.Add(new DisplayCertModel(cert));
                }
                
            }
        }
        #endregion
    }

    /// <summary>
    /// A certificate model that the list can show as selected. It is rebuilt from the source
    /// model's Icapki2Cert, the related interconnected certificate is copied over, and its
    /// IsSelected flag notifies the UI.
    /// </summary>
    public class DisplayCertModel : CertificateModel, INotifyPropertyChanged
    {
        private bool _isSelected;
        public DisplayCertModel(CertificateModel certificateModel) : this(certificateModel.Icapki2Cert) 
        {
            this.CertIntercon_RelatedCert = certificateModel.CertIntercon_RelatedCert;
        }
        private DisplayCertModel(Icapki2Certificate cert) : base(cert) 
        { }

        public bool IsSelected 
        { 
            get => _isSelected; 
            set
            {
                _isSelected = value;
                // CallerMemberName fills in "IsSelected"; the event fires on every assignment,
                // even when the value does not change.
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// Carries a default message about a loaded certificate request having the wrong type, plus the
    /// standard message, inner-exception and serialization constructors.
    /// </summary>
    public sealed class InvalidRequestTypeException : Exception
    {
        public InvalidRequestTypeException() : base("Loaded certificate request has invalid type!") { }
        public InvalidRequestTypeException(string message) : base(message) { }
        public InvalidRequestTypeException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public InvalidRequestTypeException(string message, Exception innerException) : base(message, innerException) { }
    }
}
