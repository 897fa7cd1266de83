/*
 * Builds the summary page shown before a certificate request is generated, and then runs the
 * generation itself. The constructor and the language-change handler fill row collections and
 * titles from the RequestManager's main request model and, for a twin request, from its slave
 * model. Each row is a pair of a localization key and a value. CreateRequestAsync first checks the
 * smart card when the key provider is not a software provider, which writes the reader name and
 * card flags back into the models' key details. It then resets ICAPKI2, generates the PKCS#10 for
 * the main request and then the slave, and builds the request XML. Finally it either writes that
 * XML to a configured file and calls ExitApp, or navigates to the save page.
 */
using QuariZo.Shared.Models;
using QuariZo.Shared.Services;
using QuariZo.Shared.Utils;
using QuariZo.Shared.Utils.ReqXmlUtils;
using ICA.CertificateProfiles.Definitions.X509Names;
using ICA.NET.ICAPKI2;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Exceptions;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.MVVM;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Configuration.Restrictions;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Models.Language;
using QuariZo.Shared.Models.Localization;
using QuariZo.Shared.Models.Messages;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.Crypto;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Utils.ExternalProcess.OpenSsl;
using QuariZo.Shared.ViewModels.Base;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;

namespace QuariZo.Shared.ViewModels.FirstRequest
{
    /// <summary>
    /// Derived classes must supply ExitApp. CommandCreateRequest is not assigned in this class.
    /// CreateRequestAsync is protected so a derived class can bind it to a command.
    /// </summary>
    public abstract class SummaryReqInfoVMBase : ObservableObject
    {
        #region Fields

        private readonly ILogger<SummaryReqInfoVMBase> _log;

        /// <summary>
        /// Services shared with derived classes. _reqManager holds the request models that every
        /// method here reads and mutates.
        /// </summary>
        protected readonly IMsgDialog _msgService;
        protected readonly ILocProv _locProv;
        protected readonly RequestManager _reqManager;
        protected readonly INavigationManager _navManager;
        protected readonly ICertificateRequestGenerator _reqGenerator;
        protected readonly NCConfigManager _configManager;
        protected readonly ICertificateProvider _certProvider;
        protected readonly ISnackBarService _snackService;
        /// <summary>
        /// Reset before each generation run; see ResetIcaPki2.
        /// </summary>
        protected readonly Icapki2Executor _icapki;

        private XmlLocalizedString _reqTypeTitle;
        /// <summary>
        /// Backing field for PageTitle. InitTitles sets it again on each language change.
        /// </summary>
        private string _pageTitle;

        #endregion

        #region Constructors

        /// <summary>
        /// The order of these steps matters. InitTitles reads ReqTypeTitle.Value, so the title must
        /// be assigned first. CompareSubjectsInfoColl needs both subject collections filled, so the
        /// slave rows are built only after the main ones.
        /// </summary>
        public SummaryReqInfoVMBase(
            ILogger<SummaryReqInfoVMBase> log,
            IMsgDialog msgService,
            ILocProv locProv,
            RequestManager reqManager,
            INavigationManager navManager,
            ICertificateRequestGenerator reqGenerator,
            NCConfigManager configManager,
            ICertificateProvider certProvider,
            ISnackBarService snackService,
            Icapki2Executor icapki)
        {
            _log = log;
            _msgService = msgService;
            _locProv = locProv;
            _reqManager = reqManager;
            _navManager = navManager;
            _reqGenerator = reqGenerator;
            _configManager = configManager;
            _certProvider = certProvider;
            _snackService = snackService;
            _icapki = icapki;

            // Keeps the titles and the localized key rows in step with the UI language.
            _locProv.LangChanged += OnLangChanged;

            ReqTypeTitle = _reqManager.GeneralReqInfo?.Title;

            CreateKeyInfoColl(_reqManager.ReqInfo);
            CreateSubjectInfoColl(_reqManager.ReqInfo);

            InitTitles();

            // Only twin requests get slave rows. When the two subject row sets match, the slave
            // subject block is hidden and a single plain subject title replaces the one InitTitles
            // chose.
            if (_reqManager.GeneralReqInfo?.IsTwinsRequst ?? false)
            {
                CreateKeyInfoColl(_reqManager.SlaveReqInfo, true);
                CreateSubjectInfoColl(_reqManager.SlaveReqInfo, true);
                var same = CompareSubjectsInfoColl();
                SlaveSubjectInfoCollIsVisible = !same;

                if (same)
                {
                    // Overrides the twin-specific SubjectInfoTitle set by InitTitles.
                    // OnLangChanged calls InitTitles again and does not repeat this override.
                    SubjectInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_ReqSubject");
                }
            }
        }

