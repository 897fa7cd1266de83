/*
 * Drives the key-settings step of a certificate request. It reads the configuration and the
 * request held by RequestManager, offers storage providers, key algorithms, RSA lengths, ECC
 * curves, signing algorithms, key usages and extended key usages, and writes the chosen values
 * back into the request. The setters cascade: choosing a storage type rebuilds the algorithm list,
 * which may pick a new key algorithm, which then refills the signing algorithms, refilters the key
 * usages and trims the curve and signing lists to the provider. The constructor builds defaults in
 * InitProperties and then overlays any key details already stored on the request in TryLoadData,
 * so reopening the page restores earlier choices. For twin requests the usage, EKU and key-detail
 * steps are repeated for the slave request with the same key parameters, and the IDataErrorInfo
 * indexer records validation messages that GoNext checks before saving and moving on.
 */
#region Usings

using ICA.NET.ICAPKI2;
using ICA.NET.ICAPKI2.Builders.Other;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.ICAPKI2.Operations;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Configuration.Restrictions;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Other;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Models.UserData;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Utils;
using ICA.NET.MVVM;
using KeyUsageModel = QuariZo.Shared.Models.KeyInfoModels.KeyUsageModel;
using ExtendedKeyUsageModel = QuariZo.Shared.Models.KeyInfoModels.ExtendedKeyUsageModel;
using SubjectAlternativeNameBuilder = ICA.NET.ICAPKI2.Builders.Other.SubjectAlternativeNameBuilder;

#endregion Usings

namespace QuariZo.Shared.ViewModels.FirstRequest
{
    /// <summary>
    /// Implements IDataErrorInfo so bound views ask the indexer for each property's error; the
    /// indexer also keeps _errColl current, and IsValid and Error read from it.
    /// </summary>
    public class SetKeyInfoVMBase : ObservableObject, IDataErrorInfo
    {
        #region Private Readonly Fields

        private readonly ILogger<SetKeyInfoVMBase> _log;
        /// <summary>
        /// Holds the master, slave and general request data that this view model reads on load and
        /// writes the finished key settings into.
        /// </summary>
        protected readonly RequestManager _reqManager;
        /// <summary>
        /// Used here only to list the key providers that can be offered as storage types.
        /// </summary>
        protected readonly Icapki2Executor _icapki2Executor;
        protected readonly INavigationManager _navManager;
        /// <summary>
        /// Source of the defaults on this page: key-info, startup, user-data and request-type
        /// settings.
        /// </summary>
        protected readonly NCConfigManager _configManager;
        protected readonly ILocProv _locProv;
        protected readonly IMsgDialog _msgService;
        protected readonly ISnackBarService _snackService;

        #endregion Private Readonly Fields

        #region Private Fields

        private string _certChallengePwd;
        private bool _sendCertInZip;
        private string _selectedKeyAlg;
        private int _rsaKeyLength;
        private bool _rsaKeyLengthsIsVisible;
        private string _eccCurveOid;
        private bool _eccCUreTypesIsVisible;
        private bool _wsPkAllowExport;
        private bool _wsPkAllowStrongProtection;
        private string _selectedStorageType;
        private SignatureAlgorithmOid _selectedSigningAlg;
        private bool _usePssPadding;
        private bool _paddingIsVisible;
        private bool _expertItemsAreVisible;
        private bool _winStoreItemsAreVisible;
        /// <summary>
        /// Maps a property name to its current validation message. An entry exists only while that
        /// property fails, so an empty dictionary means valid.
        /// </summary>
        private Dictionary<string, string> _errColl = new Dictionary<string, string>();
        private string _showHideExpertItemsTitle;
        private bool _twinsSettingsIsVisible;
        /// <summary>
        /// Starts enabled; InitProperties disables it when the startup settings fix the provider.
        /// </summary>
        private bool _selectStorageTypeIsEnabled = true;
        private string _universalPrincipalName;
        private bool _upnIsVisible;

        #endregion Private Fields

        #region Constructors

        public SetKeyInfoVMBase(ILogger<SetKeyInfoVMBase> log, RequestManager reqManager, Icapki2Executor icapki2Executor,
            INavigationManager navManager, NCConfigManager configManager, ISnackBarService snackService,
            ILocProv locprov, IMsgDialog msgService)
        {
            _log = log;
            _reqManager = reqManager;
            _icapki2Executor = icapki2Executor;
            _navManager = navManager;
            _configManager = configManager;
            _snackService = snackService;
            _locProv = locprov;
            _msgService = msgService;

            // InitProperties must run first. It creates the lists and defaults that TryLoadData
            // then overwrites with values saved on the request, and the setters TryLoadData calls
            // rely on those lists existing.
            InitProperties();
            TryLoadData();

            // Going back from this page stores the current, unvalidated selections into the
            // request through MakeKeyInfo, and a language change relabels the provider list.
            _navManager.NavigatingBackwards += OnNavigatinBackWards;
            _locProv.LangChanged += OnLangChanged;
        }

        ~SetKeyInfoVMBase()
        {
            _navManager.NavigatingBackwards -= OnNavigatinBackWards;
            _locProv.LangChanged -= OnLangChanged;
        }

        #endregion Constructors

        #region Public Properties

        public SetKeyInfoConfigModel KeyInfoSettings { get; set; }

        /// <summary>
        /// Recomputed on every read. It is true only when the configuration allows the option and
        /// the master request's SAN already holds an e-mail entry; a missing ReqInfo, SAN or name
        /// list yields false.
        /// </summary>
        public bool SendCertInZipIsVisible
        {
            get
            {
                return KeyInfoSettings?.SendCertInZipIsVisible == true &&
                       (_reqManager?.ReqInfo?.San?.GeneralNames?.Any(x => x.Type == OpenSslGeneralNameType.EmailId) == true);
            }
        }

        public string CertChallengePwd
        {
            get => _certChallengePwd;
            set
            {
                _certChallengePwd = value;
                OnPropertyChanged();
            }
        }

