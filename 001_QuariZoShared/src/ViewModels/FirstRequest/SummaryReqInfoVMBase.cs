/*
 * Backs the summary page shown before certificate requests are generated. It fills label/value
 * collections describing the key and subject of the main request and, for a twin request, of the
 * second (slave) request, and refreshes the localized parts when the language changes.
 * CreateRequestAsync records the consent checkbox and picks or checks a smart card when the
 * provider is not a software one. It then generates a PKCS#10 for each request through
 * RequestManager, builds the request XML, and either writes it to a configured file and exits or
 * moves to the save page. OnPageLoadedAsync lists the SAN e-mails with their verification state
 * and may start a periodic re-check, which Dispose stops. Card selection and e-mail removal change
 * RequestManager's ReqInfo and SlaveReqInfo in place, so later generation uses the changed values.
 */
using ICA.NET.ICAPKI2;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.MVVM;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Configuration.Restrictions;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Models.Language;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Services.Crypto;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Utils;
using QuariZo.Shared.ViewModels.FirstRequest.SummaryReqInfo;
using ICA.CertificateProfiles.Definitions.X509Names;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;

namespace QuariZo.Shared.ViewModels.FirstRequest
{
    /// <summary>
    /// Derived classes supply ExitApp. The three command properties are never assigned in this
    /// class.
    /// </summary>
    public abstract class SummaryReqInfoVMBase : ObservableObject, IDisposable
    {
        private readonly ILogger<SummaryReqInfoVMBase> _log;

        protected readonly IMsgDialog _msgService;
        protected readonly ILocProv _locProv;
        protected readonly RequestManager _reqManager;
        protected readonly INavigationManager _navManager;      
        protected readonly ICertificateRequestGenerator _reqGenerator;
        protected readonly NCConfigManager _configManager;
        protected readonly ICertificateProvider _certProvider;
        protected readonly ISnackBarService _snackService;
        protected readonly ICA.NET.ICAPKI2.Icapki2Executor _icapki;
        protected readonly ICAClient _caClient;
        protected readonly IEmailVerifyFacade _emailVerifyFacade;
        /// <summary>
        /// Created at most once, by OnPageLoadedAsync, and only while some e-mail is unverified.
        /// Dispose disposes it and sets it back to null.
        /// </summary>
        private System.Threading.Timer _emailCheckTimer;

        private XmlLocalizedString _reqTypeTitle;
        private string _pageTitle;
        private bool _isSzrApprovalIsVisible;
        /// <summary>
        /// Backing field for the consent checkbox. Setting it through ISzrApprovalValue also
        /// updates the Next button state and tooltip.
        /// </summary>
        private bool _iSzrApprovalValue;
        private string _btnNextToolTip;
        private bool _btnGoNextIsEnabled;


        /// <summary>
        /// The steps run in a fixed order. ReqTypeTitle must be set before InitTitles reads its
        /// Value. The main collections are filled before the slave ones so CompareSubjectsInfoColl
        /// can compare them.
        /// </summary>
        public SummaryReqInfoVMBase(ILogger<SummaryReqInfoVMBase> log, IMsgDialog msgService, ILocProv locProv, RequestManager reqManager, INavigationManager navManager, ICertificateRequestGenerator reqGenerator, NCConfigManager configManager, ICertificateProvider certProvider, ISnackBarService snackService, Icapki2Executor icapki, ICAClient caClient, IEmailVerifyFacade emailVerifyFacade)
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
            _caClient = caClient;
            _emailVerifyFacade = emailVerifyFacade;

            // Removed again in Dispose, or in the finalizer when Dispose is never called.
            _locProv.LangChanged += OnLangChanged;

            ReqTypeTitle = _reqManager.GeneralReqInfo?.Title;

            CreateKeyInfoColl(_reqManager.ReqInfo);
            CreateSubjectInfoColl(_reqManager.ReqInfo);
          
            InitTitles();
            InitISzrApproval();

            // For twin requests the slave subject list is hidden when it holds the same pairs as
            // the main one. The main list then gets the plain subject title, because it describes
            // both requests.
            if (_reqManager.GeneralReqInfo?.IsTwinsRequst ?? false)
            {
                CreateKeyInfoColl(_reqManager.SlaveReqInfo, true);                
                CreateSubjectInfoColl(_reqManager.SlaveReqInfo, true);

                var isEqual = CompareSubjectsInfoColl();
                // This is set only here and raises no change notification, so it reflects the
                // state at construction time.
                SlaveSubjectInfoCollIsVisible = !isEqual;
                if (isEqual)
                    SubjectInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_ReqSubject");
            }

        }

        /// <summary>
        /// Dispose calls GC.SuppressFinalize, so this unsubscription only runs for instances that
        /// were never disposed.
        /// </summary>
        ~SummaryReqInfoVMBase()
        {
            _locProv.LangChanged -= OnLangChanged;
        }

        /// <summary>
        /// Rebuilds only what holds text fetched from _locProv: the request type title, the section
        /// titles, the tooltip and the key collections (Yes/No, provider aliases, key spec). The
        /// subject collections are left alone because CreateSubjectInfoColl uses no localized
        /// values.
        /// </summary>
        private void OnLangChanged(AppLanguage newLang)
        {
            ReqTypeTitle?.UpdateValue(newLang);

            InitTitles();
            SetBtnNextToolTip();

            CreateKeyInfoColl(_reqManager.ReqInfo);
            if (_reqManager.GeneralReqInfo.IsTwinsRequst)
                CreateKeyInfoColl(_reqManager.SlaveReqInfo, true);
        }

        /// <summary>
        /// Called after the request XML has been written to StartupSettings.RegSaveFileName.
        /// </summary>
        public abstract void ExitApp();

