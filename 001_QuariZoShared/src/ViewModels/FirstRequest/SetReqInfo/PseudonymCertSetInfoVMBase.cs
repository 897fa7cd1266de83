/*
 * Collects applicant, address and certificate data for a pseudonym certificate request and turns
 * it into validated request data. The constructor takes the three models from the configured user
 * data settings, turns their validation off, fills the country and serial-number type lists and
 * follows language changes. GoNextAsync checks the models, builds and profile-validates the
 * request items through RequestManager, checks the email with the CA client and adds an email SAN.
 * It writes the results into RequestManager's ReqInfo (and SlaveReqInfo for twins requests), then
 * navigates to the SetKeyInfo page.
 */
using ICA.NET.ICAPKI2.Utils;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Utils;
using ICA.CertificateProfiles.Definitions;
using ICA.NET.ICAPKI2.Builders.Other;
using ICA.NET.ICAPKI2.Certificates;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.MVVM;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Other;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Models.UserData;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using ICA.CertificateProfiles.Validators;
using QuariZo.Shared.Services.Other;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace QuariZo.Shared.ViewModels.FirstRequest.SetReqInfo;

public class PseudonymCertSetInfoVMBase : ObservableObject
{
    private readonly ILogger<PseudonymCertSetInfoVMBase> _log;
    protected readonly RequestManager _reqManager;
    protected readonly NCConfigManager _configManager;
    protected readonly ISnackBarService _snackService;
    protected readonly IMsgDialog _msgService;
    protected readonly INavigationManager _navManager;
    private readonly ILocProv _locProv;
    private readonly CbItemSourceService _cbItemSourceService;
    private readonly ICAClient _caClient;
    private string _pageTitle;
    
    public PseudonymCertSetInfoVMBase(ILogger<PseudonymCertSetInfoVMBase> log,
        RequestManager reqManager,
        NCConfigManager configManager,
        ISnackBarService snackService,
        IMsgDialog msgService,
        INavigationManager navManager,
        ILocProv locProv,
        CbItemSourceService cbItemSourceService,
        ICAClient caClient)
    {
        _log = log;
        _reqManager = reqManager;
        _configManager = configManager;
        _snackService = snackService;
        _msgService = msgService;
        _navManager = navManager;
        _locProv = locProv;
        _cbItemSourceService = cbItemSourceService;
        _caClient = caClient;
        
        // The null-conditional chain yields null models when Config or UserDataSettings is
        // missing.
        ApplicantInfo = _configManager.Config?.UserDataSettings?.ApplicantInfo;
        AddressInfo = _configManager.Config?.UserDataSettings?.AddressInfo;
        CertificateInfo = _configManager.Config?.UserDataSettings?.CertificateInfo;
        
        // Validation starts off here; EnableValidation turns it back on for all three models.
        DisableValidation();
        Countries = _cbItemSourceService.Countries;
        // Runs after the models are assigned, because the type lists read ApplicantInfo.Country
        // and write CertificateInfo.Sn1Type and Sn2Type.
        InitSkSnTypes();
        
        // Applies the current language once before subscribing, so the title and labels are set
        // even if no change event ever fires; a null Language gives the enum's default value.
        OnLanguageChanged(_configManager.Config.Language.GetValueOrDefault());
        _locProv.LangChanged += OnLanguageChanged;
    }
    
    ~PseudonymCertSetInfoVMBase()
    {
        // Detaches the handler attached in the constructor.
        _locProv.LangChanged -= OnLanguageChanged;
    }
    
    /// <summary>
    /// Unlike the other properties, this one raises a change notification, so a title rebuilt on a
    /// language switch reaches the view.
    /// </summary>
    public string PageTitle
    {
        get => _pageTitle;
        set
        {
            _pageTitle = value;
            OnPropertyChanged();
        }
    }
    
    public PersonInfoModel ApplicantInfo { get; set; }
    
    public AddressInfoModel AddressInfo { get; set; }
    
    public CertificateInfoModel CertificateInfo { get; set; }
    
    public List<CbItemSource> Countries { get; set; }
    
    public ObservableCollection<CbItemSource> Sn1Types { get; set; }
    
    public ObservableCollection<CbItemSource> Sn2Types { get; set; }
    