        public bool SendCertInZip
        {
            get => _sendCertInZip;
            set
            {
                _sendCertInZip = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<string> KeyAlgorithms { get; set; }

        public string SelectedKeyAlgorithm
        {
            get => _selectedKeyAlg;
            set
            {
                _selectedKeyAlg = value;
                OnPropertyChanged();
                // Clears and refills SigningAlgorithms for the new value and turns PSS padding
                // off. A value other than "ECC" or "RSA" leaves the list empty.
                InitSigningAlgs();

                // Refilters the visible key usages. During construction KeyUsages can still be
                // null here, and the method then returns without touching KuForSelection.
                GetKUForSelectionByKeyAlg(KeyUsages, KuForSelection);
                if (_reqManager.GeneralReqInfo.IsTwinsRequst)
                {
                    GetKUForSelectionByKeyAlg(SlaveKeyUsages, SlaveKuForSelection);
                }
                // Picking ECC first sets a default curve, which itself runs
                // ChangeCurveTypesByProviderName through the EccCurveOid setter, and only then
                // chooses the ECDSA signing default.
                if (value == "ECC")
                {
                    RsaKeyLengthsIsVisible = false;
                    EccCurveTypesIsVisible = true;
                    EccCurveOid = "1.3.132.0.34";
                    SelectedSigningAlg = SignatureAlgorithmOid.ECDSA_NIST256;
                }
                else if (value == "RSA")
                {
                    RsaKeyLengthsIsVisible = true;
                    EccCurveTypesIsVisible = false;
                    // Takes the first length offered by KeyAlgorithmsUtils, or 2048 when that list
                    // is null or empty.
                    RsaKeyLength = RsaKeyLengths?.FirstOrDefault() ?? 2048;
                    SelectedSigningAlg = SignatureAlgorithmOid.RSA_SHA256;
                }

                // Runs last so the provider-dependent curve and signing entries match the
                // algorithm and curve just chosen. It returns at once for RSA.
                ChangeCurveTypesByProviderName();
            }
        }

        public ObservableCollection<int> RsaKeyLengths { get; set; }

        public int RsaKeyLength
        {
            get => _rsaKeyLength;
            set
            {
                _rsaKeyLength = value;
                OnPropertyChanged();
            }
        }

        public bool RsaKeyLengthsIsVisible
        {
            get => _rsaKeyLengthsIsVisible;
            set
            {
                _rsaKeyLengthsIsVisible = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<Tuple<string, string>> EccCurveTypes { get; set; }

        public string EccCurveOid
        {
            get => _eccCurveOid;
            set
            {
                _eccCurveOid = value;
                OnPropertyChanged();
                // Every curve change checks again whether the ECDSA_NIST512 signing entry may
                // stay. On a software provider, choosing the curve with OID 1.3.132.0.35 adds that
                // entry, and choosing any other curve removes it.
                ChangeCurveTypesByProviderName();
            }
        }

        public bool EccCurveTypesIsVisible
        {
            get => _eccCUreTypesIsVisible;
            set
            {
                _eccCUreTypesIsVisible = value;
                OnPropertyChanged();
            }
        }

        public bool WSPrivKeyAllowExport
        {
            get => _wsPkAllowExport;
            set
            {
                _wsPkAllowExport = value;
                OnPropertyChanged();
            }
        }

        public bool WsPkAllowStrongProtection
        {
            get => _wsPkAllowStrongProtection;
            set
            {
                _wsPkAllowStrongProtection = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Master key usages merged from configuration. InitProperties leaves this null when the
        /// request type has no entry in SupportedReqTypes.
        /// </summary>
        public List<KeyUsageModel> KeyUsages { get; set; }

        /// <summary>
        /// Subset of KeyUsages whose SupportedKeyAlgorithms flag fits SelectedKeyAlgorithm. It
        /// holds the same model objects, so ticking an item here also changes the entry in
        /// KeyUsages.
        /// </summary>
        public ObservableCollection<KeyUsageModel> KuForSelection { get; set; }

        public List<ExtendedKeyUsageModel> ExtendedKeyUsages { get; set; }

        /// <summary>
        /// The slave counterparts are built only for twin requests and stay null otherwise.
        /// </summary>
        public List<KeyUsageModel> SlaveKeyUsages { get; set; }

        public ObservableCollection<KeyUsageModel> SlaveKuForSelection { get; set; }

        public List<ExtendedKeyUsageModel> SlaveExtendedKeyUsages { get; set; }

        /// <summary>
        /// Item1 is the provider and Item2 the label shown. The label is replaced in place when the
        /// language changes.
        /// </summary>
        public List<EditableTuple<Provider, string>> AvailableStorageTypes { get; set; }

        public string SelectedStorageType
        {
            get => _selectedStorageType;
            set
            {
                _selectedStorageType = value;
                OnPropertyChanged();

                // A provider listed in KeyAlgorithmsUtils.SoftwareProviders shows the export and
                // strong-protection options.
                WinstoreItemsAreVisible = KeyAlgorithmsUtils.SoftwareProviders.Any(x => x == value);
                // The provider decides whether ECC is offered, so the algorithm list is rebuilt.
                // This may switch SelectedKeyAlgorithm and trigger that setter's own cascade.
                InitKeyAlgorithms();
                ChangeCurveTypesByProviderName();
            }
        }

        public bool SelectStorageTypeIsEnabled
        {
            get => _selectStorageTypeIsEnabled;
            set
            {
                _selectStorageTypeIsEnabled = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<Tuple<SignatureAlgorithmOid, string>> SigningAlgorithms { get; set; }

        public SignatureAlgorithmOid SelectedSigningAlg
        {
            get => _selectedSigningAlg;
            set
            {
                _selectedSigningAlg = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Reset to false every time the signing algorithms are rebuilt.
        /// </summary>
        public bool UsePssPadding
        {
            get => _usePssPadding;
            set
            {
                _usePssPadding = value;
                OnPropertyChanged();
            }
        }

        public bool PaddingIsVisible
        {
            get => _paddingIsVisible;
            set
            {
                _paddingIsVisible = value;
                OnPropertyChanged();
            }
        }

        public bool ExpertItemsAreVisible
        {
            get => _expertItemsAreVisible;
            set
            {
                _expertItemsAreVisible = value;
                OnPropertyChanged();
            }
        }

        public bool WinstoreItemsAreVisible
        {
            get => _winStoreItemsAreVisible;
            set
            {
                _winStoreItemsAreVisible = value;
                OnPropertyChanged();
            }
        }

        public string ShowHideExpertItemsTitle
        {
            get => _showHideExpertItemsTitle;
            set
            {
                _showHideExpertItemsTitle = value;
                OnPropertyChanged();
            }
        }

        public bool TwinsSettingsIsVisible
        {
            get => _twinsSettingsIsVisible;
            set
            {
                _twinsSettingsIsVisible = value;
                OnPropertyChanged();
            }
        }

        public string UniversalPrincipalName
        {
            get => _universalPrincipalName;
            set
            {
                _universalPrincipalName = value;
                OnPropertyChanged();
            }
        }

        public bool UpnIsVisible
        {
            get => _upnIsVisible;
            set
            {
                _upnIsVisible = value;
                OnPropertyChanged();
            }
        }

        #endregion Public Properties

        #region Commands

        public ICommand CommandGoNext { get; set; }

        public ICommand CommandShowHideExpertMode { get; set; }

        protected async Task GoNext()
        {
            try
            {
                _log.LogInformation("GoNext...");

                // Reassigns the validated properties so bindings that validate through
                // IDataErrorInfo read the indexer again and _errColl reflects the current values
                // before IsValid is checked. While IsValidationEnabled is false, the indexer
                // records nothing new.
                EnforceValidation();
                if (!IsValid)
                {
                    _log.LogWarning("Required fields are invalid. Cancelling GoNext");
                    // Error lists one message per failing property, each on its own line.
                    await _msgService.ShowErrorAsync($"{_locProv.GetVal("SetKeyInfoVMBase_FormIsNotValid")}:{Environment.NewLine}{Environment.NewLine}{Error}");
                    return;
                }

                _log.LogInformation("Validating KeyUsages");
                // Key usages are checked against the request type, the key algorithm and the
                // provider. A non-blank result is the user-facing reason.
                var error = KeyUsageValidator.ValidateKeyUsageByReqType(KeyUsages, _reqManager.ReqInfo, SelectedKeyAlgorithm, _locProv, SelectedStorageType);
                if (!string.IsNullOrWhiteSpace(error))
                {
                    _log.LogWarning("Found invalid combination of Key Usages - {}. Cancelling GoNext", error);
                    await _msgService.ShowErrorAsync($"{_locProv.GetVal("SetKeyInfoVMBase_BadKUSettings")} - {error}.{Environment.NewLine}{_locProv.GetVal("SetKeyInfoVMBase_RepairErrors")}");
                    return;
                }

                if (_reqManager.GeneralReqInfo.IsTwinsRequst)
                {
                    _log.LogInformation("Validating slave request KeyUsages...");
                    // The slave request is checked with the same algorithm and provider because
                    // MakeKeyInfo gives both requests the same key parameters.
                    var errorSlave = KeyUsageValidator.ValidateKeyUsageByReqType(SlaveKeyUsages, _reqManager.SlaveReqInfo, SelectedKeyAlgorithm, _locProv, SelectedStorageType);
                    if (!string.IsNullOrWhiteSpace(errorSlave))
                    {
                        _log.LogWarning("found invalid combination of Key Usages in slave request - {}. Canncelling GoNext", errorSlave);
                        await _msgService.ShowErrorAsync($"{_locProv.GetVal("SetKeyInfoVMBase_KcBadKUSettings")} - {errorSlave}.{Environment.NewLine}{_locProv.GetVal("SetKeyInfoVMBase_RepairErrors")}");
                        return;
                    }
                }
                // Reached only when all checks pass. It writes key details, usages and SAN into
                // the request objects before the summary page is opened.
                MakeKeyInfo();

                _log.LogInformation("GoNext completed, continuing on another page (SummaryReqInfo)");
                _navManager.SetUc(PageNames.SummaryReqInfo, true, false);
            }
            catch (Exception ex)
            {
                // Any exception, including one from MakeKeyInfo, leaves the user on this page with
                // a snack message.
                _log.LogError(ex, "SharedSetProfile FAILED!!!");
                _snackService.ShowDefaultSnack($"{_locProv.GetVal("SetKeyInfoVMBase_GoNextFailed")} - {ex.Message}", 6000);
            }
        }

        #endregion Commands

        #region Command Handlers

        /// <summary>
        /// Flips expert mode, records the new mode on the master request and switches the button
        /// title key.
        /// </summary>
        protected void ShowHideExpertMode()
        {
            var oldVal = ExpertItemsAreVisible;
            try
            {
                ExpertItemsAreVisible = !ExpertItemsAreVisible;
                _reqManager.ReqInfo.SetKeyInfoMode = ExpertItemsAreVisible ? SetKeyInfoModes.Expert : SetKeyInfoModes.Classic;
                SetShowHideExpertItemsTitle();
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "ShowHideExpertMode FAILED!!!");
                // The message names the action that was attempted, based on the value before the
                // toggle. The toggled value is not restored.
                if (oldVal)
                {
                    _snackService.ShowDefaultSnack($"{_locProv.GetVal("SetKeyInfoVMBase_HideExpertItemsFailed")} - {ex.Message}", 6000);
                }
                else
                {
                    _snackService.ShowDefaultSnack($"{_locProv.GetVal("SetKeyInfoVMBase_ShowExpertItemsFailed")} - {ex.Message}", 6000);
                }
            }
        }

        #endregion Command Handlers

        #region Event Handlers

        /// <summary>
        /// Only entries whose provider name has an alias get a new label; entries shown under their
        /// raw name keep it. Validation is then run again so any shown messages are fetched in the
        /// new language.
        /// </summary>
        private void OnLangChanged(AppLanguage newLang)
        {
            var providerAliasesColl = KeyAlgorithmsUtils.GetProviderAliases(_locProv);
            foreach (var provider in AvailableStorageTypes)
            {
                var newAlias = providerAliasesColl.FirstOrDefault(x => x.Item1 == provider.Item1.Name);
                if (newAlias != null)
                {
                    provider.Item2 = newAlias.Item2;
                }
            }
            EnforceValidation();
        }

        /// <summary>
        /// Recomputes UpnIsVisible from scratch. It becomes true when the smart-card-logon EKU is
        /// ticked in the master or the slave list, and stays false otherwise, including when either
        /// list is null.
        /// </summary>
        public void EkuSettingChanged()
        {
            UpnIsVisible = false;
            var firstEnabled = ExtendedKeyUsages?.FirstOrDefault(x => x.Eku == Models.KeyInfoModels.ExtendedKeyUsages.MsSmartCardLogon);
            if (firstEnabled != null && firstEnabled.Eku == Models.KeyInfoModels.ExtendedKeyUsages.MsSmartCardLogon)
            {
                if (firstEnabled.IsUsed == true)
                {
                    UpnIsVisible = true;
                }
            }

            var firstEnabledSlave = SlaveExtendedKeyUsages?.FirstOrDefault(x => x.Eku == Models.KeyInfoModels.ExtendedKeyUsages.MsSmartCardLogon);
            if (firstEnabledSlave != null && firstEnabledSlave.Eku == Models.KeyInfoModels.ExtendedKeyUsages.MsSmartCardLogon)
            {
                if (firstEnabledSlave.IsUsed == true)
                {
                    UpnIsVisible = true;
                }
            }
        }

        /// <summary>
        /// Only warns: an invalid combination shows a snack message but changes nothing. GoNext
        /// repeats the same check and blocks on it.
        /// </summary>
        public void MasterKuChanged()
        {
            var error = KeyUsageValidator.ValidateKeyUsageByReqType(KeyUsages, _reqManager.ReqInfo, SelectedKeyAlgorithm, _locProv, SelectedStorageType);
            if (!string.IsNullOrWhiteSpace(error))
            {
                _snackService.ShowDefaultSnack(error, 6000);
                return;
            }
        }

        /// <summary>
        /// Does nothing for single requests, since the slave lists are used only for twin requests.
        /// </summary>
        public void SlaveKuChanged()
        {
            if (!_reqManager.GeneralReqInfo.IsTwinsRequst)
            {
                return;
            }
            var errorSlave = KeyUsageValidator.ValidateKeyUsageByReqType(SlaveKeyUsages, _reqManager.SlaveReqInfo, SelectedKeyAlgorithm, _locProv, SelectedStorageType);
            if (!string.IsNullOrWhiteSpace(errorSlave))
            {
                _snackService.ShowDefaultSnack(errorSlave, 6000);
                return;
            }
        }

        /// <summary>
        /// Saves the current selections without validation so TryLoadData can restore them when the
        /// page opens again. A failure is only logged and never rethrown.
        /// </summary>
        private void OnNavigatinBackWards()
        {
            try
            {
                _log.LogInformation("MakeKeyInfo()...");
                MakeKeyInfo();
            }
            catch (Exception e)
            {
                _log.LogError(e, "OnNavigatinBackWards - Trying to save data FAILED!!!");
            }
        }

        #endregion Event Handlers

        #region Private Methods

        private void InitProperties()
        {
            KeyInfoSettings = _configManager.Config.KeyInfoSettings;

            CertChallengePwd = KeyInfoSettings.CertChallengePwd;
            // Defaults to true when no key-info settings exist.
            SendCertInZip = _configManager.Config.KeyInfoSettings?.SendCertInZip ?? true;
            // The mode comes from configuration, with Classic when none is set, and it decides
            // whether the expert items start visible.
            _reqManager.ReqInfo.SetKeyInfoMode = KeyInfoSettings.SetKeyInfoMode ?? SetKeyInfoModes.Classic;
            ExpertItemsAreVisible = _reqManager.ReqInfo.SetKeyInfoMode == SetKeyInfoModes.Expert;
            TwinsSettingsIsVisible = _reqManager.GeneralReqInfo.IsTwinsRequst;

            RsaKeyLengths = KeyAlgorithmsUtils.RsaKeyLengths;
            EccCurveTypes = KeyAlgorithmsUtils.EccKeyAlgorithms;

            SigningAlgorithms = new ObservableCollection<Tuple<SignatureAlgorithmOid, string>>();
            // SelectedKeyAlgorithm is still null here, so this only clears the list and computes
            // PaddingIsVisible. The list is filled once an algorithm is selected further down.
            InitSigningAlgs();

            // The storage types must exist before one is selected below.
            InitKeyProviders();
            // A provider fixed by the startup settings wins and locks the choice. Otherwise the
            // key-info default is used, and failing that the first entry of AvailableStorageTypes,
            // which is an aliased provider whenever any provider has an alias.
            if (!string.IsNullOrWhiteSpace(_configManager.Config.StartupSettings?.ProviderName))
            {
                // This setter already runs InitKeyAlgorithms, which may select a key algorithm
                // before the key-usage lists below exist.
                SelectedStorageType = _configManager.Config.StartupSettings?.ProviderName;
                SelectStorageTypeIsEnabled = false;
            }
            else if (!string.IsNullOrWhiteSpace(_configManager.Config.KeyInfoSettings?.ProviderName))
            {
                SelectedStorageType = _configManager.Config.KeyInfoSettings?.ProviderName;
            }
            else
            {
                // The result is null when no storage type is available or the list is null.
                SelectedStorageType = AvailableStorageTypes?.FirstOrDefault()?.Item1?.Name;
            }

            SetShowHideExpertItemsTitle();

            // The null-safe form yields false when SoftwareProviders is null.
            WinstoreItemsAreVisible = KeyAlgorithmsUtils.SoftwareProviders?.Any(x => x == SelectedStorageType) == true;
            WsPkAllowStrongProtection = _configManager.Config.KeyInfoSettings?.WsStrongKeyProtection == true;
            WSPrivKeyAllowExport = _configManager.Config.KeyInfoSettings?.WsAllowExport == true;

            // The UPN either copies the first e-mail entry of the master SAN or takes the
            // configured value. Either way it can end up null.
            if (_configManager.Config.KeyInfoSettings?.CopyEmailToUpn == true)
            {
                UniversalPrincipalName = _reqManager.ReqInfo.San?.GeneralNames?.FirstOrDefault(x => x.Type == OpenSslGeneralNameType.EmailId)?.Data;
            }
            else
            {
                UniversalPrincipalName = _configManager.Config?.KeyInfoSettings?.UpnValue;
            }

            // Key usages are built only when the request type has settings. Without them,
            // KeyUsages, KuForSelection and ExtendedKeyUsages stay null.
            var reqTypeSettings = _configManager.Config?.SupportedReqTypes?.FirstOrDefault(x => x.Type == _reqManager.ReqInfo.RequestType);
            if (reqTypeSettings != null)
            {
                KuForSelection = new ObservableCollection<KeyUsageModel>();
                // Merge order: request-type defaults, then the key-info overrides, then the
                // startup settings, which force usages on.
                KeyUsages = InitKeyUsages(reqTypeSettings.KeyUsages, _configManager.Config?.KeyInfoSettings?.AdditionalKUSettings, _configManager.Config?.StartupSettings?.KeyUsages);
                GetKUForSelectionByKeyAlg(KeyUsages, KuForSelection);

                ExtendedKeyUsages = InitExtendedKeyUsages(reqTypeSettings.ExtendedKeyUsages, _configManager.Config?.KeyInfoSettings?.AdditionalEKUSettings, _configManager.Config?.StartupSettings?.ExtendedKeyUsages);
            }

            if (_reqManager.GeneralReqInfo.IsTwinsRequst)
            {
                // The slave lists are looked up by the slave request's own type, so master and
                // slave can offer different usages.
                var reqTypeSettingsSlave = _configManager.Config?.SupportedReqTypes?.FirstOrDefault(x => x.Type == _reqManager.SlaveReqInfo.RequestType);
                if (reqTypeSettingsSlave != null)
                {
                    SlaveKuForSelection = new ObservableCollection<KeyUsageModel>();
                    SlaveKeyUsages = InitKeyUsages(reqTypeSettingsSlave.KeyUsages, _configManager.Config?.KeyInfoSettings?.AdditionalSlaveKUSettings, _configManager.Config?.StartupSettings?.SlaveKeyUsages);
                    GetKUForSelectionByKeyAlg(SlaveKeyUsages, SlaveKuForSelection);

                    SlaveExtendedKeyUsages = InitExtendedKeyUsages(reqTypeSettingsSlave.ExtendedKeyUsages, _configManager.Config?.KeyInfoSettings?.AdditionalEKUSettings, _configManager.Config?.StartupSettings?.SlaveExtendedKeyUsages);
                }
            }

            InitKeyAlgorithms();

            if (KeyAlgorithms.Count > 0)
            {
                // Assigning the first algorithm reruns the setter even when it is already
                // selected. Because KeyUsages now exists, KuForSelection gets filled and the
                // algorithm defaults are applied.
                SelectedKeyAlgorithm = KeyAlgorithms.First();
            }
            else
            {
                // With no algorithm allowed the page still opens, showing an error dialog, and the
                // indexer then reports the missing algorithm.
                _msgService.ShowErrorAsync(_locProv.GetVal("SetKeyInfoVMBase_NoKeyAlgAllowed"));
            }

            // The initial UPN visibility follows the same rule as EkuSettingChanged.
            UpnIsVisible = ExtendedKeyUsages?.Any(x => x.Eku == Models.KeyInfoModels.ExtendedKeyUsages.MsSmartCardLogon && x.IsUsed == true) == true
                || SlaveExtendedKeyUsages?.Any(x => x.Eku == Models.KeyInfoModels.ExtendedKeyUsages.MsSmartCardLogon && x.IsUsed == true) == true;
        }

        private void InitKeyProviders()
        {
            var availProviders = _icapki2Executor.GetProviders(null);
            // The first provider with this exact name is dropped from the offered list.
            var provRelToSmCard = availProviders?.FirstOrDefault(x => x.Name == "Microsoft Base Smart Card Crypto Provider");
            if (provRelToSmCard != null)
            {
                availProviders?.Remove(provRelToSmCard);
            }

            var certRestrictionsColl = _configManager.Config.CertificateRestrictions;
            // Without any certificate restrictions, every remaining provider is offered.
            if (certRestrictionsColl == null || certRestrictionsColl?.Count <= 0)
            {
                InitAvailableStorageTypes(availProviders);
                return;
            }

            List<Provider> restrictedProviders;
            // QWAC, SSL and PSD2 requests are limited to software providers, whatever restrictions
            // are configured.
            if (_reqManager.ReqInfo.IsQwac || _reqManager.ReqInfo.IsSsl || _reqManager.ReqInfo.RequestType == RequestTypes.Q_ES_CZ_PSD2)
            {
                restrictedProviders = availProviders?.Where(x => KeyAlgorithmsUtils.SoftwareProviders.Any(y => y == x.Name))?.ToList();
                InitAvailableStorageTypes(restrictedProviders);
                return;
            }

            var masterReqTypeStr = _reqManager.GeneralReqInfo?.MasterReqTypeStr;
            var slaveReqTypeStr = _reqManager.GeneralReqInfo?.SlaveReqTypeStr;

            // The first restriction whose Type matches the master or the slave request type string
            // applies. If none matches, every provider is offered.
            var certRest = certRestrictionsColl.FirstOrDefault(x => x.Type == masterReqTypeStr || x.Type == slaveReqTypeStr);
            if (certRest == null)
            {
                InitAvailableStorageTypes(availProviders);
                return;
            }

            // A non-empty AllowedProviders list acts as an allow list by exact name. An empty or
            // missing one means every provider except the software ones.
            if (certRest.AllowedProviders != null && certRest.AllowedProviders.Count > 0)
            {
                restrictedProviders = availProviders?.Where(x => certRest.AllowedProviders.Any(y => y == x.Name))?.ToList();
            }
            else
            {
                restrictedProviders = availProviders?.Where(x => !KeyAlgorithmsUtils.SoftwareProviders.Contains(x.Name))?.ToList();
            }

            _log.LogInformation("InitKeyProviders - available providers {}", restrictedProviders?.ToJson());
            InitAvailableStorageTypes(restrictedProviders);
        }

        /// <summary>
        /// Keeps the same list instance and refills it. Providers with a localized alias are
        /// inserted at the front and the rest are appended under their raw name, so providers A
        /// (alias), B (none) and C (alias) come out as C, A, B. A null argument leaves the list
        /// empty.
        /// </summary>
        private void InitAvailableStorageTypes(List<Provider> providers)
        {
            if (AvailableStorageTypes == null)
            {
                AvailableStorageTypes = new List<EditableTuple<Provider, string>>();
            }
            AvailableStorageTypes.Clear();

            if (providers == null)
                return;

            var providerAliasesColl = KeyAlgorithmsUtils.GetProviderAliases(_locProv);

            foreach (var provider in providers)
            {
                var aliasOfProvider = providerAliasesColl.FirstOrDefault(x => x.Item1 == provider.Name)?.Item2;
                if (string.IsNullOrWhiteSpace(aliasOfProvider))
                {
                    AvailableStorageTypes.Add(new EditableTuple<Provider, string>(provider, provider.Name));
                }
                else
                {
                    AvailableStorageTypes.Insert(0, new EditableTuple<Provider, string>(provider, aliasOfProvider));
                }
            }
        }

        /// <summary>
        /// Merges three sources into one list. Request-type entries are taken as they are, and
        /// AddRange adds the same objects, so later changes also alter those configuration models.
        /// Each additional entry either updates the matching usage, copying only its non-null
        /// IsVisible, IsUsed and IsEnabled, or is appended when nothing matches.
        /// </summary>
        private List<KeyUsageModel> InitKeyUsages(List<KeyUsageModel> reqTypeKeyUsages, List<KeyUsageModel> specifigConfigKeyUsages, List<KeyUsage> startupSettingsKeyUsages)
        {
            List<KeyUsageModel> ret = new List<KeyUsageModel>();
            if (reqTypeKeyUsages?.Count > 0)
            {
                ret.AddRange(reqTypeKeyUsages);
            }

            if (specifigConfigKeyUsages != null)
            {
                foreach (var addKU in specifigConfigKeyUsages)
                {
                    var oldSettings = ret.FirstOrDefault(x => x.KeyUsage == addKU.KeyUsage);
                    if (oldSettings == null)
                    {
                        ret.Add(addKU);
                    }
                    else
                    {
                        if (addKU.IsVisible != null)
                        {
                            oldSettings.IsVisible = addKU.IsVisible;
                        }
                        if (addKU.IsUsed != null)
                        {
                            oldSettings.IsUsed = addKU.IsUsed;
                        }
                        if (addKU.IsEnabled != null)
                        {
                            oldSettings.IsEnabled = addKU.IsEnabled;
                        }
                    }
                }
            }

            // Each startup usage that matches forces the entry visible and used; startup usages
            // with no match are ignored.
            if (startupSettingsKeyUsages?.Count > 0)
            {
                foreach (var kuSetting in startupSettingsKeyUsages)
                {
                    var fkU = ret.FirstOrDefault(x => x.KeyUsage == kuSetting);
                    if (fkU != null)
                    {
                        fkU.IsVisible = true;
                        fkU.IsUsed = true;
                    }
                }
            }

            foreach (var ku in ret)
            {
                // Every entry gets a tooltip key built from its enum name: a KeyUsage value named
                // X gives "Ku_X_Tooltip".
                ku.KuTooltipKey = $"Ku_{ku.KeyUsage}_Tooltip";
            }

            return ret;
        }

        /// <summary>
        /// Refills the target collection in place with the entries whose SupportedKeyAlgorithms
        /// flag includes the selected algorithm. When the source list is null or empty it returns
        /// before clearing, so the previous items stay shown.
        /// </summary>
        private void GetKUForSelectionByKeyAlg(List<KeyUsageModel> availableKeyUsages, ObservableCollection<KeyUsageModel> usableKeyUsages)
        {
            if (availableKeyUsages == null || availableKeyUsages?.Count <= 0)
            {
                return;
            }

            if (usableKeyUsages == null)
            {
                usableKeyUsages = new ObservableCollection<KeyUsageModel>();
            }
            usableKeyUsages.Clear();

            IEnumerable<KeyUsageModel> chosenKUsByAlg = null;
            // Only "ECC" selects the ECC flag. "RSA", null and any other value filter by the RSA
            // flag.
            if (SelectedKeyAlgorithm == "ECC")
            {
                chosenKUsByAlg = availableKeyUsages.Where(x => x.SupportedKeyAlgorithms.HasFlag(Models.KeyInfoModels.KeyAlgorithms.ECC));
            }
            else
            {
                // default values
                chosenKUsByAlg = availableKeyUsages.Where(x => x.SupportedKeyAlgorithms.HasFlag(Models.KeyInfoModels.KeyAlgorithms.RSA));
            }
            // When nothing matches, the target stays cleared.
            if (chosenKUsByAlg == null || (chosenKUsByAlg != null && chosenKUsByAlg.Count() <= 0))
            {
                return;
            }

            foreach (var item in chosenKUsByAlg)
            {
                usableKeyUsages.Add(item);
            }
        }

        /// <summary>
        /// Same merge as InitKeyUsages, with two differences: additional entries without a matching
        /// EKU are dropped rather than appended, and startup EKUs only set IsUsed, leaving
        /// visibility as configured.
        /// </summary>
        private List<ExtendedKeyUsageModel> InitExtendedKeyUsages(List<ExtendedKeyUsageModel> reqTypeEkus,
            List<ExtendedKeyUsageModel> specifigConfigEkus, List<ExtendedKeyUsages> startupSettingsekus)
        {
            List<ExtendedKeyUsageModel> ret = new List<ExtendedKeyUsageModel>();
            if (reqTypeEkus?.Count > 0)
            {
                ret.AddRange(reqTypeEkus);
            }

            if (specifigConfigEkus != null)
            {
                foreach (var addKU in specifigConfigEkus)
                {
                    var oldSettings = ret.FirstOrDefault(x => x.Eku == addKU.Eku);
                    if (oldSettings != null)
                    {
                        if (addKU.IsVisible != null)
                        {
                            oldSettings.IsVisible = addKU.IsVisible;
                        }
                        if (addKU.IsUsed != null)
                        {
                            oldSettings.IsUsed = addKU.IsUsed;
                        }
                        if (addKU.IsEnabled != null)
                        {
                            oldSettings.IsEnabled = addKU.IsEnabled;
                        }
                    }
                }
            }

            if (startupSettingsekus?.Count > 0)
            {
                foreach (var ekuSetting in startupSettingsekus)
                {
                    var fkU = ret.FirstOrDefault(x => x.Eku == ekuSetting);
                    if (fkU != null)
                    {
                        fkU.IsUsed = true;
                    }
                }
            }

            foreach (var eku in ret)
            {
                // Tooltip keys follow the pattern "Eku_" plus the enum name plus "_Tooltip".
                eku.EkuTooltipKey = $"Eku_{eku.Eku}_Tooltip";
            }

            return ret;
        }

        /// <summary>
        /// Stores a localization key rather than translated text.
        /// </summary>
        private void SetShowHideExpertItemsTitle()
        {
            if (ExpertItemsAreVisible)
            {
                ShowHideExpertItemsTitle = "SetKeyInfoVMBase_HideExpertItems";
            }
            else
            {
                ShowHideExpertItemsTitle = "SetKeyInfoVMBase_ShowExpertItems";
            }
        }

        /// <summary>
        /// Rebuilds SigningAlgorithms in place for the current key algorithm and resets PSS padding
        /// to off. The ECC and RSA lists from KeyAlgorithmsUtils are copied item by item; for any
        /// other value the list stays empty.
        /// </summary>
        private void InitSigningAlgs()
        {
            if (SigningAlgorithms == null)
            {
                SigningAlgorithms = new ObservableCollection<Tuple<SignatureAlgorithmOid, string>>();
            }
            SigningAlgorithms.Clear();
            UsePssPadding = false;

            List<Tuple<SignatureAlgorithmOid, string>> initializableSigningAlgs = null;
            if (SelectedKeyAlgorithm == "ECC")
            {
                initializableSigningAlgs = KeyAlgorithmsUtils.EccSigningAlgs;
            }
            else if (SelectedKeyAlgorithm == "RSA")
            {
                initializableSigningAlgs = KeyAlgorithmsUtils.RsaSigningAlgs;
            }

            if (initializableSigningAlgs != null && initializableSigningAlgs.Count() > 0)
            {
                initializableSigningAlgs.ForEach(x =>
                {
                    SigningAlgorithms.Add(x);
                });
            }

            // Padding visibility depends on the key algorithm and on both the master and the slave
            // request types.
            PaddingIsVisible = KeyAlgorithmsUtils.CanUsePssPadding(SelectedKeyAlgorithm, _reqManager.GeneralReqInfo.MasterReqType, _reqManager.GeneralReqInfo.SlaveReqType);
        }

        /// <summary>
        /// Writes the current selections into the request objects. Key details come first, then
        /// BuildKeySettings adds password, usages and SAN for each request.
        /// </summary>
        private void MakeKeyInfo()
        {
            _log.LogInformation("Generating key info for IcaPki...");

            // PSS is used only when UsePssPadding is true; otherwise PKCS#1 is used.
            var paddingMode = UsePssPadding ? Padding.Pss : Padding.Pkcs1;

            // An unset configured language falls back to the default value of its type.
            _reqManager.ReqInfo.KeyDetails = _reqManager.MakeKeyInfo(_reqManager.ReqInfo, _configManager.Config.Language.GetValueOrDefault(), SelectedKeyAlgorithm,
                SelectedStorageType, WSPrivKeyAllowExport, WsPkAllowStrongProtection, SelectedSigningAlg, EccCurveOid, RsaKeyLength, paddingMode,
                _configManager.Config?.StartupSettings?.CardReader);

            // Twin requests get a second set of key details built from exactly the same
            // selections.
            if (_reqManager.GeneralReqInfo.IsTwinsRequst)
            {
                _reqManager.SlaveReqInfo.KeyDetails = _reqManager.MakeKeyInfo(_reqManager.SlaveReqInfo, _configManager.Config.Language.GetValueOrDefault(), SelectedKeyAlgorithm,
                SelectedStorageType, WSPrivKeyAllowExport, WsPkAllowStrongProtection, SelectedSigningAlg, EccCurveOid, RsaKeyLength, paddingMode,
                _configManager.Config?.StartupSettings?.CardReader);
            }

            _log.LogInformation("Key info SUCCESSFULLY generated");
            BuildKeySettings(_reqManager.ReqInfo, KuForSelection, ExtendedKeyUsages);

            if (_reqManager.GeneralReqInfo.IsTwinsRequst)
            {
                BuildKeySettings(_reqManager.SlaveReqInfo, SlaveKuForSelection, SlaveExtendedKeyUsages);
            }
        }

        private void BuildKeySettings(RequestModel reqModel, ObservableCollection<KeyUsageModel> kus, List<ExtendedKeyUsageModel> ekus)
        {
            _log.LogInformation("BuildKeySettings({})", reqModel?.RequestType);

            // The SAN is rebuilt on every call. Of the earlier entries only the DNS names set by
            // the server data page are kept.
            reqModel.CertChallengePwd = CertChallengePwd;
            reqModel.SendCertInZip = SendCertInZip;

            // Only the ticked entries among those shown for the current algorithm go into the key
            // usage extension.
            reqModel.IcaPkiKU = BuildKeyUsages(kus);
            _log.LogInformation("KeyUsages - {}", reqModel.IcaPkiKU?.ToJson());

            reqModel.IcaPkiEKU = BuildExtendedKeyUsages(ekus);
            _log.LogInformation("ExtendedKeyUsages - {}", reqModel.IcaPkiEKU?.ToJson());

            // The SAN is marked non-critical, and the DNS names from the previous SAN are copied
            // into it first.
            var sanBuilder = new SubjectAlternativeNameBuilder()
                .SetCritical(false);
            reqModel.San?.GeneralNames?.Where(x => x.Type == OpenSslGeneralNameType.DnsName).ToList().ForEach(x => sanBuilder.AddGeneralName(x));
            // The applicant e-mail from the user-data settings is added as an e-mail entry
            // whenever it is set.
            if (!string.IsNullOrWhiteSpace(_configManager.Config?.UserDataSettings?.ApplicantInfo?.Email?.Value))
            {
                sanBuilder.AddGeneralName(new GeneralNameModel(OpenSslGeneralNameType.EmailId,
                    _configManager.Config.UserDataSettings.ApplicantInfo.Email.Value, OpenSslDataType.V_ASN1_UTF8STRING, null));
            }

            // Mandate data go into the SAN only for mandate requests whose startup settings keep
            // that data out of the subject.
            if (reqModel.IsSkMandate == true && _configManager.Config?.StartupSettings?.MandateReqSettings?.MandantInfoMustNotBeInSubject == true)
            {
                AddMandatorInfoToSAN(reqModel, sanBuilder);
            }

            var smartCardLogonEku = ekus?.FirstOrDefault(x => x.Eku == Models.KeyInfoModels.ExtendedKeyUsages.MsSmartCardLogon);
            // The UPN is added as an otherName with OID 1.3.6.1.4.1.311.20.2.3 only when the
            // smart-card-logon EKU is ticked and a value is present. TryLoadData looks up the same
            // OID to restore it.
            if (smartCardLogonEku?.IsUsed == true && !string.IsNullOrWhiteSpace(UniversalPrincipalName))
            {
                sanBuilder.AddGeneralName(new GeneralNameModel(OpenSslGeneralNameType.OtherName, UniversalPrincipalName,
                OpenSslDataType.V_ASN1_UTF8STRING, "1.3.6.1.4.1.311.20.2.3"));
            }

            // If Build throws, the exception is discarded and reqModel.San keeps its earlier
            // value.
            try
            {
                reqModel.San = sanBuilder.Build();
            }
            catch { }
        }

        private ICA.NET.ICAPKI2.Models.KeyUsageModel BuildKeyUsages(ObservableCollection<KeyUsageModel> kus)
        {
            if (KeyUsages == null || KeyUsages.Count == 0)
            {
                return null;
            }

            var IcaPkiKeyUsages = new KeyUsageBuilder();
            // The key usage extension is always marked critical and receives each entry of kus
            // whose IsUsed is exactly true.
            IcaPkiKeyUsages.SetCritical(true);

            foreach (var item in kus)
            {
                if (item.IsUsed == true)
                {
                    IcaPkiKeyUsages = IcaPkiKeyUsages.AddKeyUsage(item.KeyUsage);
                }
            }

            return IcaPkiKeyUsages.Build();
        }

        /// <summary>
        /// Returns null for a null or empty list, and when every entry has IsUsed exactly false.
        /// Otherwise each entry with IsUsed true is converted to its OID and added in list order.
        /// </summary>
        private ICA.NET.ICAPKI2.Models.ExtendedKeyUsageModel BuildExtendedKeyUsages(List<ExtendedKeyUsageModel> ekus)
        {
            if (ekus == null || ekus.Count == 0)
            {
                return null;
            }
            else
            {
                var anyIsUsed = ekus.All(x => x.IsUsed == false);
                if (anyIsUsed)
                {
                    return null;
                }
            }

            var builder = new ExtendedKeyUsageBuilder();
            foreach (var item in ekus)
            {
                if (item.IsUsed == true)
                {
                    builder = builder.AddOid(KeyAlgorithmsUtils.EkuEnumToOid(item.Eku));
                }
            }

            return builder.Build();
        }

        /// <summary>
        /// Overlays values stored on the request by an earlier MakeKeyInfo, and the order matters.
        /// The provider is set first because it rebuilds the algorithm list, then the algorithm,
        /// whose setter resets length, curve and signing algorithm to defaults, and only then the
        /// saved length, curve and signing algorithm. Any exception is logged, and the values not
        /// yet restored keep their defaults.
        /// </summary>
        private void TryLoadData()
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(_reqManager.ReqInfo?.CertChallengePwd))
                {
                    CertChallengePwd = _reqManager.ReqInfo?.CertChallengePwd;
                }

                if (_reqManager.ReqInfo?.KeyDetails != null)
                {
                    // SendCertInZip is restored only when key details exist, that is after a save;
                    // a null flag then reads as false.
                    SendCertInZip = _reqManager.ReqInfo.SendCertInZip == true;
                }

                if (_reqManager.ReqInfo?.KeyDetails != null)
                {
                    if (!string.IsNullOrWhiteSpace(_reqManager.ReqInfo.KeyDetails.ProviderName))
                    {
                        SelectedStorageType = _reqManager.ReqInfo.KeyDetails.ProviderName;
                    }

                    if (_reqManager.ReqInfo.KeyDetails.KeyGenAlgorithm == KeyGenAlgorithm.RsaPkcs1)
                    {
                        SelectedKeyAlgorithm = "RSA";
                        if (_reqManager.ReqInfo.KeyDetails.RsaKeyLength != null)
                        {
                            if (_reqManager.ReqInfo.KeyDetails.RsaKeyLength != null)
                            {
                                RsaKeyLength = _reqManager.ReqInfo.KeyDetails.RsaKeyLength.Value;
                            }
                        }
                    }
                    else if (_reqManager.ReqInfo.KeyDetails.KeyGenAlgorithm == KeyGenAlgorithm.EcDsaP256)
                    {
                        SelectedKeyAlgorithm = "ECC";
                        if (!string.IsNullOrWhiteSpace(_reqManager.ReqInfo.KeyDetails.EccCurveAlgorithmOid))
                        {
                            EccCurveOid = _reqManager.ReqInfo.KeyDetails.EccCurveAlgorithmOid;
                        }
                    }
                    // Restored after the algorithm so the setter's default signing algorithm is
                    // overwritten.
                    SelectedSigningAlg = _reqManager.ReqInfo.KeyDetails.SignatureAlgorithm;

                    // The export and strong-protection options are read back from the KeyGenFlag
                    // bits.
                    WSPrivKeyAllowExport = _reqManager.ReqInfo.KeyDetails.KeyGenFlag.HasFlag(KeyGenFlag.AllowKeyExport);
                    WsPkAllowStrongProtection = _reqManager.ReqInfo.KeyDetails.KeyGenFlag.HasFlag(KeyGenFlag.StrongKeyProtection);
                }

                if (_reqManager.ReqInfo?.IcaPkiKU != null)
                {
                    // Saved usages only switch matching entries on; entries already on from
                    // configuration stay on.
                    LoadSavedKeyUsages(KeyUsages, _reqManager.ReqInfo.IcaPkiKU);
                }

                if (_reqManager.ReqInfo?.IcaPkiEKU?.OidValues?.Count > 0)
                {
                    LoadSavedExtendedKeyUsages(ExtendedKeyUsages, _reqManager.ReqInfo.IcaPkiEKU);
                }

                var upnModel = _reqManager.ReqInfo?.San?.GeneralNames?.FirstOrDefault(x => x.Type == OpenSslGeneralNameType.OtherName && x.OID == "1.3.6.1.4.1.311.20.2.3");
                if (upnModel != null)
                {
                    UniversalPrincipalName = upnModel.Data;
                }

                // Single requests stop here; the slave lists exist only for twin requests.
                if (!_reqManager.GeneralReqInfo.IsTwinsRequst)
                {
                    return;
                }

                if (_reqManager.SlaveReqInfo?.IcaPkiKU != null)
                {
                    LoadSavedKeyUsages(SlaveKeyUsages, _reqManager.SlaveReqInfo.IcaPkiKU);
                }

                if (_reqManager.SlaveReqInfo?.IcaPkiEKU != null)
                {
                    LoadSavedExtendedKeyUsages(SlaveExtendedKeyUsages, _reqManager.SlaveReqInfo.IcaPkiEKU);
                }

                // The slave UPN is used only when the master SAN had none.
                if (string.IsNullOrWhiteSpace(UniversalPrincipalName))
                {
                    var upnModelSlave = _reqManager.SlaveReqInfo?.San?.GeneralNames?.FirstOrDefault(x => x.Type == OpenSslGeneralNameType.OtherName && x.OID == "1.3.6.1.4.1.311.20.2.3");
                    if (upnModelSlave != null)
                    {
                        UniversalPrincipalName = upnModelSlave.Data;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "TryLoadData FAILED!!!");
            }
        }

        /// <summary>
        /// Marks each saved usage as used in kusColl, ignoring saved values with no matching model.
        /// A null kusColl throws, which TryLoadData catches and logs.
        /// </summary>
        private void LoadSavedKeyUsages(List<KeyUsageModel> kusColl, ICA.NET.ICAPKI2.Models.KeyUsageModel icaPkiKu)
        {
            foreach (var item in icaPkiKu.Values)
            {
                var savedKu = kusColl.FirstOrDefault(x => x.KeyUsage == item);
                if (savedKu != null)
                {
                    savedKu.IsUsed = true;
                }
            }
        }

        /// <summary>
        /// OIDs that EkuOidToEnum cannot map, or that have no model in ekusColl, are skipped.
        /// </summary>
        private void LoadSavedExtendedKeyUsages(List<ExtendedKeyUsageModel> ekusColl, ICA.NET.ICAPKI2.Models.ExtendedKeyUsageModel icaPkiEku)
        {
            foreach (var item in icaPkiEku.OidValues)
            {
                var ekuEnum = KeyAlgorithmsUtils.EkuOidToEnum(item);
                if (ekuEnum != null)
                {
                    var savedEkuModel = ekusColl.FirstOrDefault(x => x.Eku == ekuEnum);
                    if (savedEkuModel != null)
                    {
                        savedEkuModel.IsUsed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reassigns each validated property to raise PropertyChanged, so bindings query the
        /// indexer again and _errColl is refreshed. The SelectedStorageType setter also reruns
        /// InitKeyAlgorithms and ChangeCurveTypesByProviderName, and the EccCurveOid setter reruns
        /// the curve check.
        /// </summary>
        private void EnforceValidation()
        {
            CertChallengePwd = CertChallengePwd;
            SelectedStorageType = SelectedStorageType;
            RsaKeyLength = RsaKeyLength;
            EccCurveOid = EccCurveOid;

            // The UPN is checked again only while its field is shown.
            if (UpnIsVisible)
            {
                UniversalPrincipalName = UniversalPrincipalName;
            }
        }

        /// <summary>
        /// Keeps the curve with OID 1.3.132.0.35 and the ECDSA_NIST512 signing entry available only
        /// on software providers, and the 512 signing entry only while that curve is selected.
        /// Returns at once while either list is still null during construction, and for RSA.
        /// </summary>
        private void ChangeCurveTypesByProviderName()
        {
            if (EccCurveTypes == null || SigningAlgorithms == null)
            {
                return;
            }

            if (SelectedKeyAlgorithm == "RSA")
            {
                return;
            }

            if (KeyAlgorithmsUtils.SoftwareProviders.Any(x => x == SelectedStorageType))
            {
                // Adds KeyAlgorithmsUtils.NistP521 once; the lookup prevents duplicates on
                // repeated calls.
                var eccCurve521 = EccCurveTypes.FirstOrDefault(x => x.Item1 == "1.3.132.0.35");
                if (eccCurve521 == null)
                {
                    EccCurveTypes.Add(KeyAlgorithmsUtils.NistP521);
                }

                var signingAlgt512 = SigningAlgorithms.FirstOrDefault(x => x.Item1 == SignatureAlgorithmOid.ECDSA_NIST512);
                if (signingAlgt512 == null && EccCurveOid == "1.3.132.0.35")
                {
                    // Inserting at index 1 puts the entry second and needs SigningAlgorithms to
                    // already hold at least one entry.
                    SigningAlgorithms.Insert(1, KeyAlgorithmsUtils.EcDsa512);
                }

                var unusableSigningAlg512 = SigningAlgorithms.FirstOrDefault(x => x.Item1 == SignatureAlgorithmOid.ECDSA_NIST512);
                // If the 512 entry was selected while another curve is chosen, the selection falls
                // back to ECDSA_NIST256 before the entry is removed.
                if (unusableSigningAlg512 != null && EccCurveOid != "1.3.132.0.35")
                {
                    if (SelectedSigningAlg == SignatureAlgorithmOid.ECDSA_NIST512)
                    {
                        SelectedSigningAlg = SignatureAlgorithmOid.ECDSA_NIST256;
                    }
                    SigningAlgorithms.Remove(unusableSigningAlg512);
                }
            }
            else
            {
                var eccCurve521 = EccCurveTypes.FirstOrDefault(x => x.Item1 == "1.3.132.0.35");
                // A non-software provider cannot keep this curve, so the selection moves to the
                // first curve in the list before the curve is removed. This assignment re-enters
                // the method through the EccCurveOid setter.
                if (EccCurveOid == "1.3.132.0.35")
                {
                    EccCurveOid = EccCurveTypes.FirstOrDefault()?.Item1;
                }
                if (eccCurve521 != null)
                {
                    EccCurveTypes.Remove(eccCurve521);
                }

                var signingAlgt512 = SigningAlgorithms.FirstOrDefault(x => x.Item1 == SignatureAlgorithmOid.ECDSA_NIST512);
                // Same fallback as above: a selected 512 entry becomes ECDSA_NIST256 before the
                // entry is dropped.
                if (signingAlgt512 != null)
                {
                    if (SelectedSigningAlg == SignatureAlgorithmOid.ECDSA_NIST512)
                    {
                        SelectedSigningAlg = SignatureAlgorithmOid.ECDSA_NIST256;
                    }
                    SigningAlgorithms.Remove(signingAlgt512);
                }
            }
        }

        /// <summary>
        /// Keeps the same collection so bound views see the changes. It adds RSA and then ECC, so
        /// RSA comes first when both are allowed.
        /// </summary>
        private void InitKeyAlgorithms()
        {
            if (KeyAlgorithms == null)
            {
                KeyAlgorithms = new ObservableCollection<string>();
            }

            // Each algorithm is added when the request allows it and the configuration does not
            // disable it; a missing config value counts as enabled. The Any checks prevent
            // duplicates, and RSA is never removed once added.
            if (_reqManager.GeneralReqInfo.RsaAllowed == true && _configManager?.Config?.KeyInfoSettings?.RsaEnabled != false && !KeyAlgorithms.Any(x => x == "RSA"))
            {
                KeyAlgorithms.Add("RSA");
            }

            if (_reqManager.GeneralReqInfo.EccAllowed == true && _configManager?.Config?.KeyInfoSettings?.EccEnabled != false && !KeyAlgorithms.Any(x => x == "ECC"))
            {
                KeyAlgorithms.Add("ECC");
            }

            // ECC is removed whenever the selected provider is not one of
            // KeyAlgorithmsUtils.CngProviders, so switching to a CNG provider adds it back.
            if (!KeyAlgorithmsUtils.CngProviders.Any(x => x == SelectedStorageType))
            {
                var eccAlg = KeyAlgorithms.FirstOrDefault(x => x == "ECC");
                if (eccAlg != null)
                {
                    KeyAlgorithms.Remove(eccAlg);
                }
            }

            // If the selected algorithm is no longer listed, the first entry is selected, or null
            // when the list is empty, and this runs the SelectedKeyAlgorithm cascade.
            if (KeyAlgorithms.FirstOrDefault(x => x == SelectedKeyAlgorithm) == null)
            {
                SelectedKeyAlgorithm = KeyAlgorithms.FirstOrDefault();
            }
        }

        private void AddMandatorInfoToSAN(RequestModel reqModel, SubjectAlternativeNameBuilder sanBuilder)
        {
            // The serial-number entry is a directoryName of PrintableString type, added only when
            // the applicant has a value for it.
            if (!string.IsNullOrWhiteSpace(_configManager.Config?.UserDataSettings?.ApplicantInfo?.OtherSerialNumber?.Value))
            {
                // 2.subject-alt-name.identity number of the natural person to whom registration number has been assigned in accordance with Section 17e(2) b) of Act No 21/1992 Coll. in the Czech translation
                var idnOfPerson = new GeneralNameModel(OpenSslGeneralNameType.DirectoryName,
                _configManager.Config.UserDataSettings.ApplicantInfo.OtherSerialNumber.Value, OpenSslDataType.V_ASN1_PRINTABLESTRING, "2.5.4.5");
                sanBuilder.AddGeneralName(idnOfPerson);
            }

            var mandInf = _configManager.Config?.UserDataSettings?.MandateInfo;
            // The selected organisation name wins; the typed one is used only when the selection
            // is blank, and the result can be null.
            var orgName = !string.IsNullOrWhiteSpace(mandInf?.OrgNameSelect?.Value) ? mandInf?.OrgNameSelect?.Value : mandInf?.OrgNameInput?.Value;

            var orgNameGeneralName = new GeneralNameModel(OpenSslGeneralNameType.DirectoryName, orgName, OpenSslDataType.V_ASN1_UTF8STRING, "2.5.4.10");

            // 5.subject-alt-name.identification number of the organisation
            var orgIdValue = mandInf?.OrgIdType?.Value + "SK-" + mandInf?.OrgId?.Value;
            // The organisation identifier joins the ID type value, the fixed text "SK-" and the
            // ID: type "X" with ID "123" gives "XSK-123". Missing parts become empty text, giving
            // "SK-" at worst.
            var orgIdGeneralName = new GeneralNameModel(OpenSslGeneralNameType.DirectoryName, orgIdValue,
                OpenSslDataType.V_ASN1_UTF8STRING, "2.5.4.97");

            // Both organisation entries are always added, even when their values are null or
            // empty.
            sanBuilder.AddGeneralName(orgNameGeneralName).AddGeneralName(orgIdGeneralName);
        }

        #endregion Private Methods

        #region IDataErrorInfo

        /// <summary>
        /// Joins all current messages, one per line in dictionary order, or returns null when none
        /// are recorded.
        /// </summary>
        public string Error
        {
            get
            {
                if (_errColl.Count > 0)
                {
                    var sb = new StringBuilder();
                    foreach (var item in _errColl)
                    {
                        sb.AppendLine(item.Value);
                    }
                    return sb.ToString();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Reflects only what the indexer has recorded so far; EnforceValidation brings it up to
        /// date.
        /// </summary>
        public bool IsValid => _errColl.Count <= 0;

        /// <summary>
        /// False by default. Until something sets it to true, the indexer returns null and records
        /// nothing.
        /// </summary>
        public bool IsValidationEnabled { get; set; }

        /// <summary>
        /// Computes the error for one property and keeps _errColl in step: a cleared error removes
        /// the entry, and a new one adds or replaces it. Property names not handled below yield
        /// null and are never added.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (!IsValidationEnabled)
                {
                    return null;
                }

                string error = null;
                switch (columnName)
                {
                    case "CertChallengePwd":
                        // The length checks come before the pattern so the user gets the specific
                        // message. "abc" fails as too short, "abc-12" passes the length checks but
                        // fails the letters-and-digits pattern, and a 33-character value is too
                        // long.
                        if (string.IsNullOrWhiteSpace(CertChallengePwd))
                        {
                            error = _locProv.GetVal("SetKeyInfoVMBase_ChallegePwdIsRequired");
                        }
                        else if (CertChallengePwd.Length < 4)
                        {
                            error = _locProv.GetVal("SetKeyInfoVMBase_ChallengePwdIsShort");
                        }
                        else if (CertChallengePwd.Length > 32)
                        {
                            error = _locProv.GetVal("SetKeyInfoVMBase_ChallengePwdTooLong");
                        }
                        else if (!Regex.IsMatch(CertChallengePwd, "^[a-zA-Z0-9]{4,32}$"))
                        {
                            error = _locProv.GetVal("SetKeyInfoVMBase_CertPwdAllowedCharsErr");
                        }
                        break;

                    case "SelectedKeyAlgorithm":
                        if (string.IsNullOrWhiteSpace(SelectedKeyAlgorithm))
                        {
                            error = _locProv.GetVal("SetKeyInfoVMBase_NoKeyAlgSelected");
                        }
                        break;

                    case "RsaKeyLength":
                        // Length and curve are required only for their own algorithm; an RSA
                        // length of 0 or less counts as unset.
                        if (SelectedKeyAlgorithm == "RSA" && RsaKeyLength <= 0)
                        {
                            error = _locProv.GetVal("SetKeyInfoVMBase_NoRsaLengthSelected");
                        }
                        break;

                    case "EccCurveOid":
                        if (SelectedKeyAlgorithm == "ECC" && string.IsNullOrWhiteSpace(EccCurveOid))
                        {
                            error = _locProv.GetVal("SetKeyInfoVMBase_NoEccCurveSelected");
                        }
                        break;

                    case "SelectedStorageType":
                        if (string.IsNullOrWhiteSpace(SelectedStorageType))
                        {
                            error = _locProv.GetVal("SetKeyInfoVMBase_NoStorageTypeSelected");
                        }
                        break;

                    case "UniversalPrincipalName":
                        // The UPN is required only while its field is shown.
                        if (UpnIsVisible && string.IsNullOrWhiteSpace(UniversalPrincipalName))
                        {
                            error = _locProv.GetVal("Validation_FieldIsRequired");
                        }
                        break;
                }

                if (_errColl.ContainsKey(columnName) && string.IsNullOrWhiteSpace(error))
                {
                    _errColl.Remove(columnName);
                }
                else if (!string.IsNullOrWhiteSpace(error))
                {
                    if (_errColl.ContainsKey(columnName))
                    {
                        _errColl[columnName] = error;
                    }
                    else
                    {
                        _errColl.Add(columnName, error);
                    }
                }

                return error;
            }
        }

        #endregion IDataErrorInfo
    }
}