        ~SummaryReqInfoVMBase()
        {
            _locProv.LangChanged -= OnLangChanged;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Key rows are rebuilt because their values are translated when they are built (Yes/No,
        /// provider alias, key spec, card-reader placeholder). Subject rows are not rebuilt: they
        /// hold only localization keys and raw data, so the view can translate them itself.
        /// </summary>
        private void OnLangChanged(AppLanguage newLang)
        {
            ReqTypeTitle?.UpdateValue(newLang);
            InitTitles();
            CreateKeyInfoColl(_reqManager.ReqInfo);
            
            if (_reqManager.GeneralReqInfo.IsTwinsRequst)
            {
                CreateKeyInfoColl(_reqManager.SlaveReqInfo, true);
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Setter raises change notification. InitTitles appends this title's Value to PageTitle.
        /// </summary>
        public XmlLocalizedString ReqTypeTitle 
        { 
            get => _reqTypeTitle;
            set
            {
                _reqTypeTitle = value; 
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Item1 is a localization key (or an OID-derived key such as "_1_2_3"), and Item2 is the
        /// displayed value. The builders create these collections only when they are null;
        /// otherwise they clear and refill them in place, so bound views update through collection
        /// events.
        /// </summary>
        public ObservableCollection<Tuple<string, string>> KeyInfoColl { get; set; }
        public ObservableCollection<Tuple<string, string>> SlaveKeyInfoColl { get; set; }
        /// <summary>
        /// Computed visibility flags. No change notification is raised for them, so they reflect
        /// the state when the view reads them.
        /// </summary>
        public bool KeyInfoIsVisible => KeyInfoColl?.Count > 0;
        public bool SubjectInfoIsVisible => SubjectInfoColl?.Count > 0;
        public ObservableCollection<Tuple<string, string>> SubjectInfoColl { get; set; }
        public ObservableCollection<Tuple<string, string>> SlaveSubjectInfoColl { get; set; }
        /// <summary>
        /// True only for a twin request whose slave subject collection has at least one row.
        /// </summary>
        public bool SlaveReqInfoIsVisible => (_reqManager?.GeneralReqInfo?.IsTwinsRequst ?? false) && SlaveSubjectInfoColl?.Count > 0;
        /// <summary>
        /// Set once in the constructor: false when the slave subject rows match the main ones.
        /// </summary>
        public bool SlaveSubjectInfoCollIsVisible { get; set; }
        public bool SlaveKeyInfoIsVisible => (_reqManager?.GeneralReqInfo?.IsTwinsRequst ?? false) && SlaveKeyInfoColl?.Count > 0;
        /// <summary>
        /// Plain auto-properties. InitTitles raises the change notifications for all four titles
        /// itself.
        /// </summary>
        public string KeyInfoTitle { get;  set; }
        public string SubjectInfoTitle { get;  set; }
        public string SlaveKeyInfoTitle { get;  set; }
        public string SlaveSubjectInfoTitle { get;  set; }
        public string PageTitle 
        { 
            get => _pageTitle; 
            set
            {
                _pageTitle = value; 
                OnPropertyChanged();
            }
        }
        public ICommand CommandCreateRequest { get; set; }
        #endregion

        #region Callbacks

        /// <summary>
        /// Generation pipeline. Every failure is caught, shown to the user and logged, so the
        /// caller never sees an exception.
        /// </summary>
        protected async Task CreateRequestAsync()
        {
            try
            {
                _log.LogInformation($"{nameof(CreateRequestAsync)}()...");

                // A provider not found in SoftwareProviders is treated as a smart card provider.
                // DetectCard must pick and validate a card first, and on failure it has already
                // shown its own error or snack, so this returns silently.
                if (Utils.KeyAlgorithmsUtils.SoftwareProviders.Any(x => x == _reqManager.ReqInfo.KeyDetails.ProviderName) is false)
                {
                    var respOk = await DetectCard();
                    if (respOk is false)
                    {
                        return;
                    }
                }

                // The wait text differs for twin and single requests.
                string tmpTitle = "";
                if (_reqManager.GeneralReqInfo.IsTwinsRequst)
                {
                    tmpTitle = _locProv.GetVal("SummaryReqInfoVMBase_GeneratingReqQC");
                }
                else
                {
                    tmpTitle = _locProv.GetVal("SummaryReqInfoVMBase_GeneratingReqGeneral");
                }

                await _msgService.ShowWaitDialogAsync(tmpTitle);
                // Runs after the wait dialog is shown, so the reset time is covered by it.
                await ResetIcaPki2();

                // The main request is generated and stored before the slave request is started. A
                // failure in the slave step therefore leaves the main RequestPkcs10 already set.
                var certPkcs10 = await _reqManager.CreateRequest(_reqGenerator, _reqManager.ReqInfo);
                _msgService.HideWaitDialog();
                _reqManager.ReqInfo.RequestPkcs10 = certPkcs10;

                if (_reqManager.GeneralReqInfo.IsTwinsRequst)
                {
                    await _msgService.ShowWaitDialogAsync(_locProv.GetVal("SummaryReqInfoVMBase_GeneratingReqKC"));
                    var slavePkcs10 = await _reqManager.CreateRequest(_reqGenerator, _reqManager.SlaveReqInfo);
                    _msgService.HideWaitDialog();
                    _reqManager.SlaveReqInfo.RequestPkcs10 = slavePkcs10;
                }

                // Needs both RequestPkcs10 values stored on the models, so it runs only after both
                // generations.
                _reqManager.CreateRequestXml();

                // A configured RegSaveFileName bypasses the save page: the XML is written to that
                // path, replacing any existing file, and the app exits.
                if (string.IsNullOrWhiteSpace(_configManager.Config?.StartupSettings?.RegSaveFileName) is false)
                {
                    File.WriteAllText(_configManager.Config.StartupSettings.RegSaveFileName, _reqManager.ReqInfo.RequestXml);
                    ExitApp();
                    return;
                }

                _navManager.SetUc(PageNames.SaveRequest, true);
            }
            catch (Exception ex)
            {
                _msgService.HideWaitDialog();
                _log.LogError(ex, $"{nameof(CreateRequestAsync)} FAILED!!!");

                string textToDisplay;
                // ICAPKI2 errors are parsed into a system message. The .NET-side error is
                // localized only when its text exactly equals the known no-card message; any other
                // text is shown raw.
                if (ex is ICAPKI2Exception icapki2Ex)
                {
                    textToDisplay = IcaPki2ExceptionParser.GetSystemErrMessageFromIcaPkiEx(_log, _locProv, icapki2Ex.Message);
                }
                else if (ex is ICAPKI2ExceptionFromNet exNet)
                {
                    if (ex.Message == "No present card providers found! Most likely no card is inserted.")
                    {
                        textToDisplay = _locProv.GetVal("SummaryReqInfoVMBase_NoSmartCardFound");
                    }
                    else
                    {
                        textToDisplay = ex.Message;
                    }
                }
                else
                {
                    textToDisplay = ex.Message;
                }

                // Smart card tips are appended for non-software providers. Null-conditionals are
                // used because the failure may come from a model that is partly unset.
                if (Utils.KeyAlgorithmsUtils.SoftwareProviders.Any(x => x == _reqManager.ReqInfo?.KeyDetails?.ProviderName) is false)
                {
                    textToDisplay += $"{Environment.NewLine}{Environment.NewLine}{_locProv.GetVal("SummaryReqInfoVMBase_ScTipPart1")}:" +
                        $"{Environment.NewLine}{_locProv.GetVal("SummaryReqInfoVMBase_ScTipPart2")}" +
                        $"{Environment.NewLine}{_locProv.GetVal("SummaryReqInfoVMBase_ScTipPart3")}" +
                        $"{Environment.NewLine}{_locProv.GetVal("SummaryReqInfoVMBase_ScTipPart4")}";
                }

                await _msgService.ShowInfoAsync(_locProv.GetVal("SummaryReqInfoVMBase_CreateRequestFailed") + ":" +
                    Environment.NewLine + textToDisplay);
            }
            finally
            {
                // Runs on every exit path, including the early return after DetectCard and the
                // return after ExitApp.
                _msgService.HideWaitDialog();
            }
        }

        /// <summary>
        /// Resets the executor, then applies the code page from the Icapki2 config section. When
        /// that section is missing, null is passed.
        /// </summary>
        private async Task ResetIcaPki2()
        {
            await _icapki.ResetAsync();
            ICAPKI2.Instance.SetCodePage(_configManager.Config.Icapki2?.CodePage);
        }

        /// <summary>
        /// Row order is: mandatary header (mandate only), subject items not starting with
        /// "MANDANT", challenge password, SAN header with its general names, then the mandant
        /// header with the "MANDANT" items.
        /// </summary>
        private void CreateSubjectInfoColl(RequestModel reqModel, bool slaveReq = false)
        {
            ObservableCollection<Tuple<string, string>> subjectInfoColl;
            if (slaveReq)
            {
                if (SlaveSubjectInfoColl == null)
                {
                    SlaveSubjectInfoColl = new ObservableCollection<Tuple<string, string>>();
                }
                SlaveSubjectInfoColl.Clear();
                subjectInfoColl = SlaveSubjectInfoColl;
            }
            else
            {
                if (SubjectInfoColl == null)
                {
                    SubjectInfoColl = new ObservableCollection<Tuple<string, string>>();
                }
                SubjectInfoColl.Clear();
                subjectInfoColl = SubjectInfoColl;
            }


            // Read before the null-conditional checks below, so reqModel must not be null here.
            X509NameCollection reqItems = reqModel.ReqItems;
            if (reqModel?.IsSkMandate == true)
            {
                subjectInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVM_Mandatar", ""));
            }
            foreach (var item in reqItems)
            {
                if (item != null)
                {
                    // If Data is null, StartsWith yields null, and null == false is false, so
                    // items with null Data are skipped in both loops. The OID is turned into a key
                    // by prefixing "_" and replacing dots, for example "1.2.3" becomes "_1_2_3".
                    if (item.Data?.StartsWith(@"MANDANT") == false)
                    {
                        subjectInfoColl.Add(new Tuple<string, string>($@"_{item?.OID?.Replace(".", "_")}", item?.Data));
                    }
                }
            }

            // Always added, even when the password is null.
            subjectInfoColl.Add(new Tuple<string, string>("SummarryReqInfoVMBase_ChallengePwd", reqModel?.CertChallengePwd));
            var san = reqModel?.San;
            if (san?.GeneralNames != null && san.GeneralNames.Count > 0)
            {
                subjectInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_San", ""));
                foreach (var generalName in san.GeneralNames)
                {
                    // The key comes from the general name's Type, so each SAN type needs a
                    // matching "OpenSslGeneralNameType_" localization key.
                    subjectInfoColl.Add(new Tuple<string, string>($@"OpenSslGeneralNameType_{generalName.Type}", generalName.Data));
                }
            }

            // Mandant items are listed only for a mandate request whose config does not set
            // MandantInfoMustNotBeInSubject to true. A missing setting counts as allowed.
            if (reqModel?.IsSkMandate == true
                && _configManager.Config?.StartupSettings?.MandateReqSettings?.MandantInfoMustNotBeInSubject != true)
            {
                subjectInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVM_Mandant", ""));
                foreach (var item in reqItems)
                {
                    if (item?.Data?.StartsWith(@"MANDANT") == true)
                    {
                        subjectInfoColl.Add(new Tuple<string, string>($@"_{item?.OID?.Replace(".", "_")}", item?.Data));
                    }
                }
            }
        }

        /// <summary>
        /// Row order is: zip flag, IkMpsv (Qualified only), provider, container, algorithm rows,
        /// padding, key generation flags, key spec, key usage, EKUs, card reader. reqModel and its
        /// KeyDetails must not be null.
        /// </summary>
        private void CreateKeyInfoColl(RequestModel reqModel, bool slaveReq = false)
        {
            ObservableCollection<Tuple<string, string>> keyInfoColl;
            if (slaveReq)
            {
                if (SlaveKeyInfoColl == null)
                {
                    SlaveKeyInfoColl = new ObservableCollection<Tuple<string, string>>();
                }
                SlaveKeyInfoColl.Clear();
                keyInfoColl = SlaveKeyInfoColl;
            }
            else
            {
                if (KeyInfoColl == null)
                {
                    KeyInfoColl = new ObservableCollection<Tuple<string, string>>();
                }
                KeyInfoColl.Clear();
                keyInfoColl = KeyInfoColl;
            }

            var keyInfo = reqModel.KeyDetails;
            // Yes/No is translated now, which is why OnLangChanged rebuilds these rows.
            keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_SendCertInZip", reqModel?.SendCertInZip == true ? _locProv.GetVal("Yes") : _locProv.GetVal("No")));

            if (reqModel.ReqFamily == RequestFamilies.Qualified)
            {
                keyInfoColl.Add(new Tuple<string, string>("SuumaryReqInfoVM_Ikmpsv", reqModel?.IsIkMpsv == true ? _locProv.GetVal("Yes") : _locProv.GetVal("No")));
            }

            // Shows the localized alias for a known provider name and falls back to the raw
            // provider name when there is no alias or it is blank.
            var providerAlias = KeyAlgorithmsUtils.GetProviderAliases(_locProv)
                .FirstOrDefault(x => x.Item1 == keyInfo?.ProviderName)?.Item2;
            if (string.IsNullOrWhiteSpace(providerAlias) is false)
            {
                keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_ProviderName", providerAlias));
            }
            else
            {
                keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_ProviderName", keyInfo?.ProviderName));
            }

            keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_ContainerName", keyInfo?.ContainerName));

            // RSA and ECC key details add algorithm rows. Any other key-info type adds none.
            if (keyInfo is RsaKeyInfo rsaKeyInfo)
            {
                keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_KeyAlg", "RSA"));
                keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_RsaKeyLength", rsaKeyInfo.RsaKeyLength.ToString()));
                keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_SigningAlg",
                    Utils.KeyAlgorithmsUtils.RsaSigningAlgs.FirstOrDefault(x => x.Item1 == keyInfo?.SignatureAlgorithm)?.Item2));
            }
            else if (keyInfo is EccKeyInfo eccKeyInfo)
            {
                keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_KeyAlg", "ECC"));
                // If the curve OID is found in EccKeyAlgorithms, the row reads "name (oid)";
                // otherwise only the OID is shown.
                var eccCurveName = KeyAlgorithmsUtils.EccKeyAlgorithms.FirstOrDefault(x => x.Item1 == eccKeyInfo.EccCurveAlgorithmOid)?.Item2;
                if (string.IsNullOrWhiteSpace(eccCurveName))
                {
                    keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_EccCurveType", eccKeyInfo.EccCurveAlgorithmOid));
                }
                else
                {
                    keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_EccCurveType", eccCurveName + " (" + eccKeyInfo.EccCurveAlgorithmOid + ")"));
                }
                keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_SigningAlg",
                    Utils.KeyAlgorithmsUtils.EccSigningAlgs.FirstOrDefault(x => x.Item1 == keyInfo?.SignatureAlgorithm)?.Item2));
            }

            // Added whenever the padding's text form is not blank.
            if (string.IsNullOrWhiteSpace(keyInfo.Padding.ToString()) is false)
            {
                keyInfoColl.Add(new Tuple<string, string>("Padding", keyInfo.Padding.ToString()));
            }

            keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_KeyGenFlags", keyInfo.KeyGenFlag.ToString()));
            keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_KeySpec", KeySpecEnumToString(keyInfo.KeySpec)));

            // Key usages are joined with ", ", so two values A and B give "A, B". The row is added
            // only when at least one usage exists.
            var keyUsageBuilder = new StringBuilder();
            foreach (var ku in reqModel?.IcaPkiKU?.Values)
            {
                if (keyUsageBuilder.Length > 0)
                {
                    keyUsageBuilder.Append(", ");
                }
                keyUsageBuilder.Append(ku.ToString());
            }

            if (keyUsageBuilder.Length > 0)
            {
                keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_KeyUsage", keyUsageBuilder.ToString()));
            }

            var ekus = reqModel?.IcaPkiEKU?.OidValues;
            if (ekus?.Count > 0)
            {
                var ekusBuilder = new StringBuilder();
                foreach (var eku in ekus)
                {
                    if (ekusBuilder.Length > 0)
                    {
                        ekusBuilder.Append(", ");
                    }
                    // Each EKU OID is shown by its name from EkuConstants.
                    ekusBuilder.Append(KeyAlgorithmsUtils.EkuConstants.EkuOidToName(eku));
                }

                if (ekusBuilder.Length > 0)
                {
                    keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_Ekus", ekusBuilder.ToString()));
                }
            }

            // The reader row appears only for smart card providers. A blank reader shows the
            // placeholder text, because SelectCardByUser asks for the card during creation.
            if (KeyAlgorithmsUtils.SoftwareProviders.Any(x => x == keyInfo.ProviderName) is false)
            {
                if (string.IsNullOrWhiteSpace(keyInfo.ReaderName))
                {
                    keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_CardReader", _locProv.GetVal("SummaryReqInfoVMBase_CardWillBeChoosedWhileCreating")));
                }
                else
                {
                    keyInfoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_CardReader", keyInfo.ReaderName));
                }
            }
        }

        /// <summary>
        /// Only the signature and key-exchange specs have their own text. Every other value maps to
        /// the "UNDEF" key.
        /// </summary>
        private string KeySpecEnumToString(KeySpec keySpec)
        {
            switch (keySpec)
            {
                case KeySpec.AT_SIGNATURE:
                    return _locProv.GetVal("SummaryReqInfoVMBase_KeySpecSign");
                case KeySpec.AT_KEYEXCHANGE:
                    return _locProv.GetVal("SummaryReqInfoVMBase_KeySpecSignDecrypt");
                default:
                    return _locProv.GetVal("UNDEF");
            }
        }

        private async Task<bool> DetectCard()
        {
            // With no CardReader in startup settings, the user picks among the present cards.
            // Otherwise the card at the reader already stored in KeyDetails.ReaderName is checked.
            if (string.IsNullOrWhiteSpace(_configManager.Config?.StartupSettings?.CardReader))
            {
                return await SelectCardByUser();
            }
            else
            {
                return await CheckCardromStartupSettings();
            }
        }

        /// <summary>
        /// Returns the input list unchanged, with a null restriction, when the list is null or
        /// empty. It also returns the list unchanged when no restriction matches the master or
        /// slave type, or the matching restriction has no allowed cards. Otherwise only cards whose
        /// CardName appears in AllowedCards remain. The first restriction matching either type
        /// wins.
        /// </summary>
        private (List<CardProvider> filtredPresentCards, Models.Configuration.Restrictions.Certificate certRest) FilterPresentCards(List<CardProvider> presemtCards)
        {
            if (presemtCards is null || presemtCards.Count == 0)
            {
                return (presemtCards, null);
            }

            var certRest = _configManager.Config.CertificateRestrictions?.FirstOrDefault(x => x.Type == _reqManager.GeneralReqInfo.MasterReqTypeStr
                                                                                         || x.Type == _reqManager.GeneralReqInfo.SlaveReqTypeStr);
            if (certRest is null || certRest.AllowedCards is null || certRest.AllowedCards.Count == 0)
            {
                return (presemtCards, certRest);
            }

            var allowedPresentCards = presemtCards?.Where(x => certRest.AllowedCards.Any(y => y.CardName == x.CardName)).ToList();

            return (allowedPresentCards, certRest);
        }

        /// <summary>
        /// Zero usable cards gives an error that lists the allowed card names. One card is taken
        /// without asking. More than one opens the selection dialog, and cancelling it shows a
        /// snack and returns false.
        /// </summary>
        private async Task<bool> SelectCardByUser()
        {
            _log.LogInformation("Target Provider ({}) is smart card provider, but no card reader is chosen. Detecting available cards and displaying SelectCardDialog...",
                                    _reqManager.ReqInfo?.KeyDetails?.ProviderName);

            await _msgService.ShowWaitDialogAsync(_locProv.GetVal("SummaryReqInfoVMBase_SmartCardSearching"));
            var presemtCards = await _certProvider.GetPresentCardsAsync();
            _msgService.HideWaitDialog();

            var (filtredPresentCards, certRest) = FilterPresentCards(presemtCards);
            if (filtredPresentCards is null || filtredPresentCards.Count == 0)
            {
                _log.LogWarning($"No supported card is available. Cannot create request");
                await _msgService.ShowErrorAsync($@"{_locProv.GetVal("SummaryReqInfoVMBase_NoSupportedCardFound")}

{_locProv.GetVal("SummaryReqInfoVMBase_InsertOneOfThisCards")}
{GetAllowedCardsStr(certRest)}
{_locProv.GetVal("SummaryReqInfoVMBase_InsertCardRequest")}");
                return false;
            }

            _log.LogInformation("Available cards ({} items)", filtredPresentCards.Count);
            foreach (var card in filtredPresentCards)
            {
                _log.LogInformation("cardReader={}, cardName={}, cardNumber={}", card.ReaderName, card.Name, card.CardNumber);
            }

            _log.LogInformation("Displaying select card dialog...");
            CardProvider providerToSet;
            if (filtredPresentCards.Count > 1)
            {
                var (userCancelled, selectedCard) = await _msgService.ShowSelectCardDialogAsync(filtredPresentCards);
                if (userCancelled)
                {
                    _log.LogInformation("User cancelled select card dialog. stopping cert creation process");
                    _snackService.ShowDefaultSnack(_locProv.GetVal("SummaryReqInfoVMBase_NoSmartCardSelected"));
                    return false;
                }
                providerToSet = selectedCard;
                _log.LogInformation("User selected card - cardReader={}, cardName={}, cardNumber={}",
                                     providerToSet.ReaderName, providerToSet.Name, providerToSet.CardNumber);
            }
            else
            {
                providerToSet = filtredPresentCards.First();
            }

            // Card flags and key generation flags are set on both models before the reader name,
            // and all of these are written into the models that CreateRequest reads next.
            SetSsOrEopCardInfo(providerToSet.CardName);
            SetReaderName(providerToSet.ReaderName);
            return true;
        }

        /// <summary>
        /// Unlike SelectCardByUser, the reader name is not changed here. Only the card flags are
        /// set from the card found at the stored reader.
        /// </summary>
        private async Task<bool> CheckCardromStartupSettings()
        {
            _log.LogInformation("Selected provider ({}) is smart card provider, Reader is setted ({}). Detecting cardName...",
                                        _reqManager.ReqInfo.KeyDetails.ProviderName,
                                        _reqManager.ReqInfo.KeyDetails.ReaderName);

            await _msgService.ShowWaitDialogAsync(_locProv.GetVal("SummaryReqInfoVMBase_GettingsScInfo"));
            var selectedCard = await _certProvider.GetPresentCardAsync(_reqManager.ReqInfo.KeyDetails.ProviderName,
                                                                            _reqManager.ReqInfo.KeyDetails.ReaderName);
            _msgService.HideWaitDialog();

            // && binds tighter than ||, so this means: no card, or a card whose name and number
            // are both empty.
            if (selectedCard is null || selectedCard.CardName == "" && selectedCard.CardNumber == "")
            {
                await _msgService.ShowErrorAsync($@"{_locProv.GetVal("SummaryReqInfoVMBase_RequiredReaderNoCardPart1")} ({_reqManager.ReqInfo.KeyDetails.ReaderName}) {_locProv.GetVal("SummaryReqInfoVMBase_RequiredReaderNoCardPart2")}");
                return false;
            }

            // Same restriction lookup as FilterPresentCards: the first entry matching the master
            // or slave request type.
            var certRest = _configManager.Config.CertificateRestrictions?.FirstOrDefault(x => x.Type == _reqManager.GeneralReqInfo.MasterReqTypeStr
                                                                                         || x.Type == _reqManager.GeneralReqInfo.SlaveReqTypeStr);

            // Without card restrictions, any detected card is accepted.
            if (certRest is null || certRest.AllowedCards is null || certRest.AllowedCards.Count == 0)
            {
                SetSsOrEopCardInfo(selectedCard.CardName);
                return true;
            }

            if(certRest.AllowedCards.Any(x => x.CardName == selectedCard.CardName) is false)
            {
                await PrintCardNotSupportedErrDialog(certRest, selectedCard.CardName);
                return false;
            }

            _log.LogInformation("Smart info received: cardName={}, cardNumber={}", selectedCard.CardName, selectedCard.CardNumber);
            SetSsOrEopCardInfo(selectedCard.CardName);
            return true;
        }

        /// <summary>
        /// The message names the rejected card, the reader and the request title, followed by the
        /// allowed card names, one per line.
        /// </summary>
        private async Task PrintCardNotSupportedErrDialog(Models.Configuration.Restrictions.Certificate certRest, string selectedCardName)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine($"{_locProv.GetVal("SummaryReqInfoVMBase_ScNotSupportedPart1")} {selectedCardName} {_locProv.GetVal("SummaryReqInfoVMBase_ScNotSupportedPart2")} {_reqManager.ReqInfo.KeyDetails.ReaderName} {_locProv.GetVal("SummaryReqInfoVMBase_ScNotSupportedPart3")} {_reqManager.GeneralReqInfo.Title.Value}. {_locProv.GetVal("SummaryReqInfoVMBase_ScNotSupportedPart4")}:");
            sb.AppendLine(GetAllowedCardsStr(certRest));
            sb.AppendLine(_locProv.GetVal("SummaryReqInfoVMBase_ScNotSupportedPart5"));
            await _msgService.ShowErrorAsync(sb.ToString());
        }

        /// <summary>
        /// One allowed card name per line. Returns an empty string when there is no restriction or
        /// no card list.
        /// </summary>
        private string GetAllowedCardsStr(Models.Configuration.Restrictions.Certificate certRest)
        {
            var allowedCards = new StringBuilder();
            if (certRest?.AllowedCards != null)
            {
                foreach (var certRestCard in certRest.AllowedCards)
                {
                    allowedCards.AppendLine(certRestCard.CardName);
                }
            }
            return allowedCards.ToString();
        }

        /// <summary>
        /// Twin requests use the same reader for both models.
        /// </summary>
        private void SetReaderName(string readerName)
        {
            _reqManager.ReqInfo.KeyDetails.ReaderName = readerName;
            if (_reqManager.GeneralReqInfo.IsTwinsRequst)
            {
                _reqManager.SlaveReqInfo.KeyDetails.ReaderName = readerName;
            }
        }

        /// <summary>
        /// Only an exact match of the name with "eOP CZE v2.1" counts. For any other card,
        /// SecureStoreCardInfo becomes true, EopCardInfo false, and the flags stay as they are. For
        /// the matching card, SecureStoreCardInfo becomes false, EopCardInfo becomes true only for
        /// a Qualified request, and the key generation flag is changed.
        /// </summary>
        private void SetSsOrEopCardInfo(string cardName)
        {
            var eop = cardName == "eOP CZE v2.1";
            _reqManager.ReqInfo.KeyDetails.SecureStoreCardInfo = !eop;
            _reqManager.ReqInfo.KeyDetails.EopCardInfo = eop && _reqManager.ReqInfo.ReqFamily == RequestFamilies.Qualified;
            if (eop)
            {
                ChangeKeySpecForEop(_reqManager.ReqInfo);
            }
            if (_reqManager.GeneralReqInfo.IsTwinsRequst)
            {
                _reqManager.SlaveReqInfo.KeyDetails.SecureStoreCardInfo = !eop;
                _reqManager.SlaveReqInfo.KeyDetails.EopCardInfo = eop && _reqManager.SlaveReqInfo.ReqFamily == RequestFamilies.Qualified;
                if (eop)
                {
                    ChangeKeySpecForEop(_reqManager.SlaveReqInfo);
                }
            }
            _log.LogInformation("Set SecureStoreCardInfo({}) and EopCardInfo({})", !eop, eop);
        }

        /// <summary>
        /// Replaces the whole KeyGenFlag value, so any previously selected flags are dropped.
        /// </summary>
        private void ChangeKeySpecForEop(RequestModel reqModel)
        {
            if (reqModel.ReqFamily == RequestFamilies.Qualified)
            {
                reqModel.KeyDetails.KeyGenFlag = KeyGenFlag.KEY_EXPORTABLE;
            }
            else
            {
                reqModel.KeyDetails.KeyGenFlag = KeyGenFlag.PKCS12_ALLOW_OVERWRITE_KEY;
            }
        }

        /// <summary>
        /// Two-way containment check on key and value pairs. It ignores order and duplicates, so
        /// [A, A, B] and [B, A] count as the same. Returns false if either collection is null.
        /// </summary>
        private bool CompareSubjectsInfoColl()
        {
            if (SubjectInfoColl is null || SlaveSubjectInfoColl is null)
            {
                return false;
            }

            foreach (var item in SubjectInfoColl)
            {
                if (SlaveSubjectInfoColl.Any(x => x.Item1 == item.Item1 && x.Item2 == item.Item2) is false)
                {
                    return false;
                }
            }

            foreach (var item in SlaveSubjectInfoColl)
            {
                if (SubjectInfoColl.Any(x => x.Item1 == item.Item1 && x.Item2 == item.Item2) is false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A single request gets the classic titles. For a twin request, the main titles are chosen
        /// by precedence: mandate, then Qualified, then Identity. If none applies, the previous
        /// values stay. The slave titles use the special project name first, then the slave request
        /// family.
        /// </summary>
        private void InitTitles()
        {
            PageTitle = _locProv.GetVal("SummaryReqInfoVMBase_PageTitle") + " " + ReqTypeTitle.Value;

            if (_reqManager.GeneralReqInfo.IsTwinsRequst is false)
            {
                SubjectInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_ReqSubject");
                KeyInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_KeyInfoTitleClassic");
            }
            else
            {
                if (_reqManager.ReqInfo.IsSkMandate)
                {
                    SubjectInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_SubjectInfoTitleMandate");
                    KeyInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_KeyInfoTitleMandate");
                }
                else if (_reqManager.ReqInfo.ReqFamily == RequestFamilies.Qualified)
                {
                    SubjectInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_SubjectInfoTitleQc");
                    KeyInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_KeyInfoTitleQc");
                }
                else if (_reqManager.ReqInfo.ReqFamily == RequestFamilies.Identity)
                {
                    SubjectInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_SubjectInfoKc");
                    KeyInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_KeyDetailsTitleKc");
                }

                if (_configManager.Config?.StartupSettings?.SpecialProjectName == "IOM")
                {
                    SlaveSubjectInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_SubjectInfoTitleKcAuth");
                    SlaveKeyInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_KeyDetailsTitleKcAuth");
                }
                else if(_reqManager.SlaveReqInfo.ReqFamily == RequestFamilies.Qualified)
                {
                    SlaveSubjectInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_SubjectInfoTitleQc");
                    SlaveKeyInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_KeyInfoTitleQc");
                }
                else if (_reqManager.SlaveReqInfo.ReqFamily == RequestFamilies.Identity)
                {
                    SlaveSubjectInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_SubjectInfoKc");
                    SlaveKeyInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_KeyDetailsTitleKc");
                }
            }

            // These four are auto-properties, so their change notifications are raised here by
            // hand. PageTitle notifies through its own setter.
            OnPropertyChanged(nameof(SubjectInfoTitle));
            OnPropertyChanged(nameof(SlaveSubjectInfoTitle));
            OnPropertyChanged(nameof(SlaveKeyInfoTitle));
            OnPropertyChanged(nameof(KeyInfoTitle));
        }
        #endregion

        /// <summary>
        /// Called only after the request XML has been written to the configured RegSaveFileName.
        /// </summary>
        public abstract void ExitApp();
    }
}