    /// <summary>
    /// Refreshes the models' values and rebuilds the title as the localized prefix, " - " and the
    /// request title. When the title is missing, this leaves "Prefix - " with an empty tail. It
    /// then switches the long names of the shared document types and the countries to the new
    /// language.
    /// </summary>
    public void OnLanguageChanged(AppLanguage newLang)
    {
        ApplicantInfo?.RefreshValues();
        AddressInfo?.RefreshValues();
        CertificateInfo?.RefreshValues();

        PageTitle = _locProv.GetVal("PersonalCertSetInfoView_Title") + " - " + _reqManager?.GeneralReqInfo?.Title?.Value;
        
        _cbItemSourceService.DocumentTypes?.ForEach(x => x.LongName?.UpdateValue(newLang));
        Countries?.ForEach(x => x.LongName?.UpdateValue(newLang));
    }
    
    public ICommand CommandGoNext { get; set; }
    protected async Task GoNextAsync()
    {
        try
        {
            _log.LogInformation("GoNextAsync()");
        
            var applInfOk = ApplicantInfo.IsValid();
            var addrInfOk = AddressInfo.IsValid();

            // The certificate fields count only when IsSkIkMpsv is true; otherwise they are
            // treated as valid and do not block the step.
            var ikMpsvSkOk = CertificateInfo.IsSkIkMpsv?.Value == true ? CertificateInfo.IsValid() : true;
            
            if (!applInfOk || !addrInfOk || !ikMpsvSkOk)
            {
                _log.LogWarning("Field are invalid. Canncelling GoNext");
                _snackService.ShowDefaultSnack(_locProv.GetVal("PersonalCertSetInfoVMBase_RequiredFieldsNotFilled"), 6000d);
                return;
            }
            else if (CertificateInfo.IsSkIkMpsv?.Value == true && CertificateInfo.Sn1Type?.Value == "PNO")
            {
                _log.LogInformation("SK IKMPSV is setted. validating special sn values...");
                // A non-blank return is the error text; blank means the number passed.
                var ikErrMsg = ValidationHelper.ValidatePersonalIdNumber(CertificateInfo?.Sn1Value?.Value, _locProv);
                if (!string.IsNullOrWhiteSpace(ikErrMsg))
                {
                    // A bad number does not block: the user may confirm and carry on, and only
                    // declining stops the step.
                    if (!await _msgService.ShowQuestionAsync(
                            $"{_locProv.GetVal("PersonalCertSetInfoVMBase_BirthNumberErr")} - {ikErrMsg}{Environment.NewLine}{_locProv.GetVal("PersonalCertSetInfoVMBase_WantToContinue")}"))
                    {
                        _log.LogWarning("SK MPSV, sn are invalid. Cancelling GoNext");
                        return;
                    }

                    _log.LogWarning("SK MPSV sn with birth number is probably incorrect, but user want to continue in request creation");
                }
            }
            
            bool isValid = false;
            ValidationErrorCollection validationErrors = null;
            
            _log.LogInformation("Pseudonym - Validating data against profile validator...");
            // Either a false isValid or any returned error stops the step after the errors are
            // shown, and nothing is written to ReqInfo yet.
            var masterReqItems = _reqManager.MakeAndValidatePseudonymCertificate(_reqManager.ReqInfo, ApplicantInfo, AddressInfo, out isValid, out validationErrors);
            if(!isValid || validationErrors?.Count > 0)
            {
                await PrintValidationErrorsAsync(validationErrors);
                return;
            }

            if (!string.IsNullOrWhiteSpace(ApplicantInfo.Email?.Value))
            {
                _log.LogInformation("Email is filled, checking if it is verified...");
                await _msgService.ShowWaitDialogAsync(_locProv.GetVal("PersonalCertSetInfoVMBase_GoNext_EmailVerify"));

                string commonName = masterReqItems?.FirstOrDefault(x => x.OID == "2.5.4.3")?.Data;
                bool emailVerified =  await _caClient.IsEmailVerifiedAsync(ApplicantInfo.Email.Value, commonName??"");
  
                _msgService.HideWaitDialog();

                // An unverified email only triggers an information dialog; the flow still
                // continues.
                if (!emailVerified)
                {
                    await _msgService.ShowInfoAsync(
                        string.Format(_locProv.GetVal("PersonalCertSetInfoVMBase_GoNext_EmailNotVerified"), ApplicantInfo.Email.Value));
                }
            }
            
            // The master items and user XML are stored before the twins check. A later slave
            // validation failure returns with these master fields already written.
            _reqManager.ReqInfo.ReqItems = masterReqItems;
            _log.LogInformation("MasterRequest - Creating xml user data...");
            // Passes null as the third argument to GetUserElement.
            _reqManager.ReqInfo.XmlReqUserData = TalnevoRequestUtils.GetUserElement(_reqManager.ReqInfo, ApplicantInfo, null, AddressInfo, CertificateInfo);
            _reqManager.ReqInfo.IsIkMpsv = CertificateInfo?.IsIkMpsv?.Value;
            
            // Twins requests validate a second, slave request from the same applicant and address
            // data but with SlaveReqInfo's settings, so each part gets its own items.
            if (_reqManager.GeneralReqInfo.IsTwinsRequst)
            {
                _log.LogInformation("Req is Twins - validatin slave req part...");
                isValid = false;
                validationErrors = new ();
                
                var validatedReqItems = _reqManager.MakeAndValidatePseudonymCertificate(_reqManager.SlaveReqInfo, ApplicantInfo, AddressInfo, out isValid, out validationErrors);
                if(!isValid || validationErrors?.Count > 0)
                {
                    await PrintValidationErrorsAsync(validationErrors);
                    return;
                }
                
                _log.LogInformation("SlaveRequest - Creating xml user data...");
                _reqManager.SlaveReqInfo.ReqItems = validatedReqItems;
                _reqManager.SlaveReqInfo.XmlReqUserData = TalnevoRequestUtils.GetUserElement(_reqManager.SlaveReqInfo, ApplicantInfo, null, AddressInfo, CertificateInfo);
            }
            
            if (!string.IsNullOrWhiteSpace(ApplicantInfo?.Email?.Value))
            {
                _log.LogInformation("Email is setted. Creating SAN...");
                // Builds a non-critical SAN with one email general name. The same built object is
                // then assigned to both the master and slave requests.
                var san = new SubjectAlternativeNameBuilder()
                    .SetCritical(false)
                    .AddGeneralName(new GeneralNameModel(OpenSslGeneralNameType.Mail, ApplicantInfo.Email.Value))
                    .Build();
                _reqManager.ReqInfo.San = san;
                if (_reqManager.GeneralReqInfo.IsTwinsRequst)
                    _reqManager.SlaveReqInfo.San = san;
            }
            
            _log.LogInformation("Continuing on next step (SetKeyInfo)");
            // Navigation happens only after every check above passed and all results were stored.
            _navManager.SetUc(PageNames.SetKeyInfo, true);
        }
        catch(Exception ex)
        {
            // Any exception in the steps above ends here: it is logged, and its message is shown
            // after the localized failure text.
            _log.LogError(ex, "GoNexAsync FAILED!!!");
            await _msgService.ShowErrorAsync(_locProv.GetVal("PersonalCertSetInfoVMBase_GoNextFailed") + " - " + ex.Message);
        }
    }