        #region Properties

        public XmlLocalizedString ReqTypeTitle
        {
            get { return _reqTypeTitle; }
            set
            {
                _reqTypeTitle = value;
                OnPropertyChanged(nameof(ReqTypeTitle));
            }
        }

        /// <summary>
        /// Item1 is a resource key used as the row label and Item2 is the displayed value. The
        /// Create*InfoColl methods clear and refill the same instance, so an existing binding keeps
        /// working.
        /// </summary>
        public ObservableCollection<Tuple<string, string>> KeyInfoColl { get; set; }

        public ObservableCollection<Tuple<string, string>> SlaveKeyInfoColl { get; set; }

        /// <summary>
        /// Computed when read, with no change notification of its own.
        /// </summary>
        public bool KeyInfoIsVisible => KeyInfoColl?.Count > 0;

        public bool SubjectInfoIsVisible => SubjectInfoColl?.Count > 0;

        public ObservableCollection<Tuple<string, string>> SubjectInfoColl { get; set; }

        public ObservableCollection<Tuple<string, string>> SlaveSubjectInfoColl { get; set; }

        /// <summary>
        /// True only for twin requests whose slave subject collection has at least one row.
        /// </summary>
        public bool SlaveReqInfoIsVisible => (_reqManager?.GeneralReqInfo?.IsTwinsRequst ?? false) && (SlaveSubjectInfoColl?.Count > 0);

        public bool SlaveSubjectInfoCollIsVisible { get; set; }

        public bool SlaveKeyInfoIsVisible => (_reqManager?.GeneralReqInfo?.IsTwinsRequst ?? false) && (SlaveKeyInfoColl?.Count > 0);

        /// <summary>
        /// These title properties are plain auto-properties. InitTitles raises PropertyChanged for
        /// them itself after assigning them.
        /// </summary>
        public string KeyInfoTitle { get; set; }

        public string SubjectInfoTitle { get; set; }

        public string SlaveKeyInfoTitle { get; set; }

        public string SlaveSubjectInfoTitle { get; set; }

        public string PageTitle
        {
            get { return _pageTitle; }
            set
            {
                _pageTitle = value;
                OnPropertyChanged(nameof(PageTitle));
            }
        }

        public bool ISzrApprovalIsVisible 
        { 
            get => _isSzrApprovalIsVisible;
            set => SetProperty(ref _isSzrApprovalIsVisible, value);
        }
        /// <summary>
        /// While the checkbox is visible, the Next button follows the checkbox only when config
        /// marks the agreement as required. Otherwise the button is always enabled. When the
        /// checkbox is hidden nothing changes here, because InitISzrApproval has already enabled
        /// the button.
        /// </summary>
        public bool ISzrApprovalValue
        {
            get => _iSzrApprovalValue;
            set {
                SetProperty(ref _iSzrApprovalValue, value);
                if(ISzrApprovalIsVisible)
                {
                    if (_configManager.Config?.Icapki2?.ISzrAgreementIsRequired == true)
                        BtnNextIsEnabled = value;
                    else
                        BtnNextIsEnabled = true;

                   SetBtnNextToolTip();
                }

            }
        }
        public string BtnNextToolTip
        {
            get => _btnNextToolTip;
            set => SetProperty(ref _btnNextToolTip, value);
        }

        /// <summary>
        /// Rquires ISzrApprovalValue to be checked only if ISzrApprovalIsVisible is true
        /// </summary>
        public bool BtnNextIsEnabled
        {
            get => _btnGoNextIsEnabled;
            set => SetProperty(ref _btnGoNextIsEnabled, value);
        }

        /// <summary>
        /// Not assigned in this class; the public setter lets it be set from outside.
        /// </summary>
        public ICommand CommandCreateRequest { get; set; }

        /// <summary>
        /// The request's e-mail addresses (SAN) with their verification state at the CA.
        /// </summary>
        public ObservableCollection<EmailToVerifyViewModel> EmailsToVerify { get; } = new();

        /// <summary>
        /// Not assigned in this class, like CommandRemoveEmail below.
        /// </summary>
        public ICommand CommandCreateEmailVerifyRequest { get; set; }

        public ICommand CommandRemoveEmail { get; set; }

        #endregion

        #region Methods


