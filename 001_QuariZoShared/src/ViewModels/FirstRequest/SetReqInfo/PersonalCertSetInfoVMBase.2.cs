/*
 * Backs the form where the applicant, organization, address, certificate and mandate data for a
 * personal certificate request are entered, and moves the request on to the key step once that
 * data passes. The constructor takes the five models from the configuration's user data settings,
 * fills the combobox lists, turns validation off and subscribes to language changes so labels
 * follow the chosen language. GoNext runs a fixed chain of checks: model validity, organization id
 * completeness, the Slovak birth number, titles, then profile validation of the main request and,
 * for twins, the slave request. Any failed check or declined question returns before anything is
 * stored. Only when all checks pass are the request items and user data written to the
 * RequestManager and the page switched.
 */
using ICA.CertificateProfiles.Definitions.X509Names;
using ICA.CertificateProfiles.Validators;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.FieldRules;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Other;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Models.UserData;
using QuariZo.Shared.Resources.Langs;
using QuariZo.Shared.Services.CAConnection.Requests;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.Other;
using QuariZo.Shared.Utils;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace QuariZo.Shared.ViewModels.FirstRequest.SetReqInfo
{
    /// <summary>
    /// Derived view models reach the services through the protected fields, and through GoNext,
    /// which is protected.
    /// </summary>
    public class PersonalCertSetInfoVMBase : ICA.NET.MVVM.ObservableObject
    {
        //*************
        // Fields
        //*************
        private readonly ILogger<PersonalCertSetInfoVMBase> _log;
        protected readonly INavigationManager _navManager;
        protected readonly ISnackBarService _snackBarService;
        protected readonly ILocProv _locProv;
        /// <summary>
        /// Holds ReqInfo, SlaveReqInfo and GeneralReqInfo, which GoNext fills and which
        /// InitSkSnTypes reads to decide whether serial number types apply.
        /// </summary>
        protected readonly RequestManager _reqManager;
        protected readonly NCConfigManager _configManager;
        protected readonly CbItemSourceService _cbItemSourceService;
        protected readonly IMsgDialog _msgService;
        //*************
        // Props
        //*************
        public PersonInfoModel ApplicantInfo { get; set; }
        /// <summary>
        /// The five model properties are assigned from the configuration's UserDataSettings in the
        /// constructor, so the form edits the models held there.
        /// </summary>
        public OrganizationInfoModel OrganizationInfo { get; set; }
        public AddressInfoModel AddressInfo { get; set; }
        public CertificateInfoModel CertificateInfo { get; set; }
        public MandateInfoModel MandateInfo { get; set; }
        /// <summary>
        /// Source of itemcount for combobox about countries
        /// </summary>
        public List<CbItemSource> ApplicantCountries { get; set; }
        /// <summary>
        /// Filled from the same service property as ApplicantCountries; a "none" entry is inserted
        /// only when the organization country is explicitly not required.
        /// </summary>
        public List<CbItemSource> OrgCountries { get; set; }
        /// <summary>
        /// Source of itemcount for combobox about document type
        /// </summary>
        public List<CbItemSource> ApplicantDocumentTypes { get; set; }
        /// <summary>
        /// Source of itemcount for combobox about organization id type
        /// </summary>
        public List<CbItemSource> OrgIdTypes { get; set; }
        /// <summary>
        /// Filled from the same service property as OrgIdTypes, with its own "none" entry, which
        /// depends on the mandate's id type rule.
        /// </summary>
        public List<CbItemSource> MandateOrgIdTypes { get; set; }
        public List<MandateCompanyModel> MandatorCompanies { get; set; }
        /// <summary>
        /// Companies the user can pick as the organization; TrySetOrgIdValFromOrgNames looks up the
        /// chosen name here to fill the organization id.
        /// </summary>
        public List<MandateCompanyModel> OrgNamesColl { get; set; }
        public List<MandateTypeModel> MandateTypes { get; set; }
        /// <summary>
        /// Options for the first and second serial number types; they stay empty unless the request
        /// is SK qualified (see InitSkSnTypes).
        /// </summary>
        public ObservableCollection<CbItemSource> Sn1Types { get; set; }
        public ObservableCollection<CbItemSource> Sn2Types { get; set; }
        //*************
        // Constructor
        //*************
        public PersonalCertSetInfoVMBase(
            ILogger<PersonalCertSetInfoVMBase> log,
            INavigationManager navManager,
            ISnackBarService snackBarService,
            ILocProv locProv,
            RequestManager reqManager,
            NCConfigManager configManager,
            CbItemSourceService cbItemSourceService,
            IMsgDialog msgService)
        {
            _log = log;
            _navManager = navManager;
            _snackBarService = snackBarService;
            _locProv = locProv;
            _reqManager = reqManager;
            _configManager = configManager;
            _cbItemSourceService = cbItemSourceService;
            _msgService = msgService;
            //Init models
            ApplicantInfo = _configManager.Config.UserDataSettings.ApplicantInfo;
            OrganizationInfo = _configManager.Config.UserDataSettings.OrganizationInfo;
            AddressInfo = _configManager.Config.UserDataSettings.AddressInfo;
            CertificateInfo = _configManager.Config.UserDataSettings.CertificateInfo;
            MandateInfo = _configManager.Config.UserDataSettings.MandateInfo;
            //Init lists of combobox -> ApplicantInfo
            ApplicantCountries = _cbItemSourceService.Countries;
            // The "none" entry goes first only when IsRequired is exactly false; a null field rule
            // or a required field leaves the list without it.
            if (ApplicantInfo.Country?.IsRequired == false)
                ApplicantCountries!.Insert(0, _cbItemSourceService.CountryNone);
            //Init lists of combobox -> OrganizationInfo
            OrgCountries = _cbItemSourceService.Countries;
            if (OrganizationInfo.OrgCountry?.IsRequired == false)
                OrgCountries!.Insert(0, _cbItemSourceService.CountryNone);
            //Init lists of combobox -> IdentityDocument
            ApplicantDocumentTypes = _cbItemSourceService.DocumentTypes;
            if (ApplicantInfo.DocumentType?.IsRequired == false)
                ApplicantDocumentTypes!.Insert(0, _cbItemSourceService.DocumentNone);
            // The service card document type is offered only when the mandate settings name a
            // service card type.
            if (!string.IsNullOrWhiteSpace(_configManager.Config.StartupSettings?.MandateReqSettings?.MandatarServiceCardType))
                ApplicantDocumentTypes.Add(new CbItemSource("SP", "Služební průkaz", "Služobný preukaz", "Service card"));
            //Init lists of combobox -> organization id types
            OrgIdTypes = _cbItemSourceService.OrgIdTypes;
            if (OrganizationInfo.OrgIdType?.IsRequired == false)
                OrgIdTypes!.Insert(0, _cbItemSourceService.OrgIdNone);
            MandateOrgIdTypes = _cbItemSourceService.OrgIdTypes;
            if (MandateInfo.OrgIdType?.IsRequired == false)
                MandateOrgIdTypes!.Insert(0, _cbItemSourceService.OrgIdNone);
            // These three lists can be null when StartupSettings or MandateReqSettings is missing.
            MandatorCompanies = _configManager.Config.StartupSettings?.MandateReqSettings?.MandantCompanies;
            OrgNamesColl = _configManager.Config.StartupSettings?.MandateReqSettings?.MandatarCompanies;
            MandateTypes = _configManager.Config.StartupSettings?.MandateReqSettings?.MandateTypes;
            // Validation is switched off before the serial number types are set up, so the values
            // assigned there do not show errors on an untouched form.
            DisableValidation();
            InitSkSnTypes();

            // Called once with the configured language, or EN when none is set, so the labels
            // match before the first LangChanged event arrives.
            OnLanguageChanged(_configManager.Config.Language ?? AppLanguage.EN);
            _locProv.LangChanged += OnLanguageChanged;
        }

        ~PersonalCertSetInfoVMBase()
        {
            // Removes the handler that the constructor added to the localization provider.
            _locProv.LangChanged -= OnLanguageChanged;
        }

        /// <summary>
        /// Refreshes the model values and the long name of every combobox item for the new
        /// language; a null model or list is skipped rather than failing.
        /// </summary>
        private void OnLanguageChanged(AppLanguage newLang)
        {
            // Models
            ApplicantInfo?.RefreshValues();
            OrganizationInfo?.RefreshValues();
            AddressInfo?.RefreshValues();
            CertificateInfo?.RefreshValues();
            MandateInfo?.RefreshValues();

            // Lists of combobox
            ApplicantCountries?.ForEach(x => x.LongName?.UpdateValue(newLang));
            OrgCountries?.ForEach(x => x.LongName?.UpdateValue(newLang));
            ApplicantDocumentTypes?.ForEach(x => x.LongName?.UpdateValue(newLang));
            OrgIdTypes?.ForEach(x => x.LongName?.UpdateValue(newLang));
            MandateOrgIdTypes?.ForEach(x => x.LongName?.UpdateValue(newLang));
            if (Sn1Types != null)
                foreach (var sn1 in Sn1Types)
                    sn1?.LongName?.UpdateValue(newLang);
            if (Sn2Types != null)
                foreach (var sn2 in Sn2Types)
                    sn2?.LongName?.UpdateValue(newLang);
        }

        //*************
        // Methods
        //*************
        public void TryApplyRules(string propPath)
        {
            // Copy rules run first, then join-and-copy rules, both scoped to the changed property
            // path.
            FieldRulesUtils.ApplyCopyRules(
                _log,
                _configManager.Config?.FieldRules?.CopyRules,
                this,
                propPath);
            FieldRulesUtils.ApplyJoinAndCopyRules(
                _log,
                _configManager.Config?.FieldRules?.JoinAndCopyRules,
                this,
                propPath);
        }

        /// <summary>
        /// Each check below returns early on failure, so the request is saved and the page changed
        /// only when every check passes or the user confirms every warning.
        /// </summary>
        protected async Task GoNext()
        {
            _log.LogInformation("GoNext...");
            bool isApplicantInfoValid = ApplicantInfo.IsValid();
            bool isOrganizationInfoValid = OrganizationInfo.IsValid();
            bool isAddressInfoValid = AddressInfo.IsValid();
            bool isMandateInfoValid = MandateInfo.IsValid();
            // The certificate model counts as valid without being checked unless IsSkIkMpsv is
            // true.
            bool isCertificateInfoValid = CertificateInfo.IsSkIkMpsv?.Value == true ? CertificateInfo.IsValid() : true;
            if (!isApplicantInfoValid ||
                !isOrganizationInfoValid ||
                !isAddressInfoValid ||
                !isMandateInfoValid ||
                !isCertificateInfoValid)
            {
                _log.LogWarning("Input fields are invalid. Cancelling go next");
                _snackBarService.ShowDefaultSnack(_locProv.GetVal(nameof(LocMsgBox.PersonalCertSetInfoVMBase_RequiredFieldsNotFilled)), 6000);
                return;
            }
            // Applies only when all three organization id fields are optional: they must be all
            // empty or all filled. For example, a filled country with an empty id type and id
            // value shows the message naming the three field headers and stops.
            if (OrganizationInfo.OrgCountry.IsRequired == false && //if country is not required
                OrganizationInfo.OrgIdType.IsRequired == false &&  //and id type is not required
                OrganizationInfo.OrgIdValue.IsRequired == false &&  //and id value is not required
                !((string.IsNullOrWhiteSpace(OrganizationInfo.OrgCountry.Value) &&  //and values are neither all empty
                string.IsNullOrWhiteSpace(OrganizationInfo.OrgIdType.Value) &&
                string.IsNullOrWhiteSpace(OrganizationInfo.OrgIdValue.Value)) ||
                (!string.IsNullOrWhiteSpace(OrganizationInfo.OrgCountry.Value) && //nor all filled
                !string.IsNullOrWhiteSpace(OrganizationInfo.OrgIdType.Value) &&
                !string.IsNullOrWhiteSpace(OrganizationInfo.OrgIdValue.Value)))
                )
            {
                await _msgService.ShowInfoAsync($"{_locProv.GetVal(nameof(LocMsgBox.PersonalCertSetInfoVMBase_OrgIdNotFilledWholePart1))} ({OrganizationInfo.OrgCountry.Header.Value}, {OrganizationInfo.OrgIdType.Header.Value}, {OrganizationInfo.OrgIdValue.Header.Value}). {_locProv.GetVal(nameof(LocMsgBox.PersonalCertSetInfoVMBase_OrgIdNotFilledWholePart2))}");
                return;
            }
            // The birth number check runs only for SK IkMpsv certificates whose first serial
            // number type is PNO.
            if (CertificateInfo.IsSkIkMpsv?.Value == true &&
                CertificateInfo.Sn1Type?.Value == "PNO")
            {
                _log.LogInformation("SK IKMPS, validating special sn values");
                // Returns an error text for an invalid number; an empty or whitespace result means
                // the number passed.
                string? birthVal = ValidationHelper.ValidatePersonalIdNumber(CertificateInfo?.Sn1Value?.Value, _locProv);
                if (!string.IsNullOrWhiteSpace(birthVal))
                {
                    bool ysnFail = await _msgService.ShowQuestionAsync($"{_locProv.GetVal(nameof(LocMsgBox.PersonalCertSetInfoVMBase_BirthNumberErr))} - {birthVal}{Environment.NewLine}{_locProv.GetVal(nameof(LocMsgBox.PersonalCertSetInfoVMBase_WantToContinue))}");
                    // A true answer from the question means the user keeps going despite the
                    // warning; a false answer stops the step.
                    if (!ysnFail)
                    {
                        _log.LogWarning("SK MPSV, sn are invalid. Cancelling GoNext");
                        return;
                    }
                    else
                        _log.LogWarning("SK MPSV sn with birth number is probably incorrect, but user want to continue in request creation");
                }
            }
            // An unrecognized title only asks the user; answering yes accepts the title as
            // entered.
            if (!string.IsNullOrWhiteSpace(ApplicantInfo?.TitleBefore?.Value) && !TitlesUtils.CheckTitleBefore(ApplicantInfo.TitleBefore.Value))
            {
                if (await _msgService.ShowQuestionAsync(_locProv.GetVal(nameof(LocMsgBox.PersonalCertSetInfoVMBase_TitleBeforeNotRecognized))) == false)
                {
                    return;
                }
            }
            // The title-after value is checked against the title-after list.
            // Answering no to the question stops the step.
            if (!string.IsNullOrWhiteSpace(ApplicantInfo?.TitleAfter?.Value) && !TitlesUtils.CheckTitleAfter(ApplicantInfo.TitleAfter.Value))
            {
                if (await _msgService.ShowQuestionAsync(_locProv.GetVal(nameof(LocMsgBox.PersonalCertSetInfoVMBase_TitleAfterNotRecognized))) == false)
                {
                    return;
                }
            }
            try
            {
                _log.LogInformation("Personal - validating data against profile validator...");
                bool isValid = false;
                ValidationErrorCollection errors = null;
                // Builds the X509 name items for the main request from the five models and
                // validates them against the profile; the items are kept only when validation
                // passes.
                X509NameCollection itemList = _reqManager.MakeAndValidatePersonalCertificate(
                    reqInfo: _reqManager.ReqInfo,
                    applicantInfo: ApplicantInfo,
                    addressInfo: AddressInfo,
                    organizationInfo: OrganizationInfo,
                    certificateInfo: CertificateInfo,
                    mandateInfo: MandateInfo,
                    isValid: out isValid,
                    validationErrors: out errors);
                // The step goes on only when isValid is true and the error collection
                // is null or empty. Any other result prints the errors and leaves the step, so
                // both out values must be considered together.
                if (!isValid || errors?.Count > 0)
                {
                    await PrintValidationErrorsAsync(errors);
                    return;
                }
                // The main items are stored before the twin check, so a failing slave validation
                // leaves the main request with its new items while the step is not completed.
                _reqManager.ReqInfo.ReqItems = itemList;
                if (_reqManager.GeneralReqInfo.IsTwinsRequst)
                {
                    bool isValid2 = false;
                    // This instance is replaced by the out argument of the next call.
                    ValidationErrorCollection errors2 = new ValidationErrorCollection();
                    _log.LogInformation("Req is Twins - validating slave req part...");
                    // The slave request is built from the same five models as the main one, but
                    // against SlaveReqInfo.
                    var itemList2 = _reqManager.MakeAndValidatePersonalCertificate(
                    reqInfo: _reqManager.SlaveReqInfo,
                    applicantInfo: ApplicantInfo,
                    addressInfo: AddressInfo,
                    organizationInfo: OrganizationInfo,
                    certificateInfo: CertificateInfo,
                    mandateInfo: MandateInfo,
                    isValid: out isValid2,
                    validationErrors: out errors2);
                    if (!isValid2 || errors2?.Count > 0)
                    {
                        await PrintValidationErrorsAsync(errors2);
                        return;
                    }
                    _reqManager.SlaveReqInfo.ReqItems = itemList2;
                }
                // Project rules are applied after both validations, using the configured special
                // project name and the applicant data.
                _reqManager.TryApplyProjectRules(_configManager.Config?.StartupSettings?.SpecialProjectName, ApplicantInfo);
                _log.LogInformation("Profile validation SUCESSFULL. Proceeding on next step.");
                // Form data is stored only after validation, right before switching to the key
                // info page.
                SaveFormData(); //Save form data
                _navManager.SetUc(PageNames.SetKeyInfo, activateUc: true);
            }
            catch (Exception ex)
            {
                // Any exception in building, validating, saving or navigating is logged and shown
                // in a snack bar for 6000 ms instead of being passed on.
                _log.LogError(ex, "SharedSetProfile FAILED!!!");
                _snackBarService.ShowDefaultSnack($"{_locProv.GetVal(nameof(LocMsgBox.PersonalCertSetInfoVMBase_GoNextFailed))} - {ex.Message}", 6000);
                return;
            }
        }

        /// <summary>
        /// Builds one report: a header, one line per error, then a footer, and shows it in a single
        /// error dialog.
        /// </summary>
        private async Task PrintValidationErrorsAsync(ValidationErrorCollection? errors)
        {
            _log.LogWarning("Validation FAILED!!! Displaying errors");
            StringBuilder errorReport = new StringBuilder();
            errorReport.Append($"{_locProv.GetVal(nameof(LocMsgBox.PersonalCertSetInfoVMBase_ProfileValidationFailedPart1))}:{Environment.NewLine}{Environment.NewLine}");
            foreach (ValidationError error in errors)
            {
                // The localized text for the error's resource key is used; when it is empty, the
                // property name and raw message are shown instead.
                string errorMsg = _locProv.GetVal(error.ErrMsgResKey);
                if (!string.IsNullOrWhiteSpace(errorMsg))
                    errorReport.AppendLine(errorMsg);
                else
                    errorReport.AppendLine($"{error.PropertyName} - {error.ErrorMessage}");
            }
            errorReport.Append($"{Environment.NewLine}{_locProv.GetVal(nameof(LocMsgBox.PersonalCertSetInfoVMBase_ProfileValidationFailedPart2))}");
            await _msgService.ShowErrorAsync(errorReport.ToString());
        }

        private void SaveFormData()
        {
            _log.LogInformation("Saving form data...");
            // Turns the form models into the user element stored on the main request.
            Services.CAConnection.Requests.TalnevoRequest.User user = TalnevoRequestUtils.GetUserElement(
                _reqManager.ReqInfo,
                ApplicantInfo,
                OrganizationInfo,
                AddressInfo,
                CertificateInfo);
            _reqManager.ReqInfo.XmlReqUserData = user;
            _reqManager.ReqInfo.IsIkMpsv = CertificateInfo?.IsIkMpsv?.Value;
            // The slave request gets its own user element built against SlaveReqInfo, not a copy
            // of the main one.
            if (_reqManager.GeneralReqInfo.IsTwinsRequst)
            {
                _log.LogInformation("Saving slave request form data...");
                _reqManager.SlaveReqInfo.XmlReqUserData = TalnevoRequestUtils.GetUserElement(
                _reqManager.SlaveReqInfo,
                ApplicantInfo,
                OrganizationInfo,
                AddressInfo,
                CertificateInfo);
            }
        }

        //*************
        // Methods
        //*************
        public void InitSkSnTypes()
        {
            // Creates the collections on first use so bindings and later Clear calls have a list
            // even when the method returns early.
            Sn1Types ??= new();
            Sn2Types ??= new();
            // For a request that is not SK qualified, the lists and the selected types keep their
            // current state.
            if (!_reqManager.ReqInfo.IsSkQualified)
                return;
            Sn1Types.Clear();
            Sn2Types.Clear();
            // An SK applicant gets PNO as the only first type and it is selected; any other
            // country gets the document types instead.
            if (ApplicantInfo?.Country?.Value == "SK")
            {
                var item1 = new CbItemSource("PNO", "Rodné číslo", "Rodné číslo", "Person identification number");
                item1.LongName.UpdateValue(_configManager.Config.Language ?? AppLanguage.EN);
                Sn1Types.Add(item1);
                CertificateInfo.Sn1Type.Value = Sn1Types.FirstOrDefault()?.ShortName;
                InitSKSn2Type();
            }
            else
            {
                AddClassicDocTypes(Sn1Types);
                // A current selection is kept unless it is empty or PNO, since PNO is offered only
                // to SK applicants; for example, switching from SK to another country moves the
                // selection from PNO to the first document type.
                if (string.IsNullOrWhiteSpace(CertificateInfo.Sn1Type?.Value) || CertificateInfo.Sn1Type?.Value == "PNO")
                    CertificateInfo.Sn1Type.Value = Sn1Types.FirstOrDefault()?.ShortName;
                InitSKSn2Type();
            }
        }

        /// <summary>
        /// Must run after the first type is set, because it removes that type from the second list
        /// so the two serial numbers cannot share a type. For example, with document types A, B and
        /// C and first type B, the list becomes A and C and A is selected.
        /// </summary>
        public void InitSKSn2Type()
        {
            Sn2Types.Clear();
            AddClassicDocTypes(Sn2Types);
            CbItemSource? selectes = Sn2Types?.FirstOrDefault(x => x.ShortName == CertificateInfo.Sn1Type?.Value);
            if (selectes != null) Sn2Types.Remove(selectes);
            // The selection is null when no types remain.
            CertificateInfo.Sn2Type.Value = Sn2Types?.FirstOrDefault()?.ShortName;
        }

        /// <summary>
        /// Adds the service's document type items themselves, after updating each long name to the
        /// configured language; a null source leaves the collection unchanged.
        /// </summary>
        private void AddClassicDocTypes(ObservableCollection<CbItemSource> coll)
        {
            var docTypes = _cbItemSourceService.DocumentTypes;
            if (docTypes == null) return;
            foreach (var doc in docTypes)
            {
                doc.LongName.UpdateValue(_configManager.Config.Language ?? AppLanguage.EN);
                coll.Add(doc);
            }
        }

        /// <summary>
        /// Uses the first company whose name matches the selected organization name; with no match
        /// or no id, the current id value stays.
        /// </summary>
        public void TrySetOrgIdValFromOrgNames()
        {
            if (string.IsNullOrWhiteSpace(OrganizationInfo.OrgNameSelect?.Value))
                return;
            var comp = OrgNamesColl.FirstOrDefault(x => x.Name == OrganizationInfo.OrgNameSelect.Value);
            if (comp == null || string.IsNullOrEmpty(comp.OrgId))
                return;
            OrganizationInfo.OrgIdValue.Value = comp.OrgId;
        }

        /// <summary>
        /// The same lookup for the mandator, writing the company id into the mandate's OrgId field.
        /// </summary>
        public void TrySetMandantOrgIdValFromMandantOrgNames()
        {
            if (string.IsNullOrWhiteSpace(MandateInfo.OrgNameSelect?.Value))
                return;
            var comp = MandatorCompanies.FirstOrDefault(x => x.Name == MandateInfo.OrgNameSelect.Value);
            if (comp == null || string.IsNullOrEmpty(comp.OrgId))
                return;
            MandateInfo.OrgId.Value = comp.OrgId;
        }

        /// <summary>
        /// Switches validation for all five models together; EnableValidation below reverses it for
        /// the same five.
        /// </summary>
        public void DisableValidation()
        {
            ApplicantInfo.DisableValidation();
            AddressInfo.DisableValidation();
            OrganizationInfo.DisableValidation();
            CertificateInfo.DisableValidation();
            MandateInfo.DisableValidation();
        }
        public void EnableValidation()
        {
            ApplicantInfo.EnableValidation();
            AddressInfo.EnableValidation();
            OrganizationInfo.EnableValidation();
            CertificateInfo.EnableValidation();
            MandateInfo.EnableValidation();
        }
    }
}