    /// <summary>
    /// Applies the configured copy rules and then the join-and-copy rules for the changed property
    /// path, with this view model as the target. Because of that order, join rules see values
    /// already copied.
    /// </summary>
    public void TryApplyRules(string propPath)
    {
        FieldRulesUtils.ApplyCopyRules(_log, _configManager.Config?.FieldRules?.CopyRules, this, propPath);
        FieldRulesUtils.ApplyJoinAndCopyRules(_log, _configManager.Config?.FieldRules?.JoinAndCopyRules, this,
            propPath);
    }
    
    /// <summary>
    /// Builds one message: a localized header and a blank line, then one line per error, then a
    /// localized footer. Each error line uses the text for ErrMsgResKey when the localizer returns
    /// a non-blank value, and otherwise "PropertyName - ErrorMessage".
    /// </summary>
    private async Task PrintValidationErrorsAsync(ValidationErrorCollection errors)
    {
        _log.LogWarning("Validation FAILED!!! Displaying errors");
        StringBuilder errMsg = new StringBuilder();
        
        errMsg.Append($"{_locProv.GetVal("PersonalCertSetInfoVMBase_ProfileValidationFailedPart1")}:{Environment.NewLine}{Environment.NewLine}");
        foreach (var validationError in errors)
        {
            var locMsg = _locProv.GetVal(validationError.ErrMsgResKey);
            if (!string.IsNullOrWhiteSpace(locMsg))
            {
                errMsg.AppendLine(locMsg);
                continue;
            }
        
            errMsg.AppendLine($"{validationError.PropertyName} - {validationError.ErrorMessage}");
        }
        errMsg.Append($"{Environment.NewLine}{_locProv.GetVal("PersonalCertSetInfoVMBase_ProfileValidationFailedPart2")}");
                
        await _msgService.ShowErrorAsync(errMsg.ToString());
    }
    