        /// <summary>
        /// Runs in this order: record consent, check the card, reset the library, generate main
        /// then slave PKCS#10, build the XML, then save-and-exit or navigate. Any exception hides
        /// the wait dialog, is logged, and is shown as a localized message. Returning early after a
        /// failed card check shows nothing further, because each card path has already shown its
        /// own error or snack.
        /// </summary>
        protected async Task CreateRequestAsync()
        {
            try
            {
               
                _log.LogInformation("CreateRequestAsync()...");

                // Consent is written only to the main request's KeyDetails, using the consent text
                // in the current language.
                if(ISzrApprovalIsVisible 
                    && ISzrApprovalValue)
                {
                    _reqManager.ReqInfo.KeyDetails.AddICAConsentVerifyISZR = true;
                    _reqManager.ReqInfo.KeyDetails.ICAConsentVerifyISZRValue = _locProv.GetVal("SummaryReqInfoView_ISzrApprovalText");
                }

                // Providers listed in KeyAlgorithmsUtils.SoftwareProviders skip card detection.
                // Every other provider is treated as a smart card.
                if (!KeyAlgorithmsUtils.SoftwareProviders.Any(x => x == _reqManager.ReqInfo.KeyDetails.ProviderName)) //software provider name
                {
                    if (!await DetectCard()) 
                    {
                        return;
                    }
                }

                var waitMsg = _reqManager.GeneralReqInfo.IsTwinsRequst ? _locProv.GetVal("SummaryReqInfoVMBase_GeneratingReqQC") : _locProv.GetVal("SummaryReqInfoVMBase_GeneratingReqGeneral");
                await _msgService.ShowWaitDialogAsync(waitMsg);

                // Resets the executor and reapplies the configured code page before generation.
                await ResetIcaPki2();
                var req1 = await _reqManager.CreateRequest(_reqGenerator, _reqManager.ReqInfo);

                _msgService.HideWaitDialog();

                // CreateRequestXml is called only after RequestPkcs10 has been assigned for the
                // main request and, for twins, the slave request.
                _reqManager.ReqInfo.RequestPkcs10 = req1;

                if (_reqManager.GeneralReqInfo.IsTwinsRequst)
                {
                    await _msgService.ShowWaitDialogAsync(_locProv.GetVal("SummaryReqInfoVMBase_GeneratingReqKC"));
                    var req2 = await _reqManager.CreateRequest(_reqGenerator, _reqManager.SlaveReqInfo);
                    _msgService.HideWaitDialog();

                    _reqManager.SlaveReqInfo.RequestPkcs10 = req2;
                }

                _reqManager.CreateRequestXml();

                // A non-blank RegSaveFileName makes the run non-interactive. File.WriteAllText
                // creates or overwrites that file and the app exits instead of showing the save
                // page.
                if(!string.IsNullOrWhiteSpace(_configManager.Config?.StartupSettings?.RegSaveFileName))
                {
                    System.IO.File.WriteAllText(_configManager.Config.StartupSettings.RegSaveFileName, _reqManager.ReqInfo.RequestXml);
                    ExitApp();
                }
                else
                    _navManager.SetUc(PageNames.SaveRequest, true);
            }
            catch (Exception ex)
            {
                _msgService.HideWaitDialog();

                _log.LogError(ex, "CreateRequestAsync FAILED!!!");

                // Chooses the message text by exception type. An ICAPKI2Exception goes through
                // IcaPki2ExceptionParser. An ICAPKI2ExceptionFromNet carrying exactly the
                // no-card-provider text becomes the localized "no smart card" message; any other
                // message of that type, and any other exception, shows ex.Message unchanged.
                var statusAndMsg = ex is ICA.NET.ICAPKI2.Exceptions.ICAPKI2Exception
                                   ? IcaPki2ExceptionParser.GetSystemErrMessageFromIcaPkiEx(_log, _locProv, ex.Message)
                                   : ex is ICA.NET.ICAPKI2.Exceptions.ICAPKI2ExceptionFromNet
                                   ? ex.Message == "No present card providers found! Most likely no card is inserted."
                                     ? _locProv.GetVal("SummaryReqInfoVMBase_NoSmartCardFound")
                                     : ex.Message
                                   : ex.Message;

                // For smart card providers, localized troubleshooting tips are appended after a
                // blank line. The null-conditionals keep this lookup from throwing, whatever state
                // the request reached.
                if (!KeyAlgorithmsUtils.SoftwareProviders.Any(x => x == _reqManager.ReqInfo?.KeyDetails?.ProviderName)) //software provider name
                    statusAndMsg += $"{Environment.NewLine}{Environment.NewLine}" +
                                    $"{_locProv.GetVal("SummaryReqInfoVMBase_ScTipPart1")}:{Environment.NewLine}" +
                                    $"{_locProv.GetVal("SummaryReqInfoVMBase_ScTipPart2")}{Environment.NewLine}" +
                                    $"{_locProv.GetVal("SummaryReqInfoVMBase_ScTipPart3")}{Environment.NewLine}" +
                                    $"{_locProv.GetVal("SummaryReqInfoVMBase_ScTipPart4")}";

                await _msgService.ShowInfoAsync($"{_locProv.GetVal("SummaryReqInfoVMBase_CreateRequestFailed")}:{Environment.NewLine}{statusAndMsg}");
            }
            finally
            {
                _msgService.HideWaitDialog();
            }
        }

        /// <summary>
        /// _configManager.Config must be non-null here. A missing Icapki2 section passes a null
        /// code page.
        /// </summary>
        private async Task ResetIcaPki2() 
        {
            await _icapki.ResetAsync();
            ICAPKI2.Instance.SetCodePage(_configManager.Config.Icapki2?.CodePage);
        }

