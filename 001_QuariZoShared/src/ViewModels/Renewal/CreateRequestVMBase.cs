/*
 * Drives the renewal page that turns an existing certificate into new PKCS#10 certificate
 * requests, either interactively or in TALNEVO mode, which is switched on when the configuration's
 * named arguments are renewal arguments. Interactively, LoadCspListAsync fills and preselects the
 * provider list, OnLoadedAsync checks the SAN e-mail at the CA, and GoNextAsync validates input,
 * finds the source card, picks a target card, builds a master request (plus a slave request for a
 * linked certificate) and hands everything to the finish-renewal view model. In TALNEVO mode,
 * TalnevoRenewalGoNextAsync waits for the old and possibly a new card in one reader, generates
 * keys and requests, writes them as JSON to the output file and closes the application. Both paths
 * share SelectedCert, SelectedCsp, ChallengePassword, the e-mail-removed flag and the card checks
 * in CheckCardIsAllowed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using ICA.CertificateProfiles.Definitions.AcroForms;
using ICA.CertificateProfiles.Definitions.X509Names;
using ICA.CertificateProfiles.Validators;
using ICA.NET.ICAPKI2;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Exceptions;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.ICAPKI2.Models.Icapki2CertificateProperties;
using ICA.NET.MVVM;
using QuariZo.Shared.Models.Certificates;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Configuration.Restrictions;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Other;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.Crypto;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using static QuariZo.Shared.Services.Other.NamedArguments;
using QuariZo.Shared.Utils;
using QuariZo.Shared.ViewModels.FirstRequest.SummaryReqInfo;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace QuariZo.Shared.ViewModels.Renewal
{
    /// <summary>
    /// Derived classes supply InitCommands, WaitForCardAsync and CloseApplicaton. IDataErrorInfo
    /// feeds field validation into Error/IsValid, and Dispose detaches the language-change handler,
    /// so an instance must be disposed to stop receiving language events.
    /// </summary>
    public abstract class CreateRequestVMBase : ObservableObject, IDataErrorInfo, IDisposable
    {
        #region Fields

        private readonly ILogger<CreateRequestVMBase> _logger;
        private readonly INavigationManager           _navigationManager;
        private readonly ILocProv                     _locProv;
        private readonly IMsgDialog                   _dialog;
        private readonly ICertificateProvider         _certificateProvider;
        private readonly ICertificateRequestGenerator _certificateRequestGenerator;
        private readonly IReaderManager               _readerManager;
        private readonly NCConfigManager              _configManager;
        private readonly CertificateRenewHelper       _renewHelper;
        private readonly IEmailVerifyFacade           _emailVerifyFacade;
        private readonly ISnackBarService             _snackBarService;
        /// <summary>
        /// Set by LoadCspListAsync; when it holds a non-empty AllowedProviders list, that list
        /// replaces the full provider list in CspList.
        /// </summary>
        private          Models.Configuration.Restrictions.Certificate     _certRestriction;

        // TALNEVO
        protected readonly bool _talnevoRenewal;

        private readonly bool                _talnevoRenewalChangeCard;
        private readonly IEnumerable<string> _talnevoRenewalForbiddenReaders;
        private readonly string              _talnevoRenewalReaderName;
        private readonly FileInfo            _talnevoRenewalOutputFile;
        private readonly bool                _talnevoRenewalOpra;

        /// <summary>
        /// Card-number prefixes that CheckCardIsAllowed rejects in TALNEVO mode, alongside the
        /// forbidden reader names.
        /// </summary>
        private readonly IReadOnlyList<string> _talnevoRenewalForbiddenCards;

        /// <summary>
        /// The old card found in the TALNEVO reader. It is kept in a field, so once found, a later
        /// TalnevoRenewalGoNextAsync call skips the search loop.
        /// </summary>
        private CardProvider _card;

        #endregion Fields

        #region Properties

        private CertificateModel _selectedCert;

        public CertificateModel SelectedCert
        {
            get => _selectedCert;
            // Both display properties are derived from the selected certificate, so the binding is
            // told to re-read them whenever it changes.
            set
            {
                SetProperty(ref _selectedCert, value);
                NotifyKuEkuChanged();
            }
        }

        private string _challengePassword;

        public string ChallengePassword
        {
            get => _challengePassword;
            set => SetProperty(ref _challengePassword, value);
        }

        private bool _enableKeyExport = true;

        public bool EnableKeyExport
        {
            get => _enableKeyExport;
            set => SetProperty(ref _enableKeyExport, value);
        }

        private bool _enableStrongKeyProtection = true;

        public bool EnableStrongKeyProtection
        {
            get => _enableStrongKeyProtection;
            set => SetProperty(ref _enableStrongKeyProtection, value);
        }

        private bool _sendZip;

        public bool SendZip
        {
            get => _sendZip;
            set => SetProperty(ref _sendZip, value);
        }

        private bool _sendZipIsvisible = true;

        public bool SendZipIsVisible
        {
            get => _sendZipIsvisible;
            set => SetProperty(ref _sendZipIsvisible, value);
        }

        private ObservableCollection<X509NameEx> _certSubject;

        public ObservableCollection<X509NameEx> CertSubject
        {
            get => _certSubject;
            set => SetProperty(ref _certSubject, value);
        }

        public X509NameCollection CertSubjectRef { get; set; }

        private SubjectAlternativeNameModel _san;

        public SubjectAlternativeNameModel San
        {
            get => _san;
            set => SetProperty(ref _san, value);
        }

        private ObservableCollection<EditableTuple<string, string>> _cspList;

        public ObservableCollection<EditableTuple<string, string>> CspList
        {
            get => _cspList;
            set => SetProperty(ref _cspList, value);
        }

        private bool _selectCspIsVisible = true;

        public bool SelectCspIsVisible
        {
            get => _selectCspIsVisible;
            set => SetProperty(ref _selectCspIsVisible, value);
        }

        private string _selectedCsp;

        public string SelectedCsp
        {
            get => _selectedCsp;
            // IsSelectedCardCsp is computed from this value, so its change notification is raised
            // here too.
            set
            {
                SetProperty(ref _selectedCsp, value);
                OnPropertyChanged("IsSelectedCardCsp");
            }
        }

        /// <summary>
        /// Case-insensitive substring test: a provider name containing "Card" in any casing gives
        /// true; a null SelectedCsp gives false. It decides whether key export and strong key
        /// protection may be requested.
        /// </summary>
        public bool IsSelectedCardCsp => SelectedCsp?.ToLower().Contains("card") ?? false;

        public IServiceScope ServiceScope { get; set; }

        private EmailToVerifyViewModel _emailToVerify;

        /// <summary>
        /// The e-mail of the certificate's alternative names with its state at the CA; null when
        /// there is none or it was removed from the request.
        /// </summary>
        public EmailToVerifyViewModel EmailToVerify
        {
            get => _emailToVerify;
            set => SetProperty(ref _emailToVerify, value);
        }

        /// <summary>
        /// Set once by RemoveEmailFromRequestAsync and never cleared; CreateRequestAsync and
        /// OnLoadedAsync both consult it, so the removal survives SAN re-extraction.
        /// </summary>
        private bool _emailRemoved;

        /// <summary>
        /// Reads SelectedCert without a null check. Each EKU OID is looked up under a key built
        /// from it, e.g. "1.2.3" becomes "_1_2_3"; when no localized text exists, the raw OID is
        /// shown. Item2 keeps the OID itself.
        /// </summary>
        public List<Tuple<string, string>> EkuDisplay
        {
            get
            {
                var res = new List<Tuple<string, string>>();
                foreach (var oid in SelectedCert.Icapki2CertificatePropertiesAsXml.Certificate.ExtendedKeyUsage.OID)
                {
                    var locVal = _locProv.GetVal("_" + oid.Replace(".", "_"));
                    res.Add(new Tuple<string, string>(locVal ?? oid, oid));
                }

                return res;
            }
        }

        /// <summary>
        /// Lists every KeyUsage flag set on the certificate as localized names joined with ", ";
        /// e.g. two set flags A and B give "A, B", the last item being appended without a
        /// separator. Returns null when no certificate is selected.
        /// </summary>
        public string KeyUsageDisplay
        {
            get
            {
                if (SelectedCert == null) { return null; }

                var sb = new StringBuilder();
                var values = Enum.GetValues<KeyUsage>()
                    .Where(x => SelectedCert.Icapki2Cert.Properties.KEY_USAGE.HasFlag(x)).ToList();
                for (var i = 0; i < values.Count - 1; i++)
                {
                    var value = values[i];
                    sb.Append((_locProv.GetVal(value.ToString()) ?? value.ToString()) + ", ");
                }

                sb.Append(_locProv.GetVal(values[values.Count - 1].ToString()) ?? values[values.Count - 1].ToString());

                return sb.ToString();
            }
        }

        #endregion Properties

        #region Ctors

        /// <summary>
        /// The order matters: the locale handler is hooked before the TALNEVO fields are set, and
        /// InitCommands runs last. As a virtual call from the base constructor, it executes before
        /// the derived constructor body, so derived fields assigned there are not yet set.
        /// </summary>
        public CreateRequestVMBase(
            ILogger<CreateRequestVMBase> logger,
            INavigationManager navigationManager,
            ILocProv locProv,
            IMsgDialog dialog,
            ICertificateProvider certificateProvider,
            ICertificateRequestGenerator certificateRequestGenerator,
            NCConfigManager configManager,
            CertificateRenewHelper reneweHelper,
            IReaderManager readerManager,
            IEmailVerifyFacade emailVerifyFacade,
            ISnackBarService snackBarService)
        {
            _logger = logger;
            _navigationManager = navigationManager;
            _locProv = locProv;
            _dialog = dialog;
            _certificateProvider = certificateProvider;
            _certificateRequestGenerator = certificateRequestGenerator;
            _configManager = configManager;
            _renewHelper = reneweHelper;
            _readerManager = readerManager;
            _emailVerifyFacade = emailVerifyFacade;
            _snackBarService = snackBarService;
            // A missing config default (null) becomes false.
            SendZip = _configManager.Config.RenewalSettings.SendCertInZipDefault.GetValueOrDefault();

            _locProv.LangChanged += _locProv_LangChanged;

            if (_configManager.NamedArguments is RenewalArguments renewalArguments)
            {
                _talnevoRenewal = true;
                // In TALNEVO mode the user can neither change the provider nor ask for a ZIP, so
                // both selectors are hidden.
                SelectCspIsVisible = !_talnevoRenewal;
                SendZipIsVisible = !_talnevoRenewal;

                _talnevoRenewalForbiddenReaders = renewalArguments.ForbiddenReaders;
                _talnevoRenewalOutputFile = renewalArguments.RequestFile;
                _talnevoRenewalReaderName = renewalArguments.ReaderName;
                _talnevoRenewalChangeCard = renewalArguments.ChangeCard;
                _talnevoRenewalOpra = renewalArguments.RenewingOperatorCertificate;

                _talnevoRenewalForbiddenCards = renewalArguments.RestricedCardPrefixes;
            }

            InitCommands();
        }

        /// <summary>
        /// Localized texts in the KU/EKU displays and the CSP list labels are rebuilt on a language
        /// switch.
        /// </summary>
        private void _locProv_LangChanged(AppLanguage newLang)
        {
            NotifyKuEkuChanged();
            UpdateCpsListAliases();
        }

        protected abstract void CloseApplicaton();

        private void NotifyKuEkuChanged()
        {
            OnPropertyChanged("EkuDisplay");
            OnPropertyChanged("KeyUsageDisplay");
        }

        /// <summary>
        /// Rebuilds each CSP's label in place in the same shape InitCspListWithAliases produces: a
        /// software-or-card prefix, then the provider name, plus the "recommended" suffix for the
        /// currently selected provider.
        /// </summary>
        private void UpdateCpsListAliases()
        {
            if (CspList == null || CspList.Count <= 0) { return; }

            foreach (var csp in CspList)
            {
                var newVal =
                    (KeyAlgorithmsUtils.SoftwareProviders.Any(x => x == csp.Item1)
                        ? _locProv.GetVal("CreateRequestVMBase_Winstore")
                        : _locProv.GetVal("CreateRequestVMBase_SmartCard")) + csp.Item1;
                if (csp.Item1 == SelectedCsp) { newVal += _locProv.GetVal("CreateRequestVMBase_Recommended"); }

                csp.Item2 = newVal;
            }
        }

        #endregion Ctors

        #region IDataError

        /// <summary>
        /// Holds the current message per validated property. It is only updated when the indexer is
        /// called, usually by data binding, so Error and IsValid reflect only the properties
        /// already validated.
        /// </summary>
        private readonly Dictionary<string, string> _errColl = new();

        public string Error => GetErrors();

        /// <summary>
        /// True when every stored error has been cleared, including when none was ever stored.
        /// </summary>
        public bool IsValid => string.IsNullOrWhiteSpace(Error);

        /// <summary>
        /// Only ChallengePassword is validated. It is optional: empty or whitespace is accepted.
        /// Otherwise "abc" gives the too-short error, a 33-character value the too-long error, and
        /// "ab-cd" the allowed-characters error because only ASCII letters and digits pass. Any
        /// other column yields no error.
        /// </summary>
        public string this[string columnName] {
            get {
                string error = null;

                switch (columnName)
                {
                    case nameof(ChallengePassword):
                        if (string.IsNullOrWhiteSpace(ChallengePassword))
                        {
                            error = null;
                        }
                        else if (ChallengePassword.Length < 4)
                        {
                            error = _locProv.GetVal("SetKeyInfoVMBase_ChallengePwdIsShort");
                        }
                        else if (ChallengePassword.Length > 32)
                        {
                            error = _locProv.GetVal("SetKeyInfoVMBase_ChallengePwdTooLong");
                        }
                        else if (!Regex.IsMatch(ChallengePassword, @"^[a-zA-Z0-9]{4,32}$"))
                        {
                            error = _locProv.GetVal("SetKeyInfoVMBase_CertPwdAllowedCharsErr");
                        }

                        break;
                    default: error = null;

                        break;
                }

                // Keeps _errColl in step with the result: a cleared error removes the entry, and a
                // new or changed error is added or overwritten.
                if (string.IsNullOrWhiteSpace(error) && _errColl.ContainsKey(columnName))
                {
                    _errColl.Remove(columnName);
                }
                else if (!string.IsNullOrWhiteSpace(error) && !_errColl.ContainsKey(columnName))
                {
                    _errColl.Add(columnName, error);
                }
                else if (!string.IsNullOrWhiteSpace(error) && _errColl.ContainsKey(columnName))
                {
                    _errColl[columnName] = error;
                }

                return error;
            }
        }

        /// <summary>
        /// Joins all stored messages, one per line; an empty collection gives an empty string,
        /// which IsValid treats as valid.
        /// </summary>
        private string GetErrors()
        {
            var sb = new StringBuilder();
            foreach (var err in _errColl) { sb.AppendLine(err.Value); }

            return sb.ToString();
        }

        #endregion IDataError

        #region KeyCert Creation

        /// <summary>
        /// Reads SelectedCert.Icapki2CertificatePropertiesAsXml directly, so a certificate must be
        /// selected before this is called. The preselection is assigned before the list is built so
        /// that InitCspListWithAliases can mark it as recommended.
        /// </summary>
        public async Task LoadCspListAsync()
        {
            _logger.LogInformation("LoadCspListAsync()");

            // The lifted comparison is false when SelectedCert is null and true only when the
            // KEYLENGTH value has fewer than four characters, e.g. a length of 3 passes true and 4
            // passes false.
            var providers = new List<string>((await _certificateProvider.GetProvidersAsync(
                    SelectedCert?.Icapki2Cert.Properties.KEYLENGTH.Length < 4))
                .Select(x => x.Name));
            SelectedCsp = SelectedCert.Icapki2CertificatePropertiesAsXml.Certificate.Provider.ProviderName;

            // If the Microsoft Base Smart Card Crypto Provider is preselected, prefer the Microsoft Smart Card Key
            // Storage Provider when it is available
            if (SelectedCsp == "Microsoft Base Smart Card Crypto Provider")
            {
                if (providers.Any(x => x == "Microsoft Smart Card Key Storage Provider"))
                {
                    SelectedCsp = "Microsoft Smart Card Key Storage Provider";
                }
            }

            _logger.LogInformation("Preselecting CSP based on selected cert, preselected value: {}", SelectedCsp);

            CspList = new ObservableCollection<EditableTuple<string, string>>();

            // string provider is CSP name eg.
            // Microsoft Software Key Storage Provider,Microsoft Smart Card Key Storage
            // Provider, ...
            InitCspListWithAliases(providers);

            // When the configuration restricts providers for this certificate, the list built
            // above is discarded and rebuilt from the allowed names only; with no restriction or
            // an empty list, the full provider list stays.
            _certRestriction = _configManager.GetCertificateRestrictions(_logger, SelectedCert);

            if (_certRestriction?.AllowedProviders == null || _certRestriction.AllowedProviders.Count == 0) { return; }

            CspList = new ObservableCollection<EditableTuple<string, string>>();
            InitCspListWithAliases(_certRestriction.AllowedProviders);
        }

        /// <summary>
        /// Appends to the current CspList, so the caller must have created a fresh collection
        /// first. Provider names found in the software-provider list get the Windows-store prefix,
        /// all others the smart-card prefix.
        /// </summary>
        private void InitCspListWithAliases(List<string> providers)
        {
            foreach (var provider in providers)
            {
                var locVal =
                    (KeyAlgorithmsUtils.SoftwareProviders.Any(x => x == provider)
                        ? _locProv.GetVal("CreateRequestVMBase_Winstore")
                        : _locProv.GetVal("CreateRequestVMBase_SmartCard")) + provider;
                if (provider == SelectedCsp) { locVal += _locProv.GetVal("CreateRequestVMBase_Recommended"); }

                CspList.Add(new EditableTuple<string, string>(provider, locVal));
            }
        }

        /// <summary>
        /// Builds one PKCS#10 request for the given certificate. The key follows SelectedCsp and
        /// the optional target card; subject, SAN, EKU and key usage are copied from the old
        /// certificate. Both the master and the slave request go through here.
        /// </summary>
        private async Task<string> CreateRequestAsync(CertificateModel cert, CardProvider targetCard)
        {
            // The reader PIN cache is switched on only when the config enables it and a target
            // card was chosen, i.e. for card providers.
            if (_configManager?.Config?.StartupSettings?.EnableReaderIntegratedPinCache is true &&
                targetCard is not null)
            {
                _readerManager.EnableReaderPinCache(targetCard.ReaderName);
            }

            _logger.LogInformation("CreateRequestAsync()");

            var keyInfo = CreateKeyInfo(cert, targetCard);
            _logger.LogInformation("Created KeyInfo: {}", keyInfo.ToJson());

            // A failed SAN extraction is only logged: the request is then built with a null SAN.
            SubjectAlternativeNameModel san = null;
            try
            {
                san = _renewHelper.ExctractSubjectAlternativeNameFromCertificate(cert);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Extract SAN from cert failed. Probably empty SAN");
            }

            // An e-mail the user removed from the request is left out of every new request.
            if (_emailRemoved) { san?.GeneralNames.RemoveAll(x => x.Type == OpenSslGeneralNameType.Email); }

            // The SAN is extracted again from the certificate for each request, not taken from the
            // San property, so the removal flag above is what keeps a removed e-mail out.
            var reqExt = CreateRequestedExtensions(cert, san);

            var subject = _renewHelper.ExtractSubjectFromCertificate(cert);

            var pkcs10 = await _certificateRequestGenerator.GenerateCertificateRequestAsync(
                keyInfo,
                subject,
                reqExt
            );
            _logger.LogDebug("Created PKCS10: {}", pkcs10);

            _logger.LogInformation("CreateRequestAsync() - OK");

            return pkcs10;
        }

        /// <summary>
        /// EKU OIDs come straight from the certificate's XML properties; key usage lists every
        /// KeyUsage flag set in the certificate's KEY_USAGE value.
        /// </summary>
        private static RequestedExtensionsModel CreateRequestedExtensions(CertificateModel cert,
            SubjectAlternativeNameModel san)
        {
            return new RequestedExtensionsModel(
                san,
                new ICA.NET.ICAPKI2.Models.ExtendedKeyUsageModel(false, cert.Icapki2CertificatePropertiesAsXml.Certificate.ExtendedKeyUsage.OID),
                new ICA.NET.ICAPKI2.Models.KeyUsageModel(true, Enum.GetValues<KeyUsage>()
                    .Where(x => cert.Icapki2Cert.Properties.KEY_USAGE.HasFlag(x)).ToList()));
        }

        /// <summary>
        /// Key export and strong key protection are requested only for non-card providers; e.g. a
        /// card CSP with EnableKeyExport on still passes false.
        /// </summary>
        private KeyInfo CreateKeyInfo(CertificateModel cert, CardProvider targetCard)
        {
            return _renewHelper.CreateNewKeyInfo(SelectedCsp,
                cert, targetCard,
                !IsSelectedCardCsp && EnableKeyExport,
                !IsSelectedCardCsp && EnableStrongKeyProtection,
                _configManager.Config.Language.GetValueOrDefault()
            );
        }

        #endregion KeyCert Creation

        #region Cards

        private enum CardNotAllowedReason
        {
            Allowed,
            ReaderNotAllowed,
            CardNotAllowed
        }

        /// <summary>
        /// In TALNEVO mode a forbidden reader name or a card number that starts with a forbidden
        /// prefix both return ReaderNotAllowed. After that, the certificate's AllowedCards
        /// restriction applies: a null or empty list allows any card; otherwise the card name must
        /// match one entry.
        /// </summary>
        private CardNotAllowedReason CheckCardIsAllowed(CardProvider card)
        {
            if (_talnevoRenewal)
            {
                if (_talnevoRenewalForbiddenReaders.Contains(card.ReaderName) ||
                    _talnevoRenewalForbiddenCards.Any(card.CardNumber.StartsWith))
                {
                    _logger.LogError("Card is not allowed for TALNEVO renewal: {}", card);
                    return CardNotAllowedReason.ReaderNotAllowed;
                }
            }

            var certRestriction = _configManager.GetCertificateRestrictions(_logger, SelectedCert);

            if (certRestriction?.AllowedCards == null || certRestriction.AllowedCards.Count == 0)
            {
                return CardNotAllowedReason.Allowed;
            }

            if (certRestriction.AllowedCards.Any(x => x.CardName == card.CardName)) { return CardNotAllowedReason.Allowed; }

            return CardNotAllowedReason.CardNotAllowed;
        }

        /// <summary>
        /// No cards returns (false, null), which callers treat as "not found"; one card is chosen
        /// without asking; two or more open the selection dialog. The wait dialog is hidden first
        /// so that the selection dialog is not covered.
        /// </summary>
        private async Task<(bool wasCanceled, CardProvider selectedCardProvider)> SelectCardAsync(
            List<CardProvider> cards)
        {
            _logger.LogInformation("SelectCardAsync()");

            if (cards.Count == 0)
            {
                _logger.LogInformation("No cards");

                return (false, null);
            }

            if (cards.Count == 1)
            {
                _logger.LogInformation("Only one card found {}", cards[0].ToJson());

                return (false, cards[0]);
            }

            _logger.LogInformation("Found {} cards, calling ShowSelectCardDialogAsync", cards.Count);

            _dialog.HideWaitDialog();
            var sel = await _dialog.ShowSelectCardDialogAsync(cards);
            if (sel.Canceled)
            {
                _logger.LogInformation("ShowSelectCardDialogAsync dialog canceled");

                return sel;
            }

            _logger.LogInformation("Selected card: {}", sel.SelectedCard.ToJson());

            _logger.LogInformation("SelectCardAsync() - OK");

            return sel;
        }

        /// <summary>
        /// The finally block hides the wait dialog even when the card query throws, so that
        /// exception reaches the caller with no dialog left open.
        /// </summary>
        private async Task<List<CardProvider>> LoadCardsAsync()
        {
            try
            {
                _logger.LogInformation("LoadCardsAsync");

                await _dialog.ShowWaitDialogAsync(
                    _locProv.GetVal("SubsequentCertItemsEditVMBase_SelectCardAsync_NačítáníČipovýchKaret"));

                var cards = await _certificateProvider.GetPresentCardsAsync();

                _logger.LogInformation("LoadCardsAsync - OK");

                return cards;
            }
            finally
            {
                _dialog.HideWaitDialog();
            }
        }

        #endregion Cards

        #region Commands

        public ICommand GoNextCommand { get; set; }
        public ICommand RemoveEmailCommand { get; set; }
        public ICommand ResendEmailVerifyRequestCommand { get; set; }

        protected abstract void InitCommands();

        /// <summary>
        /// Waits until the card in the reader is ready after the user was asked to insert one.
        /// </summary>
        protected abstract Task WaitForCardAsync(string readerName);

        /// <summary>
        /// Called when the page is shown: the e-mail of the certificate's alternative names is
        /// looked up at the CA. A failed lookup is logged and leaves it shown as not verified.
        /// </summary>
        public async Task OnLoadedAsync()
        {
            // Only the first e-mail entry of the SAN is checked. The guard makes repeated page
            // loads a no-op once the e-mail is removed or its view model already exists.
            var email = San?.GeneralNames.FirstOrDefault(x => x.Type == OpenSslGeneralNameType.Email)?.Data;
            if (email == null || _emailRemoved || EmailToVerify != null) { return; }

            // SelectedCert must be set here; a missing common name is passed as an empty string.
            EmailToVerify = new EmailToVerifyViewModel(email, false, SelectedCert.CommonName ?? "", _emailVerifyFacade);
            try
            {
                await EmailToVerify.CheckIsVerifiedAsync();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Checking the e-mail verification at the CA failed");
            }
        }

        /// <summary>
        /// Asks the CA to send the verification of the e-mail again; the user is told to confirm it.
        /// </summary>
        protected async Task CreateEmailVerifyRequestAsync()
        {
            try
            {
                await EmailToVerify.CreateEmailVerifyRequestAsync();
                // The message template receives the e-mail address as its only format argument.
                _snackBarService.ShowDefaultSnack(string.Format(_locProv.GetVal("PersonalCertSetInfoVMBase_GoNext_EmailNotVerified"), EmailToVerify.Email));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "CreateEmailVerifyRequestAsync() - FAILED");
                await _dialog.ShowErrorAsync(string.Format(_locProv.GetVal("UnexpectedError"), ex.Message));
            }
        }

        /// <summary>
        /// Removes the e-mail from the alternative names of the new request(s).
        /// </summary>
        protected Task RemoveEmailFromRequestAsync()
        {
            _emailRemoved = true;
            San?.GeneralNames.RemoveAll(x => x.Type == OpenSslGeneralNameType.Email);
            OnPropertyChanged(nameof(San));
            EmailToVerify?.Dispose();
            EmailToVerify = null;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Must be called to detach from the locale provider's event; otherwise the provider keeps
        /// this instance reachable.
        /// </summary>
        public void Dispose()
        {
            _locProv.LangChanged -= _locProv_LangChanged;
            EmailToVerify?.Dispose();
        }

        /// <summary>
        /// Runs in this order: validation, source-card lookup, target-card selection and checks,
        /// request generation, and handoff to the finish page. Any exception ends in one error
        /// dialog, and the finally block always hides the wait dialog.
        /// </summary>
        protected async Task GoNextAsync()
        {
            _logger.LogInformation("GoNextAsync()");

            try
            {
                // The error text lists the messages currently stored by the indexer, one per line.
                if (IsValid == false)
                {
                    await _dialog.ShowInfoAsync(
                        $"{_locProv.GetVal("CreateRequestVMBase_InvalidDataPart1")}:" + " " + Environment.NewLine +
                        Environment.NewLine + Error + Environment.NewLine + " " +
                        _locProv.GetVal("CreateRequestVMBase_InvlaidDataPArt2"));

                    return;
                }

                _logger.LogInformation("GoNextAsync()");
                _logger.LogInformation("Is TWINS: {}", SelectedCert.HasCertIntercon);

                CardProvider targetCard = null; // Target card on which data are written
                CardProvider sourceCard = null; // Source card - card on which we have certificate

                List<CardProvider> cards = null;
                if (SelectedCert.IsOnSmartCard)
                {
                    try
                    {
                        // The source card is the one whose number is a suffix of the stored card
                        // number; e.g. a stored "AB12345" matches a present card "12345".
                        cards = await LoadCardsAsync();
                        sourceCard = cards.FirstOrDefault(x =>
                            SelectedCert?.SmarCardNumber?.EndsWith(x.CardNumber) ?? false);
                    }
                    catch (ICAPKI2ExceptionFromNet ex)
                        // If no cards are found just let other handler to handle this
                    {
                        // When the card query throws, cards stays null and sourceCard stays null,
                        // so the check below reports the missing card.
                        _logger.LogError(ex, "No smart card found, but letting other handler to handle this");
                    }
                }

                if (SelectedCert.IsOnSmartCard && sourceCard == null)
                {
                    _logger.LogError("Required smart card ({}) was not found!", SelectedCert.SmarCardNumber);
                    await _dialog.ShowInfoAsync(string.Format(_locProv.GetVal("SelectCertificateVMBase_GoNextAsync_ErrorCardNotFound"), SelectedCert.SmarCardNumber));

                    return;
                }

                if (SelectedCsp.ToLower().Contains("card"))
                {
                    _logger.LogInformation("SelectedCsp is card provider");

                    // Reuses the list already read for the source card, so the readers are queried
                    // only once.
                    cards ??= await LoadCardsAsync();

                    var (canceled, selCard) = await SelectCardAsync(cards);
                    if (canceled) { return; }
                    if (selCard == null)
                    {
                        _logger.LogError("No smart card found for card provider {}", SelectedCsp);
                        await _dialog.ShowInfoAsync(_locProv.GetVal("SummaryReqInfoVMBase_NoSmartCardFound"));

                        return;
                    }

                    // CheckCardIsAllowed is evaluated again in the next condition, so the
                    // restriction lookup runs twice for a card that passes this check.
                    if (CheckCardIsAllowed(selCard) == CardNotAllowedReason.ReaderNotAllowed)
                    {
                        await _dialog.ShowErrorAsync(_locProv.GetVal(
                            "CreateRequestVMBase_ShowCardNotAllowedDialogAsync_CardReaderNotAllowed"));

                        return;
                    }

                    // Qualified and twin certificates (tens digit 1) may not go on this card model,
                    // even if the restriction list allows it.
                    if (CheckCardIsAllowed(selCard) == CardNotAllowedReason.CardNotAllowed ||
                        ((SelectedCert.CertType.IsQualified() || (int)SelectedCert.CertType / 10 % 10 == 1) && selCard.CardName == "ICA Starcos 3 eSign"))
                    {
                        await _dialog.ShowErrorAsync(
                            _locProv.GetVal("SubsequentCertItemsEditVMBase_GoNextAsync_CardNotAllowed"));

                        return;
                    }

                    targetCard = selCard;
                }

                // True only when the certificate lives on a card, a card provider selected a
                // target card, and the target's number is not a suffix of the old card number; it
                // then tells the user to enter the new card's PIN.
                var changingCards = SelectedCert.IsOnSmartCard && targetCard is not null &&
                                    !(SelectedCert.SmarCardNumber?.EndsWith(targetCard.CardNumber) ?? false);
                if (changingCards)
                {
                    await _dialog.ShowInfoAsync(
                        _locProv.GetVal("SubsequentCertItemsEditVMBase_GoNextAsync_EnterPinFromNewCard"));
                }

                await _dialog.ShowWaitDialogAsync(_locProv.GetVal(
                    "SubsequentCertItemsEditVMBase_GoNextAsync_GeneratingRequest"));

                // Master and slave requests are both generated for the same target card.
                var createResult = await CreateRequestAsync(targetCard);
                var (masterRequest, slaveRequest) = createResult;

                _logger.LogInformation("Master request: {}", masterRequest);
                _logger.LogInformation("Slave request: {}", slaveRequest);

                // The finish page's view model must derive from FinishRenewalVMBase; any other
                // type, or null, throws here and is reported by the catch below.
                var finishRenewalViewModelBase = _navigationManager.GetViewModel(PageNames.RenewalFinishRenewal);
                if (finishRenewalViewModelBase is not FinishRenewalVMBase vm)
                {
                    _logger.LogCritical(
                        "Invalid ViewModel was returned! Returned was type '{}' but was expected type '{}'",
                        finishRenewalViewModelBase?.GetType().FullName ?? "(null)", typeof(FinishRenewalVMBase));
                    throw new Exception(
                        $"Invalid ViewModel was returned! Returned was type '{finishRenewalViewModelBase?.GetType().FullName ?? "(null)"}' but was expected type '{typeof(FinishRenewalVMBase)}'");
                }

                vm.MasterRequest = masterRequest;
                vm.SlaveRequest = slaveRequest;

                vm.SendZip = SendZip;
                vm.ChallengePassword = ChallengePassword;

                vm.SelectedCert = SelectedCert;
                vm.ChangingCards = changingCards;
                vm.ServiceScope = ServiceScope;
                vm.SourceCard = sourceCard;
                vm.TargetCard = targetCard;

                // The finish page is shown only after all data has been passed to its view model.
                _navigationManager.SetUc(PageNames.RenewalFinishRenewal, true);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "GoNextAsync() - FAILED");
                // ICA PKI errors are turned into a system message by the parser; any other
                // exception shows its raw message.
                if (ex is ICAPKI2Exception icaPki2Ex)
                {
                    var msg = IcaPki2ExceptionParser.GetSystemErrMessageFromIcaPkiEx(_logger, _locProv, icaPki2Ex.Message);
                    await _dialog.ShowInfoAsync(string.Format(_locProv.GetVal("SubsequentCertItemsEditVMBase_GoNextAsync_GeneratingRequestError"), msg));
                }
                else
                {
                    await _dialog.ShowInfoAsync(string.Format(_locProv.GetVal("SubsequentCertItemsEditVMBase_GoNextAsync_GeneratingRequestError"), ex.Message));
                }
            }
            finally
            {
                _dialog.HideWaitDialog();
            }
        }

        /// <summary>
        /// The slave request is built only when the certificate has an interconnected certificate,
        /// and it uses that related certificate's own subject and extensions; otherwise the slave
        /// is null.
        /// </summary>
        private async Task<(string master, string slave)> CreateRequestAsync(CardProvider targetCard)
        {
            _logger.LogInformation("Creating master certificate request");
            var masterRequest = await CreateRequestAsync(SelectedCert, targetCard);
            _logger.LogInformation("Master certificate request created");

            string slaveRequest = null;
            if (SelectedCert.HasCertIntercon)
            {
                _logger.LogInformation("Creating slave certificate request");
                slaveRequest = await CreateRequestAsync(SelectedCert.CertIntercon_RelatedCert, targetCard);
                _logger.LogInformation("Slave certificate request created");
            }

            return (masterRequest, slaveRequest);
        }

        #endregion Commands

        #region TALNEVO renewal

        /// <summary>
        /// Fixed type identifier written as "$Id" in every TALNEVO request file.
        /// </summary>
        private static readonly Guid _talnevoRenewalRequestTypeId = Guid.Parse("4D39CB00-8CD8-4E7A-8534-6C5FF52B2C6E");

        /// <summary>
        /// Shape of the TALNEVO output file. The explicit JsonPropertyName attributes fix the JSON
        /// member names regardless of the serializer's naming policy.
        /// </summary>
        private class RenewalRequest
        {
            [JsonPropertyName("$Id")]
            public Guid Id { get; set; }

            [JsonPropertyName("master")]
            public Certificate MasterCert { get; set; }

            [JsonPropertyName("challengePassword")]
            public string ChallengePassword { get; set; }

            [JsonPropertyName("cardNumber")]
            public string CardNumber { get; set; }

            /// <summary>
            /// Defaults to an empty array, so without a slave the file holds "slaves": [] rather
            /// than null.
            /// </summary>
            [JsonPropertyName("slaves")]
            public Certificate[] Slaves { get; set; } = Array.Empty<Certificate>();

            public class Certificate
            {
                [JsonPropertyName("pkcs10")]
                public string Pkcs10 { get; set; }

                [JsonPropertyName("previousCertSn")]
                public string PreviousCertSn { get; set; }

                [JsonPropertyName("caType")]
                public int CaType { get; set; }
            }
        }

        /// <summary>
        /// Loops until the old card with the exact stored number sits in the configured reader,
        /// optionally waits for a different card, checks it, generates both keys and then both
        /// requests, writes the file and closes the application. Cancelling any insert prompt ends
        /// the method without writing anything.
        /// </summary>
        protected async Task TalnevoRenewalGoNextAsync()
        {
            try
            {
                _logger.LogInformation("TalnevoRenewalGoNextAsync()");

                var cards = new List<CardProvider>();
                while (_card == null)
                {
                    cards = await GetCardsWithDialogAsync();
                    // Unlike GoNextAsync, this matches the card number exactly and only in the
                    // named reader.
                    _card = cards.FirstOrDefault(x =>
                        x.ReaderName == _talnevoRenewalReaderName && x.CardNumber == SelectedCert.SmarCardNumber);

                    if (_card == null)
                    {
                        if (!await ShowInsertOldCardDialogAsync())
                        {
                            _logger.LogInformation("TalnevoRenewalGoNextAsync() - CANCELED");

                            return;
                        }

                        await WaitForCardAsync(_talnevoRenewalReaderName);
                    }
                }

                // The wait dialog is left open for the steps that follow. First throws when the
                // reader holds no card, and the catch below reports that.
                cards = await GetCardsWithDialogAsync(false);
                var newCard = cards.First(x => x.ReaderName == _talnevoRenewalReaderName);

                if (_talnevoRenewalChangeCard)
                {
                    // With a card change, the user is prompted until the card read from the
                    // reader has another number than the old card. Without a card change, the new
                    // keys go onto the card that is already inserted.
                    while (newCard.CardNumber == _card.CardNumber)
                    {
                        if (!await ShowInsertNewCardDialogAsync())
                        {
                            _logger.LogInformation("TalnevoRenewalGoNextAsync() - CANCELED");

                            return;
                        }

                        await WaitForCardAsync(_talnevoRenewalReaderName);

                        cards = await GetCardsWithDialogAsync();
                        newCard = cards.First(x => x.ReaderName == _talnevoRenewalReaderName);
                    }

                    // Operator renewals skip the PIN hint for the new card.
                    if (!_talnevoRenewalOpra) { await _dialog.ShowInfoAsync(_locProv.GetVal("CreateRequestVMBase_TalnevoRenewalGoNextAsync_EnterPinFromNewCard")); }
                }

                // Any result other than Allowed shows its reason and stops before any key is
                // generated.
                var cardProp = CheckCardIsAllowed(newCard);
                if (cardProp != CardNotAllowedReason.Allowed)
                {
                    _dialog.HideWaitDialog();
                    await ShowCardNotAllowedDialogAsync(cardProp);

                    return;
                }

                await _dialog.ShowWaitDialogAsync(
                    _locProv.GetVal("CreateRequestVMBase_TalnevoRenewalGoNextAsync_GeneratingKey"));

                // Both keys are generated before either request, and both go onto the same new
                // card.
                var masterKey = await GenerateMasterKeyAsync(newCard);
                var slaveKey = await GenerateSlaveKeyAsync(newCard);

                await _dialog.ShowWaitDialogAsync(
                    _locProv.GetVal("CreateRequestVMBase_TalnevoRenewalGoNextAsync_GeneratingCertificateRequest"));

                // A null slave key yields a null slave request, because GenerateSlaveRequestAsync
                // returns null when there is no related certificate.
                var masterPkcs10 = await GenerateMasterRequestAsync(masterKey);
                var slavePkcs10 = await GenerateSlaveRequestAsync(slaveKey);

                // CaType keeps only the last decimal digit of the type; e.g. 213 % 100 = 13 and 13
                // % 10 = 3. The master's serial is written as stored, while the slave's serial is
                // lowercased.
                WriteRenewalRequestToFile(
                    newCard,
                    new RenewalRequest.Certificate()
                    {
                        Pkcs10 = masterPkcs10, PreviousCertSn = SelectedCert.SnHex,
                        CaType = ((int)SelectedCert.CertType % 100) % 10
                    },
                    slavePkcs10?.Let(r => new RenewalRequest.Certificate()
                    {
                        Pkcs10 = r, PreviousCertSn = SelectedCert.CertIntercon_RelatedCert?.SnHex.ToLower(),
                        CaType = ((int)SelectedCert.CertIntercon_RelatedCert.CertType % 100) % 10
                    }));

                // For operator renewals the user is asked for the old card again once the file is
                // written; the answer is not used, and the application closes either way.
                if (_talnevoRenewalOpra) { await ShowInsertOldCardDialogAsync(); }

                CloseApplicaton();
            }
            catch (Exception ex)
            {
                // The wait dialog may still be open from GetCardsWithDialogAsync or the
                // key-generation steps, so it is hidden before the error is shown.
                _dialog.HideWaitDialog();
                _logger.LogError(ex, "CreateRequestAsync FAILED!!!");

                string msg;

                if (ex is ICAPKI2Exception icaPki2Ex)
                {
                    msg = IcaPki2ExceptionParser.GetSystemErrMessageFromIcaPkiEx(_logger, _locProv, icaPki2Ex.Message);
                }
                else if (ex is ICAPKI2ExceptionFromNet)
                {
                    // The no-card error is recognized only by this exact message text; any other
                    // message from that exception type is shown unchanged.
                    if (ex.Message == "No present card providers found! Most likely no card is inserted.")
                    {
                        msg = _locProv.GetVal("SummaryReqInfoVMBase_NoSmartCardFound");
                    }
                    else
                    {
                        msg = ex.Message;
                    }
                }
                else
                {
                    msg = ex.Message;
                }

                // Smart-card troubleshooting tips are appended to every failure message in this
                // path.
                msg += $"\r\n\r\n{_locProv.GetVal("SummaryReqInfoVMBase_ScTipPart1")}:" +
                       $"\r\n{_locProv.GetVal("SummaryReqInfoVMBase_ScTipPart2")}" +
                       $"\r\n{_locProv.GetVal("SummaryReqInfoVMBase_ScTipPart3")}" +
                       $"\r\n{_locProv.GetVal("SummaryReqInfoVMBase_ScTipPart4")}";

                await _dialog.ShowInfoAsync(_locProv.GetVal("SummaryReqInfoVMBase_CreateRequestFailed") + ":" +
                                            Environment.NewLine + msg);
            }
        }

        #region Card manipulation

        /// <summary>
        /// Closes any open wait dialog before showing the card-loading one. With closeDialog false
        /// it stays open, also when the query succeeds; if the query throws, the dialog stays open
        /// and the caller must hide it.
        /// </summary>
        private async Task<List<CardProvider>> GetCardsWithDialogAsync(bool closeDialog = true)
        {
            _dialog.HideWaitDialog();
            await _dialog.ShowWaitDialogAsync(
                _locProv.GetVal("SubsequentCertItemsEditVMBase_SelectCardAsync_NačítáníČipovýchKaret"));

            var cards = await _certificateProvider.GetPresentCardsAsync();
            if (closeDialog) { _dialog.HideWaitDialog(); }

            return cards;
        }

        /// <summary>
        /// Returns the question dialog's answer, which the callers treat as cancel when false.
        /// Operator renewals ask to put the old card into the operator reader; otherwise the text
        /// names both the card number and the reader.
        /// </summary>
        private async Task<bool> ShowInsertOldCardDialogAsync()
        {
            return await _dialog.ShowQuestionAsync(
                _locProv.GetVal("CreateRequestVMBase_ShowInsertOldCardDialogAsync_InsertCard"),
                _talnevoRenewalOpra
                    ? string.Format(
                        _locProv.GetVal("CreateRequestVMBase_ShowInsertOldCardDialogAsync_InsertOldCardToOperatorReader"),
                        SelectedCert.SmarCardNumber)
                    : string.Format(
                        _locProv.GetVal("CreateRequestVMBase_ShowInsertOldCardDialogAsync_InsertCardWithNumber"),
                        SelectedCert.SmarCardNumber, _talnevoRenewalReaderName),
                _locProv.GetVal("CreateRequestVMBase_ShowInsertOldCardDialogAsync_OK"),
                _locProv.GetVal("CANCEL"));
        }

        /// <summary>
        /// Same pattern as the old-card prompt, with operator-specific wording; both variants name
        /// the configured reader.
        /// </summary>
        private async Task<bool> ShowInsertNewCardDialogAsync()
        {
            return await _dialog.ShowQuestionAsync(
                _locProv.GetVal("CreateRequestVMBase_ShowInsertNewCardDialogAsync_InsertNewCard"),
                _talnevoRenewalOpra
                    ? string.Format(
                        _locProv.GetVal("CreateRequestVMBase_ShowInsertNewCardDialogAsync_InsertNewCardToOpraReader"),
                        _talnevoRenewalReaderName)
                    : string.Format(
                        _locProv.GetVal("CreateRequestVMBase_ShowInsertNewCardDialogAsync_InsertCardToReader"),
                        _talnevoRenewalReaderName),
                _locProv.GetVal("CreateRequestVMBase_ShowInsertOldCardDialogAsync_OK"),
                _locProv.GetVal("CANCEL"));
        }

        /// <summary>
        /// Allowed shows nothing. CardNotAllowed uses TALNEVO-specific text only in TALNEVO mode.
        /// </summary>
        private async Task ShowCardNotAllowedDialogAsync(CardNotAllowedReason r)
        {
            if (r == CardNotAllowedReason.ReaderNotAllowed)
            {
                await _dialog.ShowErrorAsync(
                    _locProv.GetVal("CreateRequestVMBase_ShowCardNotAllowedDialogAsync_CardReaderNotAllowed"));
            }
            else if (r == CardNotAllowedReason.CardNotAllowed)
            {
                await _dialog.ShowErrorAsync(
                    _locProv.GetVal(_talnevoRenewal ? "CreateRequestVMBase_ShowCardNotAllowedDialogAsync_CardNotAllowed" : "SubsequentCertItemsEditVMBase_GoNextAsync_CardNotAllowed"));
            }
        }

        #endregion Card manipulation

        #region Key and certificate request manipulation

        /// <summary>
        /// Builds the key description from the selected certificate, SelectedCsp and the new card,
        /// then has the generator create the private key. The request is built from this key later
        /// in GenerateMasterRequestAsync.
        /// </summary>
        private async Task<KeyInfo> GenerateMasterKeyAsync(CardProvider newCard)
        {
            var masterKey = CreateKeyInfo(SelectedCert, newCard);
            await _certificateRequestGenerator.GeneratePrivateKeyAsync(masterKey);

            return masterKey;
        }

        /// <summary>
        /// Returns null when there is no related certificate; this tests CertIntercon_RelatedCert
        /// itself, not HasCertIntercon as the interactive path does.
        /// </summary>
        private async Task<KeyInfo> GenerateSlaveKeyAsync(CardProvider newCard)
        {
            KeyInfo slaveKey = null;
            if (SelectedCert.CertIntercon_RelatedCert != null)
            {
                slaveKey = CreateKeyInfo(SelectedCert.CertIntercon_RelatedCert, newCard);
                await _certificateRequestGenerator.GeneratePrivateKeyAsync(slaveKey);
            }

            return slaveKey;
        }

        /// <summary>
        /// Uses the already generated key instead of creating one. Here a SAN extraction failure is
        /// not caught, so it ends in the caller's error dialog, and the e-mail-removed flag is not
        /// applied.
        /// </summary>
        private async Task<string> GenerateMasterRequestAsync(KeyInfo masterKey)
        {
            var subject = _renewHelper.ExtractSubjectFromCertificate(SelectedCert);
            var reqExt = CreateRequestedExtensions(SelectedCert,
                _renewHelper.ExctractSubjectAlternativeNameFromCertificate(SelectedCert));

            return await _certificateRequestGenerator.GenerateRequestAsync(masterKey, subject, reqExt);
        }

        /// <summary>
        /// Mirrors the master request for the related certificate and returns null without one,
        /// which leaves the file's slave list empty.
        /// </summary>
        private async Task<string> GenerateSlaveRequestAsync(KeyInfo slaveKey)
        {
            if (SelectedCert.CertIntercon_RelatedCert == null) { return null; }

            var subject = _renewHelper.ExtractSubjectFromCertificate(SelectedCert.CertIntercon_RelatedCert);
            var reqExt = CreateRequestedExtensions(SelectedCert.CertIntercon_RelatedCert,
                _renewHelper.ExctractSubjectAlternativeNameFromCertificate(SelectedCert.CertIntercon_RelatedCert));

            return await _certificateRequestGenerator.GenerateRequestAsync(slaveKey, subject, reqExt);
        }

        /// <summary>
        /// Deleting first means the file never keeps content from an earlier run. The stream is
        /// disposed at the end of the method, after serialization.
        /// </summary>
        private void WriteRenewalRequestToFile(CardProvider newCard, RenewalRequest.Certificate master,
            RenewalRequest.Certificate slave)
        {
            // File is recreated if existing
            if (_talnevoRenewalOutputFile.Exists)
            {
                _talnevoRenewalOutputFile.Delete();
            }

            using var fs = _talnevoRenewalOutputFile.Create();
            var renewalRequest = new RenewalRequest()
            {
                Id = _talnevoRenewalRequestTypeId,
                MasterCert = master,
                Slaves = slave is not null
                    ? new[] { slave }
                    : Array.Empty<RenewalRequest.Certificate>(),
                ChallengePassword = ChallengePassword,
                CardNumber = newCard.CardNumber
            };
            // The web defaults also set camel-case naming and case-insensitive reading, but the
            // explicit property names above still decide the written member names.
            JsonSerializer.Serialize(fs, renewalRequest, new JsonSerializerOptions(JsonSerializerDefaults.Web));
        }

        #endregion Key and certificate request manipulation

        #endregion TALNEVO renewal
    }
}