    /// <summary>
    /// The collections are created once and then only cleared and refilled, so bound views keep the
    /// same instances. For a request that is not SK-qualified, the lists are left as they are,
    /// which is empty on first call.
    /// </summary>
    public void InitSkSnTypes()
    {
        Sn1Types ??= new ObservableCollection<CbItemSource>();
        Sn2Types ??= new ObservableCollection<CbItemSource>();

        if (!_reqManager.ReqInfo.IsSkQualified)
            return;

        Sn1Types.Clear();
        Sn2Types.Clear();
        
        // For an SK applicant, PNO is the only Sn1 choice and is selected at once.
        if (ApplicantInfo?.Country?.Value == "SK")
        {
            var pno = new CbItemSource("PNO", "Rodné číslo", "Rodné číslo", "Person identification number");
            pno.LongName.UpdateValue(_configManager.Config.Language.GetValueOrDefault());
            Sn1Types.Add(pno);

            CertificateInfo.Sn1Type.Value = Sn1Types.FirstOrDefault()?.ShortName;
            
            InitSKSn2Type();
            return;
        }
        
        // Other countries get the document types instead. A blank or PNO Sn1Type is reset to the
        // first entry, because PNO is not in that list.
        AddClassicDocTypes(Sn1Types);

        if (string.IsNullOrWhiteSpace(CertificateInfo.Sn1Type?.Value) || CertificateInfo.Sn1Type?.Value ==
            "PNO")
        {
            CertificateInfo.Sn1Type.Value = Sn1Types.FirstOrDefault()?.ShortName;
        }
        
        InitSKSn2Type();
    }

    /// <summary>
    /// Fills Sn2 with the document types minus the current Sn1 type, so the two can't match, then
    /// selects the first entry. Example: types [ID, PAS] and Sn1Type ID give Sn2Types [PAS] and
    /// Sn2Type PAS. With Sn1Type PNO nothing is removed.
    /// </summary>
    public void InitSKSn2Type()
    {
        Sn2Types.Clear();
        AddClassicDocTypes(Sn2Types);
        var toRem = Sn2Types?.FirstOrDefault(x => x.ShortName == CertificateInfo.Sn1Type?.Value);
        if(toRem != null)
            Sn2Types.Remove(toRem);
        
        CertificateInfo.Sn2Type.Value = Sn2Types?.FirstOrDefault()?.ShortName;
    }

    /// <summary>
    /// Adds the service's shared CbItemSource objects after setting their long names to the
    /// configured language. A null DocumentTypes list adds nothing.
    /// </summary>
    private void AddClassicDocTypes(ObservableCollection<CbItemSource> coll)
    {
        if(_cbItemSourceService.DocumentTypes == null)
            return;
        
        foreach (var docType in _cbItemSourceService.DocumentTypes)
        {
            docType.LongName.UpdateValue(_configManager.Config.Language.GetValueOrDefault());
            coll.Add(docType);
        }
    }
    
    /// <summary>
    /// Forwards to each of the three models in turn; EnableValidation below does the same.
    /// </summary>
    public void DisableValidation()
    {
        ApplicantInfo.DisableValidation();
        AddressInfo.DisableValidation();
        CertificateInfo.DisableValidation();
    }
    
    public void EnableValidation()
    {
        ApplicantInfo.EnableValidation();
        AddressInfo.EnableValidation();
        CertificateInfo.EnableValidation();
    }
}