        /// <summary>
        /// Lists the request's e-mails with their state at the CA when the page is shown. An
        /// unverified one gets a verification request at once when the config says so, and the
        /// states are asked again every VerifyEmailCheckPeriodInSeconds until the page goes.
        /// </summary>
        public async Task OnPageLoadedAsync()
        {
            try
            {
                // The common name is the Data of the first CN item, or an empty string when there
                // is none. E-mail SAN entries are de-duplicated, and a missing SAN yields an empty
                // list.
                var commonName = _reqManager.ReqInfo.ReqItems?.FirstOrDefault(x => x.OID == OidType.OID_CN)?.Data ?? "";
                var emails = _reqManager.ReqInfo.San?.GeneralNames?.Where(x => x.Type == OpenSslGeneralNameType.Email).Select(x => x.Data).Distinct().ToList() ?? new();
                // Already listed addresses are skipped, so a repeated page load only adds new
                // ones. Each new address is checked one after another before it is added.
                // Resending is enabled only for unverified addresses.
                foreach (var email in emails.Where(e => !EmailsToVerify.Any(x => x.Email == e)))
                {
                    var item = new EmailToVerifyViewModel(email, false, commonName, _emailVerifyFacade);
                    await item.CheckIsVerifiedAsync();
                    item.ResentEmailVerifyReqIsEnabled = !item.IsVerified;
                    EmailsToVerify.Add(item);
                    if (!item.IsVerified && _configManager.Config?.Otp4evSettings?.AutoGenerateEmailVerifyRequest == true)
                        await CreateEmailVerifyRequestAsync(item);
                }

                // Example: with a period of 30, the first re-check runs 30 s after load and then
                // every 30 s until Dispose. A zero, missing or negative period, an already running
                // timer, or all addresses verified means no timer is started.
                var period = _configManager.Config?.Otp4evSettings?.VerifyEmailCheckPeriodInSeconds ?? 0;
                if (period > 0 && _emailCheckTimer == null && EmailsToVerify.Any(x => !x.IsVerified))
                    _emailCheckTimer = new System.Threading.Timer(async _ => await CheckEmailsVerifiedAsync(), null, TimeSpan.FromSeconds(period), TimeSpan.FromSeconds(period));
            }
            catch (Exception ex)
            {
                // Addresses added before the failure stay in the list. Only a snack reports the
                // problem.
                _log.LogError(ex, "OnPageLoadedAsync FAILED!!!");
                _snackService.ShowDefaultSnack($"{_locProv.GetVal("SummaryReqInfoVMBase_EmailVerifyCheckFailed")} - {ex.Message}", 6000);
            }
        }

        /// <summary>
        /// Timer callback. ToList takes a snapshot of the unverified items, so a removal during the
        /// awaits does not disturb the loop. An exception ends the current round with a warning,
        /// and the next tick tries again.
        /// </summary>
        private async Task CheckEmailsVerifiedAsync()
        {
            try
            {
                foreach (var item in EmailsToVerify.Where(x => !x.IsVerified).ToList())
                    await item.CheckIsVerifiedAsync();
            }
            catch (Exception ex)
            {
                _log.LogWarning(ex, "Periodic e-mail verification check FAILED");
            }
        }

        /// <summary>
        /// Asks the CA to send the verification code to the e-mail.
        /// </summary>
        public async Task CreateEmailVerifyRequestAsync(EmailToVerifyViewModel email)
        {
            try
            {
                _log.LogInformation("CreateEmailVerifyRequestAsync({})", email?.Email);
                await email.CreateEmailVerifyRequestAsync();
                _snackService.ShowDefaultSnack($"{_locProv.GetVal("SummaryReqInfoVMBase_EmailVerifyRequestSent")} {email.Email}", 6000);
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "CreateEmailVerifyRequestAsync FAILED!!!");
                await _msgService.ShowErrorAsync($"{_locProv.GetVal("SummaryReqInfoVMBase_EmailVerifyRequestFailed")} - {ex.Message}");
            }
        }

        /// <summary>
        /// Leaves the e-mail out of the request (the SAN of the request and of its twin) and off the
        /// list.
        /// </summary>
        public Task RemoveEmailAsync(EmailToVerifyViewModel email)
        {
            _log.LogInformation("RemoveEmailAsync({})", email?.Email);
            _reqManager.ReqInfo.San?.GeneralNames?.RemoveAll(x => x.Type == OpenSslGeneralNameType.Email && x.Data == email.Email);
            _reqManager.SlaveReqInfo?.San?.GeneralNames?.RemoveAll(x => x.Type == OpenSslGeneralNameType.Email && x.Data == email.Email);
            EmailsToVerify.Remove(email);
            email.Dispose();
            CreateSubjectInfoColl(_reqManager.ReqInfo);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Called when the page unloads: stops the checks and the language updates.
        /// </summary>
        public void Dispose()
        {
            _locProv.LangChanged -= OnLangChanged;
            _emailCheckTimer?.Dispose();
            _emailCheckTimer = null;
            foreach (var item in EmailsToVerify)
                item.Dispose();
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Rows are added in this order: a mandate header row for mandate requests, subject items
        /// whose Data does not start with "MANDANT", the challenge password, a SAN header with one
        /// row per general name, and finally a Mandant header with the MANDANT items unless config
        /// forbids mandant info in the subject. Header rows have an empty value.
        /// </summary>
        private void CreateSubjectInfoColl(RequestModel reqModel, bool slaveReq = false)
        {
            ObservableCollection<Tuple<string, string>> infoColl;
            if (slaveReq)
            {
                if (SlaveSubjectInfoColl == null)
                    SlaveSubjectInfoColl = new ObservableCollection<Tuple<string, string>>();

                SlaveSubjectInfoColl.Clear();
                infoColl = SlaveSubjectInfoColl;
            }
            else
            {
                if (SubjectInfoColl == null)
                    SubjectInfoColl = new ObservableCollection<Tuple<string, string>>();

                SubjectInfoColl.Clear();
                infoColl = SubjectInfoColl;
            }

            var items = reqModel.ReqItems;

            if (reqModel?.IsSkMandate == true)
                infoColl.Add(new Tuple<string, string>("SummaryReqInfoVM_Mandatar", ""));

            foreach (var item in items)
            {
                if (item != null && item.Data?.StartsWith("MANDANT") == false)
                    infoColl.Add(new Tuple<string, string>($"_{item?.OID?.Replace(".", "_")}", item?.Data));
            }

            // Always added, even when the password is null.
            infoColl.Add(new Tuple<string, string>("SummarryReqInfoVMBase_ChallengePwd", reqModel?.CertChallengePwd));

            var san = reqModel?.San;
            if (san?.GeneralNames != null && san.GeneralNames.Count > 0)
            {
                infoColl.Add(new Tuple<string, string>("SummaryReqInfoVMBase_San", ""));
                foreach (var item in san.GeneralNames)
                {
                    // The label is "OpenSslGeneralNameType_" plus the enum name of the entry's
                    // type.
                    infoColl.Add(new Tuple<string, string>($"OpenSslGeneralNameType_{item.Type}", item.Data));
                }
            }

            if (reqModel?.IsSkMandate == true && _configManager.Config?.StartupSettings?.MandateReqSettings?.MandantInfoMustNotBeInSubject != true)
            {
                infoColl.Add(new Tuple<string, string>("SummaryReqInfoVM_Mandant", ""));
                foreach (var item in items)
                {
                    if(item?.Data?.StartsWith("MANDANT") == true)
                    {
                        infoColl.Add(new Tuple<string, string>($"_{item?.OID?.Replace(".", "_")}", item?.Data));
                    }
                }
            }
        }

        /// <summary>
        /// Adds a row for zip delivery, then an IK MPSV row only for the Qualified family. Next
        /// come the provider, the container and the algorithm rows, then padding, key-generation
        /// flags and key spec. Key usages and EKUs follow when present, and a card reader row comes
        /// last for non-software providers.
        /// </summary>
        private void CreateKeyInfoColl(RequestModel reqModel, bool slaveReq = false)
        {
            ObservableCollection<Tuple<string, string>> infoColl;
            if (slaveReq)
            {
                if (SlaveKeyInfoColl == null)
                    SlaveKeyInfoColl = new ObservableCollection<Tuple<string, string>>();

                SlaveKeyInfoColl.Clear();
                infoColl = SlaveKeyInfoColl;
            }
            else
            {
                if (KeyInfoColl == null)
                    KeyInfoColl = new ObservableCollection<Tuple<string, string>>();

                KeyInfoColl.Clear();
                infoColl = KeyInfoColl;
            }

            var keyInfo = reqModel.KeyDetails;

            infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_SendCertInZip", reqModel?.SendCertInZip == true ? _locProv.GetVal("Yes") : _locProv.GetVal("No")));
            if(reqModel.ReqFamily == RequestFamilies.Qualified)
                infoColl.Add(new Tuple<string, string>($"SuumaryReqInfoVM_Ikmpsv", reqModel != null && reqModel.IsIkMpsv.GetValueOrDefault() ? _locProv.GetVal("Yes") : _locProv.GetVal("No")));


            // GetProviderAliases yields (provider name, display name) pairs. The first display
            // name whose name matches is used, and a blank result falls back to the raw
            // ProviderName.
            var provider = KeyAlgorithmsUtils.GetProviderAliases(_locProv).FirstOrDefault(x => x.Item1 == keyInfo?.ProviderName)?.Item2;
            if (!string.IsNullOrWhiteSpace(provider))
                infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_ProviderName", provider));
            else
                infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_ProviderName", keyInfo?.ProviderName));

            infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_ContainerName", keyInfo?.ContainerName));
            
            if(keyInfo is RsaKeyInfo rsaKeyInfo)
            {
                infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_KeyAlg", "RSA"));
                infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_RsaKeyLength", rsaKeyInfo.RsaKeyLength.ToString()));
                // The signing algorithm is looked up in RsaSigningAlgs. No match gives a row with
                // a null value.
                infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_SigningAlg", KeyAlgorithmsUtils.RsaSigningAlgs.FirstOrDefault(x => x.Item1 == keyInfo?.SignatureAlgorithm)?.Item2));
            }
            else if(keyInfo is EccKeyInfo eccKeyInfo)
            {
                infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_KeyAlg", "ECC"));
                // A known curve OID is shown as "Name (OID)". An unknown OID, or one with a blank
                // name, is shown bare.
                var eccCurveAlgItem = KeyAlgorithmsUtils.EccKeyAlgorithms.FirstOrDefault(x => x.Item1 == eccKeyInfo.EccCurveAlgorithmOid);
                if (string.IsNullOrWhiteSpace(eccCurveAlgItem?.Item2))
                    infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_EccCurveType", eccKeyInfo.EccCurveAlgorithmOid));
                else
                    infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_EccCurveType", $"{eccCurveAlgItem?.Item2} ({eccKeyInfo.EccCurveAlgorithmOid})"));

                infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_SigningAlg", KeyAlgorithmsUtils.EccSigningAlgs.FirstOrDefault(x => x.Item1 == keyInfo?.SignatureAlgorithm)?.Item2));
            }
            
            if (!string.IsNullOrWhiteSpace(keyInfo.Padding.ToString()))
                infoColl.Add(new Tuple<string, string>($"Padding", keyInfo.Padding.ToString()));              
            
            infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_KeyGenFlags", keyInfo.KeyGenFlag.ToString()));
            infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_KeySpec", KeySpecEnumToString(keyInfo.KeySpec)));

            // Key usage values are joined with ", ", so two values become "A, B". No row is added
            // when there are none.
            var kus = new StringBuilder();
            foreach (var item in reqModel?.IcaPkiKU?.Values)
            {
                if (kus.Length > 0) kus.Append(", ");

                kus.Append(item.ToString());
            }
            if (kus.Length > 0)
                infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_KeyUsage", kus.ToString()));

            var ekus = reqModel?.IcaPkiEKU?.OidValues;
            if (ekus?.Count > 0)
            {
                var ekusSb = new StringBuilder();
                // Each EKU OID is converted to a name by EkuConstants.EkuOidToName and joined the
                // same way.
                foreach (var oid in ekus)
                {
                    if (ekusSb.Length > 0) ekusSb.Append(", ");

                    ekusSb.Append(KeyAlgorithmsUtils.EkuConstants.EkuOidToName(oid));
                }
                if (ekusSb.Length > 0)
                    infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_Ekus", ekusSb.ToString()));
            }

            // A blank reader name shows a localized note instead, because SelectCardByUser will
            // choose the reader when the request is created.
            if (!KeyAlgorithmsUtils.SoftwareProviders.Any(x => x == keyInfo.ProviderName)) //SW Provider
            {
                if (string.IsNullOrWhiteSpace(keyInfo.ReaderName))
                    infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_CardReader", _locProv.GetVal("SummaryReqInfoVMBase_CardWillBeChoosedWhileCreating")));
                else
                    infoColl.Add(new Tuple<string, string>($"SummaryReqInfoVMBase_CardReader", keyInfo.ReaderName));
            }
        }

       

        /// <summary>
        /// AT_SIGNATURE and AT_KEYEXCHANGE map to their own localized texts. Every other value
        /// shows the UNDEF resource text.
        /// </summary>
        private string KeySpecEnumToString(KeySpec keySpec)
        {
            string result;

            switch (keySpec)
            {
                case KeySpec.AT_SIGNATURE:
                    result = _locProv.GetVal("SummaryReqInfoVMBase_KeySpecSign");
                    break;
                case KeySpec.AT_KEYEXCHANGE:
                    result = _locProv.GetVal("SummaryReqInfoVMBase_KeySpecSignDecrypt");
                    break;
                default:
                    result = _locProv.GetVal("UNDEF");
                    break;
            }

            return result;
        }

        /// <summary>
        /// Detects if card reader is setted in config. Or gives user REgCl.Wpf.Dialogs.SelectCardDialog for selecting reader and card. Or gives Error if card is not supported
        /// </summary>
        /// <returns>If card was selected\detecteed return true</returns>
        private async Task<bool> DetectCard()
        {
           return string.IsNullOrWhiteSpace(_configManager.Config?.StartupSettings?.CardReader) 
                ? await SelectCardByUser() 
                : await CheckCardromStartupSettings();
        }

        /// <summary>
        /// The restriction used is the first CertificateRestrictions entry whose Type equals the
        /// master or the slave request type string. With no restriction, or an empty AllowedCards
        /// list, every present card is kept. Otherwise only cards whose CardName is listed are
        /// kept. The restriction is returned too, for the error text.
        /// </summary>
        private  (List<ICA.NET.ICAPKI2.Models.CardProvider>, Certificate) FilterPresentCards(List<ICA.NET.ICAPKI2.Models.CardProvider> presemtCards)
        {
            if ((presemtCards == null || presemtCards.Count == 0))
                return (presemtCards, null);

            var certRest = _configManager.Config.CertificateRestrictions?.FirstOrDefault(x => x.Type == _reqManager.GeneralReqInfo.MasterReqTypeStr || x.Type == _reqManager.GeneralReqInfo.SlaveReqTypeStr);

            if (certRest?.AllowedCards == null || certRest.AllowedCards.Count == 0) //ALL CARDS ARE ACCEPTED
                return (presemtCards, certRest);

            return (presemtCards?.Where(x => certRest.AllowedCards.Any(y => y.CardName == x.CardName)).ToList(), certRest);
        }

        /// <summary>
        /// Enumerates the present cards behind a wait dialog and filters them. With none left it
        /// shows an error listing the allowed cards. A single card is taken without a dialog; with
        /// two or more the user picks one. The chosen card then sets the card flags and the reader
        /// name on both requests.
        /// </summary>
        private async Task<bool> SelectCardByUser()
        {
            _log.LogInformation("Target Provider ({}) is smart card provider, but no card reader is chosen. Detecting available cards and displaying SelectCardDialog...", _reqManager.ReqInfo?.KeyDetails?.ProviderName);

            await _msgService.ShowWaitDialogAsync(_locProv.GetVal("SummaryReqInfoVMBase_SmartCardSearching"));
            var cards = await _certProvider.GetPresentCardsAsync();
            _msgService.HideWaitDialog();


            var (filteredCards, certRest) = FilterPresentCards(cards);
            if (filteredCards == null || filteredCards.Count == 0)
            {
                _log.LogWarning("No supported card is available. Cannot create request");
                // GetAllowedCardsStr returns an empty string when there is no restriction, so the
                // list part is then blank.
                await _msgService.ShowErrorAsync($"{_locProv.GetVal("SummaryReqInfoVMBase_NoSupportedCardFound")}\r\n\r\n{_locProv.GetVal("SummaryReqInfoVMBase_InsertOneOfThisCards")}\r\n{GetAllowedCardsStr(certRest)}\r\n{_locProv.GetVal("SummaryReqInfoVMBase_InsertCardRequest")}");
                return false;
            }

            var availableCards = filteredCards;

            _log.LogInformation("Available cards ({} items)", availableCards.Count);
            foreach (var card in availableCards)
                _log.LogInformation("cardReader={}, cardName={}, cardNumber={}", card.ReaderName, card.Name, card.CardNumber);

            _log.LogInformation("Displaying select card dialog...");
            ICA.NET.ICAPKI2.Models.CardProvider selectedCard;
            if (availableCards.Count > 1)
            {
                var dialogResult = await _msgService.ShowSelectCardDialogAsync(availableCards);
                // The dialog result's first item is true when the user cancelled.
                if (dialogResult.Item1) // Canceled
                {
                    _log.LogInformation("User cancelled select card dialog. stopping cert creation process");
                    _snackService.ShowDefaultSnack(_locProv.GetVal("SummaryReqInfoVMBase_NoSmartCardSelected"), 6000);
                    return false;
                }
                selectedCard = dialogResult.Item2;
                _log.LogInformation("User selected card - cardReader={}, cardName={}, cardNumber={}", selectedCard.ReaderName, selectedCard.Name, selectedCard.CardNumber);
            }
            else
                selectedCard = availableCards.First();

            // Writes into KeyDetails of the main request and, for twins, the slave request before
            // generation starts.
            SetSsOrEopCardInfo(selectedCard.CardName);

            SetReaderName(selectedCard.ReaderName);

            return true;

        }

        /// <summary>
        /// Looks for a card in the stored provider and reader, then applies the same AllowedCards
        /// check as FilterPresentCards to that single card. The reader name is not changed on this
        /// path.
        /// </summary>
        private async Task<bool> CheckCardromStartupSettings()
        {
            _log.LogInformation("Selected provider ({}) is smart card provider, Reader is setted ({}). Detecting cardName...", _reqManager.ReqInfo.KeyDetails.ProviderName, _reqManager.ReqInfo.KeyDetails.ReaderName);

            await _msgService.ShowWaitDialogAsync(_locProv.GetVal("SummaryReqInfoVMBase_GettingsScInfo"));
            var selectedCard = await _certProvider.GetPresentCardAsync(_reqManager.ReqInfo.KeyDetails.ProviderName, _reqManager.ReqInfo.KeyDetails.ReaderName);
            _msgService.HideWaitDialog();

            // && binds tighter than ||. The test reads as: no card object, or both CardName and
            // CardNumber empty.
            if (selectedCard is null || selectedCard.CardName == "" && selectedCard.CardNumber == "")
            {
                await _msgService.ShowErrorAsync($"{_locProv.GetVal("SummaryReqInfoVMBase_RequiredReaderNoCardPart1")} ({_reqManager.ReqInfo.KeyDetails.ReaderName}) {_locProv.GetVal("SummaryReqInfoVMBase_RequiredReaderNoCardPart2")}");
                return false;
            }

            var certRest = _configManager.Config.CertificateRestrictions?.FirstOrDefault(x => x.Type == _reqManager.GeneralReqInfo.MasterReqTypeStr || x.Type == _reqManager.GeneralReqInfo.SlaveReqTypeStr);
            if (certRest?.AllowedCards == null || certRest.AllowedCards.Count == 0) //CARD IS ACCEPTED
            {
                SetSsOrEopCardInfo(selectedCard.CardName);
                return true;
            }

            if (!certRest.AllowedCards.Any(x => x.CardName == selectedCard.CardName)) //CARD IS NOT ACCEPTED
            {
                await PrintCardNotSupportedErrDialog(certRest, selectedCard.CardName);
                return false;
            }

            _log.LogInformation("Smart info received: cardName={}, cardNumber={}", selectedCard.CardName, selectedCard.CardNumber);

            SetSsOrEopCardInfo(selectedCard.CardName);

            return true;
        }

        /// <summary>
        /// Builds a multi-line error naming the card, the reader and the request type title, then
        /// the allowed card names, then a closing line.
        /// </summary>
        private async Task PrintCardNotSupportedErrDialog(Certificate certRest, string selectedCardName)
        {
            var sb = new StringBuilder();
            sb.AppendLine($"{_locProv.GetVal("SummaryReqInfoVMBase_ScNotSupportedPart1")} {selectedCardName} {_locProv.GetVal("SummaryReqInfoVMBase_ScNotSupportedPart2")} {_reqManager.ReqInfo.KeyDetails.ReaderName} {_locProv.GetVal("SummaryReqInfoVMBase_ScNotSupportedPart3")} {_reqManager.GeneralReqInfo.Title.Value}. {_locProv.GetVal("SummaryReqInfoVMBase_ScNotSupportedPart4")}:");
            sb.AppendLine(GetAllowedCardsStr(certRest));
            sb.AppendLine(_locProv.GetVal("SummaryReqInfoVMBase_ScNotSupportedPart5"));

            await _msgService.ShowErrorAsync(sb.ToString());
        }

        /// <summary>
        /// One line per allowed card name. Returns an empty string when certRest or its list is
        /// null.
        /// </summary>
        private string GetAllowedCardsStr(Certificate certRest)
        {
            var sb = new StringBuilder();

            if (certRest?.AllowedCards == null)
                return sb.ToString();

            foreach (var item in certRest.AllowedCards)
            {
                sb.AppendLine(item.CardName);
            }

            return sb.ToString();
        }

        /// <summary>
        /// The slave request gets the same reader, because both keys of a twin request go to the
        /// one card.
        /// </summary>
        private void SetReaderName(string readerName)
        {
            _reqManager.ReqInfo.KeyDetails.ReaderName = readerName;
            if (_reqManager.GeneralReqInfo.IsTwinsRequst)
                _reqManager.SlaveReqInfo.KeyDetails.ReaderName = readerName;
        }

        /// <summary>
        /// The card name is compared with an exact literal. A match clears SecureStoreCardInfo,
        /// sets EopCardInfo only for Qualified-family requests, and changes the key-generation
        /// flag. Any other card sets SecureStoreCardInfo and clears EopCardInfo. The slave request
        /// is judged by its own family.
        /// </summary>
        private void SetSsOrEopCardInfo(string cardName)
        {
            var isEopCard = cardName == "eOP CZE v2.1";
            _reqManager.ReqInfo.KeyDetails.SecureStoreCardInfo = !isEopCard;
            _reqManager.ReqInfo.KeyDetails.EopCardInfo = isEopCard && _reqManager.ReqInfo.ReqFamily == RequestFamilies.Qualified;
            if (isEopCard)
                ChangeKeySpecForEop(_reqManager.ReqInfo);

            if (_reqManager.GeneralReqInfo.IsTwinsRequst)
            {
                _reqManager.SlaveReqInfo.KeyDetails.SecureStoreCardInfo = !isEopCard;
                _reqManager.SlaveReqInfo.KeyDetails.EopCardInfo = isEopCard && _reqManager.SlaveReqInfo.ReqFamily == RequestFamilies.Qualified;
                if (isEopCard)
                    ChangeKeySpecForEop(_reqManager.SlaveReqInfo);
            }

            _log.LogInformation("Set SecureStoreCardInfo({}) and EopCardInfo({})", (!isEopCard), isEopCard);
        }

        /// <summary>
        /// Changes KeyGenFlag, not KeySpec. Qualified requests get GENERATE_NON_EXPORTABLE and all
        /// other families GENERATE_NO_FLAGS.
        /// </summary>
        private void ChangeKeySpecForEop(RequestModel reqModel)
        {
            if(reqModel.ReqFamily == RequestFamilies.Qualified)
                reqModel.KeyDetails.KeyGenFlag = KeyGenFlag.GENERATE_NON_EXPORTABLE;
            else
                reqModel.KeyDetails.KeyGenFlag = KeyGenFlag.GENERATE_NO_FLAGS;
        }

        /// <summary>
        /// Both pair values must match, and every pair must appear in the other collection in both
        /// directions. Order and duplicates are ignored: {A, B} equals {B, A, A}. Either collection
        /// being null counts as different.
        /// </summary>
        private bool CompareSubjectsInfoColl()
        {
            if (SubjectInfoColl == null || SlaveSubjectInfoColl == null)
                return false;

            foreach (var item in SubjectInfoColl)
            {
                if (!SlaveSubjectInfoColl.Any(x => x.Item1 == item.Item1 && x.Item2 == item.Item2))
                    return false;
            }

            foreach (var item in SlaveSubjectInfoColl)
            {
                if (!SubjectInfoColl.Any(x => x.Item1 == item.Item1 && x.Item2 == item.Item2))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The page title is the localized prefix plus ReqTypeTitle.Value, so ReqTypeTitle must not
        /// be null. For twins, the main titles depend on mandate, Qualified or Commercial. The
        /// slave titles use the project name "IOM" first, then the slave family. When no branch
        /// matches, the previous titles stay.
        /// </summary>
        private void InitTitles()
        {
            PageTitle = $"{(_locProv.GetVal($"SummaryReqInfoVMBase_PageTitle"))} {ReqTypeTitle.Value}";

            if (!_reqManager.GeneralReqInfo.IsTwinsRequst)
            {
                SubjectInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_ReqSubject");
                KeyInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_KeyInfoTitleClassic");
            }
            else
            {
                if(_reqManager.ReqInfo.IsSkMandate)
                {
                    SubjectInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_SubjectInfoTitleMandate");
                    KeyInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_KeyInfoTitleMandate");
                }
                else if (_reqManager.ReqInfo.ReqFamily == RequestFamilies.Qualified)
                {
                    SubjectInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_SubjectInfoTitleQc");
                    KeyInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_KeyInfoTitleQc");
                }
                else if (_reqManager.ReqInfo.ReqFamily == RequestFamilies.Commercial)
                {
                    SubjectInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_SubjectInfoKc");
                    KeyInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_KeyDetailsTitleKc");
                }

                if(_configManager.Config?.StartupSettings?.SpecialProjectName == "IOM")
                {
                    SlaveSubjectInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_SubjectInfoTitleKcAuth");
                    SlaveKeyInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_KeyDetailsTitleKcAuth");
                }
                else if (_reqManager.SlaveReqInfo.ReqFamily == RequestFamilies.Qualified)
                {
                    SlaveSubjectInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_SubjectInfoTitleQc");
                    SlaveKeyInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_KeyInfoTitleQc");
                }
                else if (_reqManager.SlaveReqInfo.ReqFamily == RequestFamilies.Commercial)
                {
                    SlaveSubjectInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_SubjectInfoKc");
                    SlaveKeyInfoTitle = _locProv.GetVal("SummaryReqInfoVMBase_KeyDetailsTitleKc");
                }
            }

            OnPropertyChanged(nameof(SubjectInfoTitle));
            OnPropertyChanged(nameof(SlaveSubjectInfoTitle));
            OnPropertyChanged(nameof(SlaveKeyInfoTitle));
            OnPropertyChanged(nameof(KeyInfoTitle));
        }

        private void InitISzrApproval()
        {
            var countryCode = _reqManager.ReqInfo.ReqItems.FirstOrDefault(x => x.OID == "2.5.4.6")?.Data;
            ISzrApprovalIsVisible = _configManager.Config?.Icapki2?.ISzrAgreementIsVisible == true
                                    && countryCode == "CZ";

            if (ISzrApprovalIsVisible)
            {
                ISzrApprovalValue = false;
                BtnNextIsEnabled = _configManager.Config?.Icapki2?.ISzrAgreementIsRequired != true; //first of all we need isVisible value be set, because ISzrApprovalValue property trigers BtnNextIsEnabled setter
            }
            else
                BtnNextIsEnabled = true;

            SetBtnNextToolTip();
        }

        /// <summary>
        /// The tooltip shows only while the checkbox is visible and unticked, even when consent is
        /// not required. Otherwise it is null.
        /// </summary>
        private void SetBtnNextToolTip()
        {
            if (ISzrApprovalIsVisible && !ISzrApprovalValue)
                BtnNextToolTip = _locProv.GetVal("SummaryReqInfoVMBase_ISzrAprovalIsRequiredToolTip");
            else
                BtnNextToolTip = null;
        }

        #endregion
    }
}
